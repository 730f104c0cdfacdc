/// <summary>
/// 클럽 기부 결과: 쓴 골드/캐시와 그 대가로 클럽이 받은 포인트/경험치 (A_CLUB_MONEY_DONATE).
/// </summary>
public class ClubDonateRewardInfo
{
	public int	usePoint;
	public int	useCash;
	public int	rewardClubPoint;
	public int	rewardClubExp;
}

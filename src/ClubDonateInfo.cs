/// <summary>
/// 클럽 기부 정보: 클럽 자금/경험치, 내 누적/오늘 기부액 (A_CLUB_MONEY_DONATE_INFO).
/// </summary>
public class ClubDonateInfo
{
	public long	clubMoney;
	public long	clubExp;
	public long	donateAccPoint;
	public long	donateAccCash;
	public int	donateDailyPoint;
	public int	donateDailyCash;
}

/// <summary>
/// 클럽 점령전 순위 보상 한 줄 : 순위 구간(rankMin~rankMax)과 보상 아이템.
/// </summary>
public class ClubOccupyRankRewardData
{
	public int		uID;
	public int		rankMin;
	public int		rankMax;
	public int		rewardItemID;
	public int		rewardItemCount;
}

/// <summary>
/// MissionClubDailyTBL 한 줄: 클럽 일일 미션의 목표 수치와 달성 보상 (클럽 경험치, 아이템).
/// </summary>
public class MissionClubData
{
	public int		uID;
	public int		descID;
	public int		condition;
	public int		expUID;
	public int		expCount;
	public int		rewardUID;
	public int		rewardCount;
}

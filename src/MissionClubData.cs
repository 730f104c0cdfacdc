/// <summary>
/// MissionClubDailyTBL 한 줄: 클럽 일일 미션의 목표 수치와 달성 보상 (클럽 경험치, 아이템).
/// </summary>
public class MissionClubData
{
	public int		uID;
	public int		name;		// 미션 이름(설명) 문자열 ID
	public int		condition;
	public int		expUID;
	public int		expCount;
	public int		rewardUID;
	public int		rewardCount;
}

/// <summary>
/// MissionClubWeeklyTBL 한 줄: 클럽 주간 미션. 목표와 보상은 defaultData 에 일일 미션과 같은 모양으로 있다.
/// </summary>
public class MissionClubWeeklyData
{
	public int					uID;
	public MissionClubData		defaultData = new MissionClubData();
}

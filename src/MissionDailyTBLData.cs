/// <summary>
/// 일일 미션 한 줄
/// </summary>
public class MissionDailyTBLData
{
	public int uID;
	public int szMission_Name;		// 미션 이름 문자열 ID
}

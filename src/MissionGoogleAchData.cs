/// <summary>
/// 업적 한 줄 : 단계별 업적 코드와 달성 수
/// </summary>
public class MissionGoogleAchData
{
	public int uID;
	public string[] code = new string[0];
	public int[] count = new int[0];
}

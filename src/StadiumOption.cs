/// <summary>
/// 구장 한 곳의 그래픽 품질별 오브젝트 구성 (StadiumOptionTBL 한 줄)
/// </summary>
public class StadiumOption
{
	public int							nTeamNO;	// 구장 ID
	public GameSetting.GrapicQuality	eLevel;
	public int							nObjectCnt;
	public StadiumObject[]				objects;
}

/// <summary>
/// 시즌 난이도별 타격 안내 : 자동 추적 타격과 수동 타격에서 공 위치 안내를 보여 줄지.
/// </summary>
public class SeasonBattingGuideTBL : RowTBL<SeasonBattingGuideTBL, SeasonBattingGuideData>
{
	static public SeasonBattingGuideData GetData(int seasonLevel)
	{
		return GetDataList().Find(d => d.seasonLevel == seasonLevel);
	}
}

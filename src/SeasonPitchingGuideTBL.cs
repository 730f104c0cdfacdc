/// <summary>
/// 시즌 난이도별 투구 안내 : 보여 줄지, 몇 번까지
/// </summary>
public class SeasonPitchingGuideTBL : RowTBL<SeasonPitchingGuideTBL, SeasonPitchingGuideData>
{
	static public SeasonPitchingGuideData GetData(int seasonLevel)
	{
		return GetDataList().Find(d => d.seasonLevel == seasonLevel);
	}
}

/// <summary>
/// 시즌 난이도 하나의 타격 안내 (SeasonBattingGuideTBL 한 줄)
/// </summary>
public class SeasonBattingGuideData
{
	public int seasonLevel;
	public bool autoBattingGuide;
	public bool manualBattingGuide;
}

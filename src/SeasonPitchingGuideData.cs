/// <summary>
/// 시즌 난이도 하나의 투구 안내
/// </summary>
public class SeasonPitchingGuideData
{
	public int seasonLevel;
	public bool isDisplay;
	public int displayCount;
}

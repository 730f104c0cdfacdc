using System.Collections.Generic;

/// <summary>
/// 구장 한 곳, 품질 하나의 시간대별 재질 색 (StadiumOptionColorTBL)
/// </summary>
public class StadiumColor
{
	public int					stadiumID;
	public int					graphic;		// GameSetting.GrapicQuality
	public int					colorCount;
	public List<BlendColor>		colorData = new List<BlendColor>();
}

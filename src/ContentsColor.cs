/// <summary>
/// The named colours of the equipment screens; each value is a row (uID) of ContentsColorTBL.
/// </summary>
public enum ContentsColor
{
	White		= 101,
	WhiteFF		= 102,
	GrayA0		= 103,
	Lime		= 104,
	Red			= 105,
	AtsMpGauge	= 106,
	BG1			= 107,
}

/// <summary>
/// The colours of stat changes (up, down, same) and stat arrows; each value is a row (uID) of
/// ContentsColorTBL.
/// </summary>
public enum eContentsColorType
{
	White	= 111,
	Green	= 112,
	Red		= 113,
	Yellow	= 114,
	Blue	= 115,
}

/// <summary>
/// The colours of the inventory's labels (titles and plain text); each value is a row (uID) of
/// ContentsColorTBL.
/// </summary>
public enum PointType
{
	MaleColor		= 121,
	DefaultColor	= 122,
}

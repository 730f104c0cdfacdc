/// <summary>
/// The pitching roles of a player's position, numbered as PlayerPosition numbers them (starter,
/// reliever, closer); a record whose position lies from Pitcher to Closer is a pitcher's.
/// </summary>
public enum UnitPosition
{
	Pitcher		= PlayerPosition.SP,
	Reliever	= PlayerPosition.RP,
	Closer		= PlayerPosition.CP,
}

/// <summary>
/// Difficulty column of GlobalConstTBL; the number matches Match.GameLevel (Instance.Initialize casts one
/// into the other).
/// </summary>
public enum GlobalConstLevel
{
	Child = 0,
	Easy,
	Normal,
	Hard,
	SUPER,
}

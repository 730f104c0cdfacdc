/// <summary>
/// Difficulty column of GameConfigTBL; the number matches Match.GameLevel (Instance.Initialize casts one
/// into the other).
/// </summary>
public enum GameConfigLevel
{
	Child = 0,
	Easy,
	Normal,
	Hard,
	SUPER,
}

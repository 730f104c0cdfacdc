/// <summary>
/// Difficulty column of GameRuleTBL; the number matches Match.GameLevel (Instance.Initialize casts one
/// into the other).
/// </summary>
public enum GameRuleLevel
{
	Child = 0,
	Easy,
	Normal,
	Hard,
	SUPER,
}

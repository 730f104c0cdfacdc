/// <summary>
/// One float for each GameRuleData, for each difficulty. The data file names the row's type in its first
/// column, then gives one value column per level from Child on; a level beyond the last column
/// reads the last one. SetLevel picks the column that GetData reads.
/// </summary>
public class GameRuleTBL : ConstTBL<GameRuleTBL, GameRuleData>
{
	public GameRuleTBL()
	{
		level = (int)GameRuleLevel.Normal;
	}

	static public void SetLevel(GameRuleLevel _level)
	{
		Singleton<GameRuleTBL>.Inst.level = (int)_level;
	}

	static public float GetData(GameRuleData type)
	{
		return Value(type, true);
	}
}

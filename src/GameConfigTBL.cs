/// <summary>
/// One float for each GameConfigType, for each difficulty. The data file names the row's type in its first
/// column, then gives one value column per level from Child on; a level beyond the last column
/// reads the last one. SetLevel picks the column that GetData reads.
/// </summary>
public class GameConfigTBL : ConstTBL<GameConfigTBL, GameConfigType>
{
	public GameConfigTBL()
	{
		level = (int)GameConfigLevel.Normal;
	}

	static public void SetLevel(GameConfigLevel _level)
	{
		Singleton<GameConfigTBL>.Inst.level = (int)_level;
	}

	static public float GetData(GameConfigType type)
	{
		return Value(type, true);
	}
}

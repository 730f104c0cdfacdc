/// <summary>
/// One float for each GlobalConstType, for each difficulty. The data file names the row's type in its first
/// column, then gives one value column per level from Child on; a level beyond the last column
/// reads the last one. SetLevel picks the column that GetValue reads.
/// </summary>
public class GlobalConstTBL : ConstTBL<GlobalConstTBL, GlobalConstType>
{
	public GlobalConstTBL()
	{
		level = (int)GlobalConstLevel.Normal;
	}

	static public void SetLevel(GlobalConstLevel _level)
	{
		Singleton<GlobalConstTBL>.Inst.level = (int)_level;
	}

	static public float GetValue(GlobalConstType type)
	{
		return Value(type, true);
	}
}

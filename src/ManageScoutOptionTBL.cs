/// <summary>
/// 스카우터 특수 옵션: 옵션 종류(SCOUTER_OPTION_TYPE)마다 고를 수 있는 항목(OptionKey)과 그 이름/툴팁,
/// 옵션 비용 (재화 종류 1 골드, 2 캐시). 모두 랜덤(eOPTKEY_ALL)은 항상 있고 비용이 없다.
/// </summary>
public class ManageScoutOptionTBL : ListTBL<ManageScoutOptionTBL, ManageScoutOptionTBL.Row>
{
	public enum OptionKey
	{
		eOPTKEY_ALL = 0,
		eOPTKEY_PLAYER,
		eOPTKEY_TEAM,
		eOPTKEY_DIVISION,
	}

	public class Row
	{
		public SCOUTER_OPTION_TYPE	type;
		public byte					key;
		public bool					isActive;
		public int					stringID;
		public int					toolTipID;
		public int					costKind;
		public int					cost;
	}

	/// <summary>
	/// Column 0 is not read; columns 1 to 7 fill the row in order, and any nonzero isActive value
	/// counts as active.
	/// </summary>
	protected override void ReadRow(string[] cols)
	{
		Row row = new Row();
		row.type		= (SCOUTER_OPTION_TYPE)int.Parse(cols[1]);
		row.key			= byte.Parse(cols[2]);
		row.isActive	= int.Parse(cols[3]) != 0;
		row.stringID	= int.Parse(cols[4]);
		row.toolTipID	= int.Parse(cols[5]);
		row.costKind	= int.Parse(cols[6]);
		row.cost		= int.Parse(cols[7]);
		// Rows keep file order, which decides which row Find returns when two share a type and
		// key.
		lstData.Add(row);
	}

	/// <summary>
	/// Returns the first row matching both type and key, or null; the public lookups turn a miss
	/// into false or 0.
	/// </summary>
	static Row Find(SCOUTER_OPTION_TYPE type, byte key)
	{
		return Singleton<ManageScoutOptionTBL>.Inst.lstData.Find(x => x.type == type && x.key == key);
	}

	//------------------------------------------------------------------

	static public bool IsActiveOptionItem(SCOUTER_OPTION_TYPE type, byte key)
	{
		Row row = Find(type, key);
		return row != null && row.isActive;
	}

	static public int GetOptionStringIDByType(SCOUTER_OPTION_TYPE type, byte key)
	{
		Row row = Find(type, key);
		return row != null ? row.stringID : 0;
	}

	static public int GetOptionToolTipStringID(SCOUTER_OPTION_TYPE type, byte key)
	{
		Row row = Find(type, key);
		return row != null ? row.toolTipID : 0;
	}

	/// <summary>
	/// 옵션 종류의 비용 (항목과 상관없이 같다)
	/// </summary>
	static public int GetOptionCostByType(SCOUTER_OPTION_TYPE type, out int costKind)
	{
		// Skips the eOPTKEY_ALL row, which carries no cost, and takes the first other row of that
		// type; a type with no such row gives cost 0 and costKind 0.
		Row row = Singleton<ManageScoutOptionTBL>.Inst.lstData.Find(x => x.type == type && x.key != (byte)OptionKey.eOPTKEY_ALL);
		costKind = row != null ? row.costKind : 0;
		return row != null ? row.cost : 0;
	}
}

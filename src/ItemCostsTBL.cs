public class ItemCostsData
{
	public int	grade;
	public int	mixValue;
}

/// <summary>
/// What an equipment piece of a grade is worth as combine material (TBL/ItemCostsTBL: Grade, MixValue).
/// </summary>
public class ItemCostsTBL : DicTBL<ItemCostsTBL, int, ItemCostsData>
{
	protected override void ReadRow(string[] cols)
	{
		ItemCostsData data = new ItemCostsData();

		int index = 0;
		data.grade	= int.Parse(cols[index++]);
		data.mixValue	= int.Parse(cols[index++]);

		dicData[data.grade] = data;
	}

	//------------------------------------------------------------------

	static public int GetItemMixValue(int grade)
	{
		ItemCostsData val = null;
		return Singleton<ItemCostsTBL>.Inst.dicData.TryGetValue(grade, out val) ? val.mixValue : 0;
	}
}

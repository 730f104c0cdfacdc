public class ManageLevelupNeedPointData
{
	public int	minValue;
	public int	calcBase;
	public int	calcPlus;
}

/// <summary>
/// Training point cost of a stat (TBL/ManageLevelupNeedPointTBL: MinValue, CalcBase, CalcPlus): the row of the
/// highest MinValue at or under the stat's value; the cost is CalcBase + CalcPlus x value.
/// </summary>
public class ManageLevelupNeedPointTBL : ListTBL<ManageLevelupNeedPointTBL, ManageLevelupNeedPointData>
{
	protected override void ReadRow(string[] cols)
	{
		ManageLevelupNeedPointData data = new ManageLevelupNeedPointData();

		int index = 0;
		data.minValue	= int.Parse(cols[index++]);
		data.calcBase	= int.Parse(cols[index++]);
		data.calcPlus	= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	protected override void Loaded()
	{
		lstData.Sort((a, b) => b.minValue.CompareTo(a.minValue));
	}

	//------------------------------------------------------------------

	static public ManageLevelupNeedPointData GetData(int value)
	{
		return Singleton<ManageLevelupNeedPointTBL>.Inst.lstData.Find(data => data.minValue <= value);
	}
}

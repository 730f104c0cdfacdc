using System.Collections.Generic;
using UnityEngine;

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
public class ManageLevelupNeedPointTBL : Singleton<ManageLevelupNeedPointTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	List<ManageLevelupNeedPointData>	dicData;

	public ManageLevelupNeedPointTBL()
	{
		dicData = new List<ManageLevelupNeedPointData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ManageLevelupNeedPointTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageLevelupNeedPointTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			ManageLevelupNeedPointData data = new ManageLevelupNeedPointData();

			int index = 0;
			data.minValue	= int.Parse(cols[index++]);
			data.calcBase	= int.Parse(cols[index++]);
			data.calcPlus	= int.Parse(cols[index++]);

			dicData.Add(data);
		}
		dicData.Sort((a, b) => b.minValue.CompareTo(a.minValue));

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public ManageLevelupNeedPointData GetData(int value)
	{
		foreach (ManageLevelupNeedPointData data in Singleton<ManageLevelupNeedPointTBL>.Inst.dicData)
		{
			if (data.minValue <= value)
				return data;
		}
		return null;
	}

}

using System.Collections.Generic;
using UnityEngine;

public class ItemCostsData
{
	public int	grade;
	public int	mixValue;
}

/// <summary>
/// What an equipment piece of a grade is worth as combine material (TBL/ItemCostsTBL: Grade, MixValue).
/// </summary>
public class ItemCostsTBL : Singleton<ItemCostsTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, ItemCostsData>	dicData;

	public ItemCostsTBL()
	{
		dicData = new Dictionary<int, ItemCostsData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ItemCostsTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ItemCostsTBL");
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
			ItemCostsData data = new ItemCostsData();

			int index = 0;
			data.grade	= int.Parse(cols[index++]);
			data.mixValue	= int.Parse(cols[index++]);

			dicData[data.grade] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public int GetItemMixValue(int grade)
	{
		ItemCostsData val = null;
		return Singleton<ItemCostsTBL>.Inst.dicData.TryGetValue(grade, out val) ? val.mixValue : 0;
	}

}

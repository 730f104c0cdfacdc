using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/ItemMixTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class ItemMixTBL : Singleton<ItemMixTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;

	public ItemMixTBL()
	{
		dicData = new Dictionary<int, string[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ItemMixTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ItemMixTBL");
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
			dicData[int.Parse(cols[0])] = cols;
		}

		tr.Close();
		return true;
	}
}

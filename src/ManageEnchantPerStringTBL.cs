using System.Collections.Generic;
using UnityEngine;

public class ManageEnchantPerStringData
{
	public int	minPer;		// 이 확률(%) 이상이면
	public int	stringID;
}

/// <summary>
/// Words for an enchant chance (TBL/ManageEnchantPerStringTBL: MinPer, StringID): GetData gives the row of
/// the highest MinPer at or under the chance.
/// </summary>
public class ManageEnchantPerStringTBL : Singleton<ManageEnchantPerStringTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	List<ManageEnchantPerStringData>	dicData;

	public ManageEnchantPerStringTBL()
	{
		dicData = new List<ManageEnchantPerStringData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ManageEnchantPerStringTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageEnchantPerStringTBL");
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
			ManageEnchantPerStringData data = new ManageEnchantPerStringData();

			int index = 0;
			data.minPer	= int.Parse(cols[index++]);
			data.stringID	= int.Parse(cols[index++]);

			dicData.Add(data);
		}
		dicData.Sort((a, b) => b.minPer.CompareTo(a.minPer));

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public ManageEnchantPerStringData GetData(double chance)
	{
		foreach (ManageEnchantPerStringData data in Singleton<ManageEnchantPerStringTBL>.Inst.dicData)
		{
			if (data.minPer <= chance)
				return data;
		}
		return null;
	}

}

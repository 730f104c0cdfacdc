using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/CommonQuickMenuTBL by their uID (first column), in table order: uID, type, sprite_Name,
/// stringID, link_Type, link_Sub_Type. The quick menu lists them in that order.
/// </summary>
public class CommonQuickMenuTBL : Singleton<CommonQuickMenuTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;
	List<CommonQuickMenuData>	lstData = new List<CommonQuickMenuData>();

	public CommonQuickMenuTBL()
	{
		dicData = new Dictionary<int, string[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "CommonQuickMenuTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonQuickMenuTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
	}

	public static List<CommonQuickMenuData> GetList()
	{
		return Singleton<CommonQuickMenuTBL>.Inst.lstData;
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			dicData[int.Parse(cols[0])] = cols;

			CommonQuickMenuData data = new CommonQuickMenuData();
			data.uID = int.Parse(cols[0]);
			data.type = (QuickType)int.Parse(cols[1]);
			data.sprite_Name = cols[2];
			data.stringID = int.Parse(cols[3]);
			data.link_Type = int.Parse(cols[4]);
			data.link_Sub_Type = int.Parse(cols[5]);
			lstData.Add(data);
		}

		tr.Close();
		return true;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/ShopDirectListTBL by their uID (first column): uID, package goods ID, step, mission
/// string, condition, reward item and reward count. A step is found by its package and step number.
/// </summary>
public class ShopDirectListTBL : Singleton<ShopDirectListTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;
	List<ShopDirectListData>	lstData = new List<ShopDirectListData>();

	public ShopDirectListTBL()
	{
		dicData = new Dictionary<int, string[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ShopDirectListTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ShopDirectListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
	}

	public ShopDirectListData GetMissionListData(int packageUID, byte step)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].packageUID == packageUID && lstData[i].missionStep == step)
				return lstData[i];
		}
		return null;
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			dicData[int.Parse(cols[0])] = cols;

			ShopDirectListData data = new ShopDirectListData();
			int col = 0;
			data.uID = int.Parse(cols[col++]);
			data.packageUID = int.Parse(cols[col++]);
			data.missionStep = byte.Parse(cols[col++]);
			data.missionString = int.Parse(cols[col++]);
			data.missionCondition = int.Parse(cols[col++]);
			data.missionRewardItemID = int.Parse(cols[col++]);
			data.missionRewardItemCount = int.Parse(cols[col++]);
			lstData.Add(data);
		}

		tr.Close();
		return true;
	}
}

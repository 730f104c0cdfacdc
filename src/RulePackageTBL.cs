using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 팩 아이템 하나에서 나올 수 있는 선수 (선수 ID, 강화).
/// </summary>
public class RulePackageData
{
	public int	uID;
	public int	itemID;
	public int	playerID;
	public int	enchant;
}

/// <summary>
/// The players each player pack item may give, by the pack's item ID, in table order.
/// </summary>
public class RulePackageTBL : Singleton<RulePackageTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, List<RulePackageData>>	dicData;

	public RulePackageTBL()
	{
		dicData = new Dictionary<int, List<RulePackageData>>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "RulePackageTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePackageTBL");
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
			RulePackageData data = new RulePackageData();

			int index = 0;
			data.uID		= int.Parse(cols[index++]);
			data.itemID		= int.Parse(cols[index++]);
			data.playerID	= int.Parse(cols[index++]);
			data.enchant	= int.Parse(cols[index++]);

			List<RulePackageData> list;
			if (!dicData.TryGetValue(data.itemID, out list))
			{
				list = new List<RulePackageData>();
				dicData[data.itemID] = list;
			}
			list.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public List<RulePackageData> GetData(int itemID)
	{
		List<RulePackageData> val = null;
		Singleton<RulePackageTBL>.Inst.dicData.TryGetValue(itemID, out val);
		return val;
	}
}

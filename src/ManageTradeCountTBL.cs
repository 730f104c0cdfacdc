using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 트레이드 다시 제안받기 비용: 다시 제안받은 횟수별 캐시 (표에 없는 횟수는 가장 큰 횟수의 비용)
/// </summary>
public class ManageTradeCountTBL : Singleton<ManageTradeCountTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	SortedDictionary<int, int>	dicData;

	public ManageTradeCountTBL()
	{
		dicData = new SortedDictionary<int, int>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ManageTradeCountTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageTradeCountTBL");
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
			dicData[int.Parse(cols[0])] = int.Parse(cols[1]);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public int GetReOfferCost(int count)
	{
		int cost = 0;
		foreach (KeyValuePair<int, int> pair in Singleton<ManageTradeCountTBL>.Inst.dicData)
		{
			if (count < pair.Key)
				break;
			cost = pair.Value;
		}
		return cost;
	}
}

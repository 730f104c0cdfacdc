using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 트레이드 다시 제안받기 비용: 다시 제안받은 횟수별 캐시 (표에 없는 횟수는 가장 큰 횟수의 비용)
/// </summary>
public class ManageTradeCountTBL : LineTBL<ManageTradeCountTBL>
{
	SortedDictionary<int, int>	dicData = new SortedDictionary<int, int>();

	public override int length { get { return dicData.Count; } }

	public override void Destroy()
	{
		dicData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		dicData[int.Parse(cols[0])] = int.Parse(cols[1]);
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

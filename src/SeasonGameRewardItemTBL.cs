/*
 * Loads the reward candidates offered after a season game and draws rewards from them. Each row
 * states the combination of ticket, quick and win flags it applies to. GetRewardItems keeps only
 * rows with exactly that combination and draws among them by weight.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 경기 뒤 고르는 보상(데코) 아이템 후보 한 줄: 어떤 경기(단축권 사용/빠른 경기/승리)에서
/// 나오는지와 아이템, 개수, 가중치.
/// </summary>
public class SeasonGameRewardItemData
{
	public bool isUseTicket;
	public bool isQuick;
	public bool isGameWin;
	public ItemUnit item;
	public int weight;
}

public class SeasonGameRewardItemTBL : ListTBL<SeasonGameRewardItemTBL, SeasonGameRewardItemData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonGameRewardItemData data = new SeasonGameRewardItemData();
		int index = 0;
		data.isUseTicket = 0 < int.Parse(cols[index++]);
		data.isQuick = 0 < int.Parse(cols[index++]);
		data.isGameWin = 0 < int.Parse(cols[index++]);
		int itemID = int.Parse(cols[index++]);
		int count = int.Parse(cols[index++]);
		data.item = new ItemUnit(itemID, count);
		data.weight = int.Parse(cols[index++]);
		lstData.Add(data);
	}

	//------------------------------------------------------------------
	/// <summary>
	/// 그 경기 조건의 후보에서 가중치대로 count 개를 겹치지 않게 뽑는다. skipItem(이미 받은 아이템)은
	/// 후보에서 뺀다.
	/// </summary>
	static public List<ItemUnit> GetRewardItems(bool isUseTicket, bool isQuick, bool isGameWin, int count, ItemUnit skipItem)
	{
		List<SeasonGameRewardItemData> pool = new List<SeasonGameRewardItemData>();
		foreach (SeasonGameRewardItemData data in Singleton<SeasonGameRewardItemTBL>.Inst.lstData)
		{
			// All three flags must match exactly.
			if (data.isUseTicket != isUseTicket || data.isQuick != isQuick || data.isGameWin != isGameWin)
				continue;
			// Only the item ID is compared, so the skipped item is excluded whatever its count.
			if (data.item.itemID == skipItem.itemID)
				continue;
			pool.Add(data);
		}

		List<ItemUnit> items = new List<ItemUnit>(count);
		// Returns fewer than count items when the candidates run out, and none when count is 0 or
		// below.
		while (items.Count < count && 0 < pool.Count)
		{
			int total = 0;
			foreach (SeasonGameRewardItemData data in pool)
				total += Mathf.Max(0, data.weight);

			// Random.Range with ints excludes the upper bound, so pick lies between 0 and total-1.
			// Example: with weights 5, 3, 2 and pick 6, pick is 1 after the first entry and -2
			// after the second, so the second entry is drawn.
			int pick = UnityEngine.Random.Range(0, Mathf.Max(1, total));
			int i = 0;
			// The loop stops before the last entry, which is taken when no earlier entry brings
			// pick below 0. When every weight is 0 or negative, that is always the last candidate.
			for (; i < pool.Count - 1; ++i)
			{
				pick -= Mathf.Max(0, pool[i].weight);
				if (pick < 0) break;
			}
			items.Add(pool[i].item);
			// Removing the drawn entry keeps a single call from returning the same row twice.
			pool.RemoveAt(i);
		}
		return items;
	}
}

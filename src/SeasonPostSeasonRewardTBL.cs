using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 포스트시즌 보상 한 줄: 보상 종류(1 = S 우승 ... 5 = C 탈락), 난이도, 보상 아이템(종류, 수량) 목록.
/// </summary>
public class SeasonPostSeasonRewardData
{
	public int type;
	public int level;
	public List<ItemUnit> rewardItems = new List<ItemUnit>();

	public SeasonPostSeasonRewardData()
	{}

	public int GetRewardCount()
	{
		return rewardItems.Count;
	}

	// index 번째 보상. 칸이 없으면 빈 아이템.
	public ItemUnit GetRewardItem(int index)
	{
		if (index < 0 || rewardItems.Count <= index)
			return new ItemUnit();
		return rewardItems[index];
	}
}

/// <summary>
/// Post season rewards, keyed by (reward type, season level).
/// </summary>
public class SeasonPostSeasonRewardTBL : DicTBL<SeasonPostSeasonRewardTBL, long, SeasonPostSeasonRewardData>
{
	static long MakeKey(int type, int level)
	{
		return ((long)type << 32) | (uint)level;
	}

	protected override void ReadRow(string[] cols)
	{
		SeasonPostSeasonRewardData data = new SeasonPostSeasonRewardData();

		int index = 0;
		data.type	= int.Parse(cols[index++]);
		data.level	= int.Parse(cols[index++]);
		// 나머지 칸은 (아이템 종류, 수량) 쌍. 종류가 0 이면 빈 칸.
		while (index + 1 < cols.Length)
		{
			int itemType = int.Parse(cols[index++]);
			int itemValue = int.Parse(cols[index++]);
			if (0 < itemType)
				data.rewardItems.Add(new ItemUnit(itemType, itemValue));
		}

		dicData.Add(MakeKey(data.type, data.level), data);
	}

	//------------------------------------------------------------------
	static public SeasonPostSeasonRewardData GetData(int type, int level)
	{
		SeasonPostSeasonRewardData val = null;
		if(!Singleton<SeasonPostSeasonRewardTBL>.Inst.dicData.TryGetValue(MakeKey(type, level), out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonPostSeasonRewardTBL ({0}, {1})", type, level);
			return null;
		}
		return val;
	}
}

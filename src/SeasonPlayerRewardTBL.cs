using UnityEngine;
using System;
using System.Collections.Generic;
using Season;

/// <summary>
/// 시즌 선수 시상 보상 한 줄: 시상 부문, 순위, 보상 골드와 아이템.
/// </summary>
public class SeasonPlayerRewardData
{
	public PlayerAwardType type;
	public int ranking;
	public int gold;
	public ItemUnit item;

	public SeasonPlayerRewardData()
	{}
}

/// <summary>
/// Season player award rewards, keyed by (award type, ranking).
/// </summary>
public class SeasonPlayerRewardTBL : DicTBL<SeasonPlayerRewardTBL, long, SeasonPlayerRewardData>
{
	static long MakeKey(PlayerAwardType type, int ranking)
	{
		return ((long)type << 32) | (uint)ranking;
	}

	protected override void ReadRow(string[] cols)
	{
		SeasonPlayerRewardData data = new SeasonPlayerRewardData();

		int index = 0;
		// 부문은 PlayerAwardType 의 이름으로 적는다.
		data.type		= (PlayerAwardType)Enum.Parse(typeof(PlayerAwardType), cols[index++]);
		data.ranking	= int.Parse(cols[index++]);
		data.gold		= int.Parse(cols[index++]);
		int itemID		= int.Parse(cols[index++]);
		int itemCount	= int.Parse(cols[index++]);
		data.item		= new ItemUnit(itemID, itemCount);

		dicData.Add(MakeKey(data.type, data.ranking), data);
	}

	//------------------------------------------------------------------
	static public SeasonPlayerRewardData GetData(PlayerAwardType type, int ranking)
	{
		SeasonPlayerRewardData val = null;
		if(!Singleton<SeasonPlayerRewardTBL>.Inst.dicData.TryGetValue(MakeKey(type, ranking), out val))
			return null;
		return val;
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 페넌트레이스 순위 보상 한 줄: 최종 순위와 보상 골드.
/// </summary>
public class SeasonPennantRaceRewardData
{
	public int teamRank;
	public int rewardMoney;

	public SeasonPennantRaceRewardData()
	{}
}

public class SeasonPennantRaceRewardTBL : Singleton<SeasonPennantRaceRewardTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, SeasonPennantRaceRewardData>	dicData;

	public SeasonPennantRaceRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPennantRaceRewardData>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "SeasonPennantRaceRewardTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPennantRaceRewardTBL");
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
			SeasonPennantRaceRewardData data = new SeasonPennantRaceRewardData();

			int index = 0;
			data.teamRank	= int.Parse(cols[index++]);
			data.rewardMoney	= int.Parse(cols[index++]);

			dicData.Add(data.teamRank, data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public SeasonPennantRaceRewardData GetData(int key)
	{
		SeasonPennantRaceRewardData val = null;
		if(!Singleton<SeasonPennantRaceRewardTBL>.Inst.dicData.TryGetValue(key, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonPennantRaceRewardTBL ({0})", key);
			return null;
		}
		return val;
	}
}

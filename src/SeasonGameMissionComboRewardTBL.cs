using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 경기 미션 연속 달성(콤보) 보상 한 줄: 미션 레벨, 필요 콤보 수, 보상 아이템(종류, 수량) 목록.
/// </summary>
public class SeasonGameMissionComboRewardData
{
	public int level;
	public int missionCombo;
	public List<int> itemTypes = new List<int>();
	public List<int> itemValues = new List<int>();

	public SeasonGameMissionComboRewardData()
	{}

	public int rewardItemCount { get { return itemTypes.Count; } }

	// index 번째 보상 아이템. 없으면 0, 0.
	public bool GetRewardItem(int index, out int type, out int value)
	{
		type = 0;
		value = 0;
		if (index < 0 || itemTypes.Count <= index)
			return false;

		type = itemTypes[index];
		value = itemValues[index];
		return true;
	}
}

/// <summary>
/// Season match mission combo rewards, grouped by mission level in ascending combo order.
/// </summary>
public class SeasonGameMissionComboRewardTBL : GroupTBL<SeasonGameMissionComboRewardTBL, int, SeasonGameMissionComboRewardData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonGameMissionComboRewardData data = new SeasonGameMissionComboRewardData();

		int index = 0;
		data.level			= int.Parse(cols[index++]);
		data.missionCombo	= int.Parse(cols[index++]);
		// 나머지 칸은 (아이템 종류, 수량) 쌍. 종류가 0 이면 빈 칸.
		while (index + 1 < cols.Length)
		{
			int type = int.Parse(cols[index++]);
			int value = int.Parse(cols[index++]);
			if (0 < type)
			{
				data.itemTypes.Add(type);
				data.itemValues.Add(value);
			}
		}

		AddData(data.level, data);
	}

	protected override void Loaded()
	{
		// 콤보 오름차순: 화면은 마지막 줄을 최대 콤보로 쓴다.
		foreach (List<SeasonGameMissionComboRewardData> lst in dicData.Values)
			lst.Sort((l, r) => l.missionCombo.CompareTo(r.missionCombo));
	}

	//------------------------------------------------------------------
	static public List<SeasonGameMissionComboRewardData> GetMissionRewards(int level)
	{
		List<SeasonGameMissionComboRewardData> val = null;
		if(!Singleton<SeasonGameMissionComboRewardTBL>.Inst.dicData.TryGetValue(level, out val))
			return null;
		return val;
	}
}

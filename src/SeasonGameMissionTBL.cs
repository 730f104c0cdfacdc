using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 경기 미션 한 줄: 설명 문자열과 레벨별 목표/보상(아이템, 수량).
/// </summary>
public class SeasonGameMissionData
{
	public class Level
	{
		public int level;
		public int goals;
		public int itemID;
		public int itemValue;
	}

	public int uID;
	public int stringID;
	public Level[] levels = new Level[0];

	public SeasonGameMissionData()
	{}

	// 해당 레벨의 목표/보상. 미션에 그 레벨이 없으면 null.
	public Level GetLevel(int level)
	{
		for (int i = 0; i < levels.Length; ++i)
		{
			if (levels[i].level == level)
				return levels[i];
		}
		return null;
	}
}

/// <summary>
/// Season match missions, keyed by mission uID.
/// </summary>
public class SeasonGameMissionTBL : DicTBL<SeasonGameMissionTBL, int, SeasonGameMissionData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonGameMissionData data = new SeasonGameMissionData();

		int index = 0;
		data.uID		= int.Parse(cols[index++]);
		data.stringID	= int.Parse(cols[index++]);

		// 나머지 칸은 (레벨, 목표, 아이템, 수량) 묶음. 레벨이 0 이면 빈 칸.
		List<SeasonGameMissionData.Level> lst = new List<SeasonGameMissionData.Level>();
		while (index + 3 < cols.Length)
		{
			SeasonGameMissionData.Level level = new SeasonGameMissionData.Level();
			level.level		= int.Parse(cols[index++]);
			level.goals		= int.Parse(cols[index++]);
			level.itemID	= int.Parse(cols[index++]);
			level.itemValue	= int.Parse(cols[index++]);
			if (0 < level.level)
				lst.Add(level);
		}
		data.levels = lst.ToArray();

		dicData.Add(data.uID, data);
	}

	//------------------------------------------------------------------
	static public SeasonGameMissionData GetData(int uID)
	{
		return Find(uID, true);
	}
}

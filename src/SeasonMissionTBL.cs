/*
 * Loads the season mission table, seven integer columns per row keyed by uID, and gives out one
 * row by key or the whole table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 미션 한 줄: 그룹, 대상(팀/선수), 기록 종류, 목표값, 그룹 안 순서, 설명 문자열.
/// </summary>
public class SeasonMissionData
{
	public int uID;
	public int group;
	public int target;
	public int record;
	public int goal;
	public int order;
	public int stringID;

	public SeasonMissionData()
	{}
}

public class SeasonMissionTBL : DicTBL<SeasonMissionTBL, int, SeasonMissionData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonMissionData data = new SeasonMissionData();

		int index = 0;
		// Column order is fixed, and a non-numeric cell makes int.Parse throw.
		data.uID	= int.Parse(cols[index++]);
		data.group	= int.Parse(cols[index++]);
		data.target	= int.Parse(cols[index++]);
		data.record	= int.Parse(cols[index++]);
		data.goal	= int.Parse(cols[index++]);
		data.order	= int.Parse(cols[index++]);
		data.stringID	= int.Parse(cols[index++]);

		dicData.Add(data.uID, data);
	}

	static public Dictionary<int, SeasonMissionData> GetDataList()
	{
		// Returns the table's own dictionary rather than a copy, so a caller that changes it
		// changes every later lookup.
		return Singleton<SeasonMissionTBL>.Inst.dicData;
	}

	//------------------------------------------------------------------
	static public SeasonMissionData GetData(int key)
	{
		return Find(key, true);
	}
}

/*
 * Loads per-level season specs: the season year and the participating team IDs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 난이도별 설정: 시즌 연도와 참가 팀 목록.
/// </summary>
public class SeasonSpecData
{
	public int level;
	public int year;
	public List<int> teams = new List<int>();

	public SeasonSpecData()
	{}
}

public class SeasonSpecTBL : DicTBL<SeasonSpecTBL, int, SeasonSpecData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonSpecData data = new SeasonSpecData();

		int index = 0;
		data.level	= int.Parse(cols[index++]);
		data.year	= int.Parse(cols[index++]);
		// Every column after level and year is a team ID, and values of zero or less are dropped,
		// so level 2, year Y, then 3, 0, 7 gives teams [3, 7]. An empty cell still makes int.Parse
		// throw, so unused slots must hold 0.
		while (index < cols.Length)
		{
			int v = int.Parse(cols[index++]);
			if (0 < v) data.teams.Add(v);
		}

		dicData.Add(data.level, data);
	}

	//------------------------------------------------------------------
	static public SeasonSpecData GetData(int key)
	{
		return Find(key, true);
	}
}

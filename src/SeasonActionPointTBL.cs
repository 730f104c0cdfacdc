/*
 * Loads the season action point table: one row per action with its description string ID and point
 * value, keyed by uID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 행동 포인트 한 줄: 행동 설명 문자열과 그 행동이 주는 포인트.
/// </summary>
public class SeasonActionPointData
{
	public int uID;
	public int actionStringID;
	public int actionPoint;

	public SeasonActionPointData()
	{}
}

public class SeasonActionPointTBL : DicTBL<SeasonActionPointTBL, int, SeasonActionPointData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonActionPointData data = new SeasonActionPointData();

		int index = 0;
		// Columns are read in the order uID, actionStringID, actionPoint. int.Parse throws on a
		// non-numeric cell.
		data.uID	= int.Parse(cols[index++]);
		data.actionStringID	= int.Parse(cols[index++]);
		data.actionPoint	= int.Parse(cols[index++]);

		// Dictionary.Add throws on a repeated uID, so uIDs must be unique.
		dicData.Add(data.uID, data);
	}

	// 표의 행동 전체, uID 순.
	static public List<SeasonActionPointData> GetDataList()
	{
		// Copies the values into a new list, so sorting never touches the table's dictionary.
		List<SeasonActionPointData> lst = new List<SeasonActionPointData>(Singleton<SeasonActionPointTBL>.Inst.dicData.Values);
		lst.Sort((l, r) => l.uID.CompareTo(r.uID));
		return lst;
	}

	//------------------------------------------------------------------
	static public SeasonActionPointData GetData(int key)
	{
		return Find(key, true);
	}
}

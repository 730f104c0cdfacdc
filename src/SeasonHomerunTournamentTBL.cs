/*
 * Loads the home-run derby bracket table, one row per matchup with its round, slot and two player
 * positions, and hands rows out by key or as a list sorted by uID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 홈런 더비 대진 한 칸: 라운드, 대진 순번, 맞붙는 두 선수의 랭커 순번.
/// </summary>
public class SeasonHomerunTournament
{
	public int uID;
	public int round;
	public int index;
	public int player01;
	public int player02;

	public SeasonHomerunTournament()
	{}
}

public class SeasonHomerunTournamentTBL : DicTBL<SeasonHomerunTournamentTBL, int, SeasonHomerunTournament>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonHomerunTournament data = new SeasonHomerunTournament();

		int index = 0;
		// Columns are read in this fixed order, and a non-numeric cell makes int.Parse throw.
		data.uID	= int.Parse(cols[index++]);
		data.round	= int.Parse(cols[index++]);
		data.index	= int.Parse(cols[index++]);
		data.player01	= int.Parse(cols[index++]);
		data.player02	= int.Parse(cols[index++]);

		dicData.Add(data.uID, data);
	}

	// 대진 전체, 라운드 순서 그대로 (uID 순).
	static public List<SeasonHomerunTournament> GetDataList()
	{
		// Copies the values into a fresh list, so the uID sort does not depend on dictionary order
		// and leaves the table itself untouched.
		List<SeasonHomerunTournament> lst = new List<SeasonHomerunTournament>(Singleton<SeasonHomerunTournamentTBL>.Inst.dicData.Values);
		lst.Sort((l, r) => l.uID.CompareTo(r.uID));
		return lst;
	}

	//------------------------------------------------------------------
	static public SeasonHomerunTournament GetData(int key)
	{
		return Find(key, true);
	}
}

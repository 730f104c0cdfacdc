using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 AI 팀의 라인업: 선발 타순(선수와 수비 위치), 후보 타자, 선발 투수진, 구원 투수진.
/// 지명타자(DH) 유무마다 한 줄이며, 0 은 빈 칸이다.
/// </summary>
public class SeasonTeamLineupData
{
	public const int MaxStartingBatter = 10;
	public const int MaxSubBatter = 10;
	public const int MaxStartingPitcher = 6;
	public const int MaxSubPitcher = 6;		// 구원 RP_1..RP_5 와 마지막 칸의 마무리(CP): TeamFactory 가 E_TeamPitcher 순서로 읽는다

	public int teamID;
	public bool isWithDH;
	public int[] startingBatterLineUp = new int[MaxStartingBatter];
	public int[] startingBatterPosition = new int[MaxStartingBatter];
	public int[] subBatter = new int[MaxSubBatter];
	public int[] startingPitcher = new int[MaxStartingPitcher];
	public int[] subPitcher = new int[MaxSubPitcher];

	// 칸 안의 값들은 ';' 로 나눈다
	public static void ReadList(string col, int[] values)
	{
		string[] items = col.Split(';');
		for (int i = 0; i < items.Length && i < values.Length; ++i)
		{
			if (!string.IsNullOrEmpty(items[i]))
				values[i] = int.Parse(items[i]);
		}
	}
}

public class SeasonTeamLineupTBL : DicTBL<SeasonTeamLineupTBL, long, SeasonTeamLineupData>
{
	static long Key(int teamID, bool isWithDH)
	{
		return ((long)teamID << 1) | (isWithDH ? 1L : 0L);
	}

	// teamID, withDH, 선발타순, 수비위치, 후보타자, 선발투수, 구원투수
	protected override void ReadRow(string[] cols)
	{
		SeasonTeamLineupData data = new SeasonTeamLineupData();
		int index = 0;
		data.teamID = int.Parse(cols[index++]);
		data.isWithDH = 0 < int.Parse(cols[index++]);
		SeasonTeamLineupData.ReadList(cols[index++], data.startingBatterLineUp);
		SeasonTeamLineupData.ReadList(cols[index++], data.startingBatterPosition);
		SeasonTeamLineupData.ReadList(cols[index++], data.subBatter);
		SeasonTeamLineupData.ReadList(cols[index++], data.startingPitcher);
		SeasonTeamLineupData.ReadList(cols[index++], data.subPitcher);
		dicData[Key(data.teamID, data.isWithDH)] = data;
	}

	//------------------------------------------------------------------
	/// <summary>
	/// DH 유무에 맞는 라인업, 없으면 다른 쪽 라인업.
	/// </summary>
	static public SeasonTeamLineupData GetData(int teamID, bool isWithDH)
	{
		SeasonTeamLineupData val = null;
		Dictionary<long, SeasonTeamLineupData> dic = Singleton<SeasonTeamLineupTBL>.Inst.dicData;
		if (!dic.TryGetValue(Key(teamID, isWithDH), out val) && !dic.TryGetValue(Key(teamID, !isWithDH), out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonTeamLineupTBL ({0})", teamID);
			return null;
		}
		return val;
	}
}

/*
 * Loads the default training level and stat increases for AI players by difficulty and position.
 * Each row is stored under one long key built from the difficulty and the position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 난이도와 주 포지션별 AI 선수의 기본 훈련 레벨과 능력치 상승.
/// </summary>
public class SeasonDefaultUpStatData
{
	public int level;
	public PlayerPosition position;
	public byte[] stats;
}

public class SeasonDefaultUpStatTBL : DicTBL<SeasonDefaultUpStatTBL, long, SeasonDefaultUpStatData>
{
	static long Key(int difficult, int position)
	{
		// Difficulty fills the high 32 bits and the position the low 32. The uint cast keeps a
		// negative position from spreading its sign over the high bits. Example: difficulty 2 and
		// position 5 give 8589934597.
		return ((long)difficult << 32) | (uint)position;
	}

	// difficult, position(PlayerPosition 이름), level, 능력치 상승 값들
	protected override void ReadRow(string[] cols)
	{
		SeasonDefaultUpStatData data = new SeasonDefaultUpStatData();
		int difficult = int.Parse(cols[0]);
		// Enum.Parse throws when the column is not a PlayerPosition name.
		data.position = (PlayerPosition)Enum.Parse(typeof(PlayerPosition), cols[1]);
		data.level = int.Parse(cols[2]);
		data.stats = SeasonPlayerUpStatData.ReadStats(cols, 3);
		// Indexer assignment means a later row for the same difficulty and position replaces an
		// earlier one.
		dicData[Key(difficult, (int)data.position)] = data;
	}

	//------------------------------------------------------------------
	static public SeasonDefaultUpStatData GetData(int difficult, PlayerPosition position)
	{
		SeasonDefaultUpStatData val = null;
		if (!Singleton<SeasonDefaultUpStatTBL>.Inst.dicData.TryGetValue(Key(difficult, (int)position), out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonDefaultUpStatTBL ({0}, {1})", difficult, position);
			return null;
		}
		return val;
	}
}

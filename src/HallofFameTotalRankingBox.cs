using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The all-time ranking of one record kind (HallofFameRankingBox with the all-time title); the
/// first row is the user's own.
/// </summary>
public static class HallofFameTotalRankingBox
{
	public static HallofFameRankingBox Open(int subType, List<HallofFameRankingData> list, Action<int, byte> onClickLineup)
	{
		return HallofFameRankingBox.Open(HallofFameManager.TYPE.TOTAL, subType, list, onClickLineup);
	}
}

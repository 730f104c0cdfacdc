using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This week's ranking of one record kind (HallofFameRankingBox with the weekly title); the first
/// row is the user's own.
/// </summary>
public static class HallofFameWeeklyRankingBox
{
	public static HallofFameRankingBox Open(int subType, List<HallofFameRankingData> list, Action<int, byte> onClickLineup)
	{
		return HallofFameRankingBox.Open(HallofFameManager.TYPE.WEEKLY, subType, list, onClickLineup);
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// The stadium's name from the stadium table; empty for an unknown ID.
		/// </summary>
		public static string GetStadiumName(int stadiumID)
		{
			StadiumData data = StadiumTBL.GetData(stadiumID);
			return (data != null) ? data.name : string.Empty;
		}

		/// <summary>
		/// The overall of a roster's lineup: the mean of its pitchers' and its batters' average
		/// overall (each floored), 0 for a roster the user does not hold.
		/// </summary>
		public static int GetLineupTotalOverall(int rosterNo)
		{
			if (!Singleton<RosterManager>.Inst.IsValidRoster(rosterNo))
				return 0;
			int pitcher = AverageOverall(Singleton<RosterManager>.Inst.GetLineupPitchers(rosterNo));
			int batter = AverageOverall(Singleton<RosterManager>.Inst.GetLineupBatters(rosterNo));
			return (pitcher + batter) / 2;
		}

		static int AverageOverall(List<PlayerBase> list)
		{
			int cnt = 0, total = 0;
			if (list != null)
			{
				foreach (PlayerBase p in list)
				{
					if (p == null) continue;
					total += p.overall;
					++cnt;
				}
			}
			return 0 < cnt ? Mathf.FloorToInt((float)total / cnt) : 0;
		}
	}
}

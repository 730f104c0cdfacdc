/*
 * Keeps one PlayerRecRanking per league found among a TeamManager's teams and passes clear and
 * refresh calls on to each one; lookups go by league value or by list index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Season
{
	public class PlayerRecRankingEx
	{
		private List<PlayerRecRanking> recRankings;

		public PlayerRecRankingEx(int capacity = 0)
		{
			this.recRankings	= new List<PlayerRecRanking>(Mathf.Max(1, capacity));
		}

		public void Init(TeamManager tMgr, int topRanking)
		{
			foreach (Team team in tMgr.teams)
			{
				// A league gets its ranking from its first team; later teams of that league reuse
				// it, and a repeated Init never re-initialises existing rankings.
				PlayerRecRanking recRanking = GetRecRanking(team.league);
				if (recRanking == null)
				{
					recRanking = new PlayerRecRanking(team.league);
					recRanking.Init(tMgr, topRanking);
					recRankings.Add(recRanking);
				}
			}
		}

		public void Clear()
		{
			for (int i = 0; i < recRankings.Count; i++)
				recRankings[i].Clear();
			recRankings.Clear();
		}

		public void ClearPlayerRecRanking()
		{
			for (int i = 0; i < recRankings.Count; i++)
				recRankings[i].ClearPlayerRecRanking();
		}
		public void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
		{
			for (int i = 0; i < recRankings.Count; i++)
				recRankings[i].RefreshPlayerRecRanking(userTeamID, isForce);
		}

		//-------------------------------------------------------------------
		// 기록들
		//-------------------------------------------------------------------
		public PlayerRecRanking GetRecRanking(int league)
		{
			for (int i = 0; i < recRankings.Count; i++)
			{
				if (recRankings[i].league == league)
					return recRankings[i];
			}
			// No matching league gives null.
			return null;
		}
		public int leagueCount
		{
			get { return this.recRankings.Count; }
		}
		public PlayerRecRanking this[int index]
		{
			// An out-of-range index gives null instead of throwing.
			get { return (0 <= index && index < recRankings.Count) ? recRankings[index] : null; }
		}
	}
}

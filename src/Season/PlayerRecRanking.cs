/*
 * Builds per-league season rankings from the batter and pitcher records held by a TeamManager's
 * teams. Init stores the manager and prepares the top-ranker store. RefreshPlayerRecRanking
 * gathers each matching team's records into two team-sorted lists, then hands this instance to
 * RecordTopRankers. GetBatterRecordRanking and GetPitcherRecordRanking work on those lists: they
 * build a new list, drop records below the qualifying threshold or failing the per-type check, and
 * sort by the chosen stat. GetTopPlayer and GetTopPlayers only forward to the stored top rankers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// One instance covers one league value; a league of zero or less makes the refresh take teams
	/// of every league.
	/// </summary>
	public class PlayerRecRanking
	{
		// 기록 순위 종류 수(PlayerRecRank 의 15칸), 순위 한계값의 최대
		public const int MaxRecType = 15;

		/// <summary>
		/// Set by Init and cleared by Clear. The refresh and the qualifying-threshold lookups
		/// dereference it, so Init must run before a refresh or a ranking request with
		/// isRequireBats or isRequireInning.
		/// </summary>
		private TeamManager		teamMgr;
		/// <summary>
		/// Filled by RefreshBatterRecords from the teams of this league and kept sorted by team.
		/// </summary>
		private List<BatterRecord> batterRecords;
		private List<PitcherRecord> pitcherRecords;
		/// <summary>
		/// Its validity flag decides whether RefreshPlayerRecRanking rebuilds anything.
		/// </summary>
		private RecordTopRankers topRankers;

		public PlayerRecRanking(int league)
		{
			this.league	= league;
			this.teamMgr	= null;
			this.batterRecords	= new List<BatterRecord>(256);
			this.pitcherRecords	= new List<PitcherRecord>(256);
			this.topRankers	= new RecordTopRankers();
		}

		public int league
		{
			get;
			private set;
		}
		public RecordTopRankers recTopRankers
		{
			get { return this.topRankers; }
		}
		public bool isValid
		{
			get { return this.topRankers.isValid; }
		}
		/// <summary>
		/// Empties both lists, so no ranking exists until the next RefreshPlayerRecRanking;
		/// topRanking goes straight to RecordTopRankers.Init.
		/// </summary>
		public void Init(TeamManager tMgr, int topRanking)
		{
			this.teamMgr = tMgr;
			batterRecords.Clear();
			pitcherRecords.Clear();
			recTopRankers.Init(topRanking);
		}
		/// <summary>
		/// Unlike ClearPlayerRecRanking, this also drops the TeamManager and calls
		/// RecordTopRankers.Clear, so Init is needed again before the next refresh.
		/// </summary>
		public void Clear()
		{
			this.teamMgr = null;
			batterRecords.Clear();
			pitcherRecords.Clear();
			recTopRankers.Clear();
		}
		/// <summary>
		/// Keeps the TeamManager, so a later RefreshPlayerRecRanking can rebuild without another
		/// Init.
		/// </summary>
		public void ClearPlayerRecRanking()
		{
			batterRecords.Clear();
			pitcherRecords.Clear();
			recTopRankers.ClearTopRankers();
		}
		public void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
		{
			// A rebuild happens only when the top rankers report invalid or isForce is true;
			// otherwise the lists stay as they were, even if the teams' records have changed
			// since.
			if (isValid && !isForce)
				return;

			RefreshBatterRecords();
			RefreshPitcherRecords();
			// Runs after both lists are rebuilt and receives this instance, so any ranking it
			// requests through it sees the fresh lists.
			recTopRankers.RefreshTopRankers(this, userTeamID);
		}

		//-------------------------------------------------------------------------
		// 타자 기록 리스트 관련
		//-------------------------------------------------------------------------
		private void RefreshBatterRecords()
		{
			batterRecords.Clear();
			foreach (Team team in teamMgr.teams)
			{
				// A positive league keeps only teams of that league; zero or a negative value
				// keeps every team. For example, league 2 skips a team of league 1, and league 0
				// skips none.
				if (0 < this.league && this.league != team.league)
					continue;
				foreach (BatterRecord batRec in team.recordInfo.batterRecords)
					batterRecords.Add(batRec);
			}
			// The team order lets GetBatterRecordRanking look up each team once per run of its
			// records, not once per record.
			batterRecords.Sort(BatterRecord.CompareByTeam);
		}
		private bool IsValidBatterRecord(UnitEnum.PlayerRecord type, BatterRecord record)
		{
			// A record with no games played never qualifies for any type, whatever else it holds.
			if (record.GetRecord(BatterRecord.Type.Game) <= 0)
				return false;

			// Each type then needs its own counter above zero. B_RBI, B_AVG, B_OBP, B_SLG and
			// B_OPS check the Bat counter, while B_AB and B_HIT use the record's AB and HIT
			// properties.
			switch (type)
			{
			case UnitEnum.PlayerRecord.B_Game:			return true;
			case UnitEnum.PlayerRecord.B_Bat:			return 0 < record.GetRecord(BatterRecord.Type.Bat);
			case UnitEnum.PlayerRecord.B_SacrificeHit:	return 0 < record.GetRecord(BatterRecord.Type.SacrificeHit);
			case UnitEnum.PlayerRecord.B_Hit1:			return 0 < record.GetRecord(BatterRecord.Type.Hit1);
			case UnitEnum.PlayerRecord.B_Hit2:			return 0 < record.GetRecord(BatterRecord.Type.Hit2);
			case UnitEnum.PlayerRecord.B_Hit3:			return 0 < record.GetRecord(BatterRecord.Type.Hit3);
			case UnitEnum.PlayerRecord.B_Homerun:		return 0 < record.GetRecord(BatterRecord.Type.Homerun);
			case UnitEnum.PlayerRecord.B_RBI :			return 0 < record.GetRecord(BatterRecord.Type.Bat);
			case UnitEnum.PlayerRecord.B_Runs:			return 0 < record.GetRecord(BatterRecord.Type.Runs);
			case UnitEnum.PlayerRecord.B_StrikeOut:		return 0 < record.GetRecord(BatterRecord.Type.StrikeOut);
			case UnitEnum.PlayerRecord.B_Balls:			return 0 < record.GetRecord(BatterRecord.Type.Balls);
			case UnitEnum.PlayerRecord.B_BallD:			return 0 < record.GetRecord(BatterRecord.Type.BallD);
			case UnitEnum.PlayerRecord.B_StealTry:		return 0 < record.GetRecord(BatterRecord.Type.StealTry);
			case UnitEnum.PlayerRecord.B_StealSuccess:	return 0 < record.GetRecord(BatterRecord.Type.StealSuccess);

			case UnitEnum.PlayerRecord.B_AB:			return 0 < record.AB;
			case UnitEnum.PlayerRecord.B_HIT:			return 0 < record.HIT;
			case UnitEnum.PlayerRecord.B_AVG:			return 0 < record.GetRecord(BatterRecord.Type.Bat);
			case UnitEnum.PlayerRecord.B_OBP:			return 0 < record.GetRecord(BatterRecord.Type.Bat);
			case UnitEnum.PlayerRecord.B_SLG:			return 0 < record.GetRecord(BatterRecord.Type.Bat);
			case UnitEnum.PlayerRecord.B_OPS:			return 0 < record.GetRecord(BatterRecord.Type.Bat);
			}
			// Any type not listed here, including every pitcher type, is rejected.
			return false;
		}

		/// <summary>
		/// Returns a new list on each call, so callers can keep or change it without touching
		/// batterRecords; the result is true only if at least one record gets through.
		/// </summary>
		public bool GetBatterRecordRanking(UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck, out List<BatterRecord> records)
		{
			records = new List<BatterRecord>();

			if (isRequireBats)
			{
				Team	team = null;
				// This fallback holds only until a team is found. After that, the last found
				// team's value carries on to later records whose team lookup fails.
				float	regulationsBats = 3.1f; // 3.1타석이상이라 나옴..
				foreach (BatterRecord batterRec in batterRecords)
				{
					if (team == null || team.teamID != batterRec.teamID)
					{
						// The lookup runs only when the team changes between consecutive records.
						// The threshold becomes the team's games played times
						// Utility.regulationsBats.
						team = teamMgr.FindTeam(batterRec.teamID);
						if (team != null)
							regulationsBats = team.rankInfo.gameCount * Utility.regulationsBats;
					}

					// The comparison is strict: with a threshold of 31.0, a batter with 31 Bat is
					// left out and one with 32 is kept.
					if (regulationsBats < batterRec.GetRecord(BatterRecord.Type.Bat))
					{
						// isSkipValidCheck bypasses only the per-type check, never the threshold
						// above.
						if (isSkipValidCheck || IsValidBatterRecord(type, batterRec))
							records.Add(batterRec);
					}
				}
			}
			else
			{
				foreach (BatterRecord batterRec in batterRecords)
				{
					if (isSkipValidCheck || IsValidBatterRecord(type, batterRec))
						records.Add(batterRec);
				}
			}

			// List.Sort is not stable, so tied values may come out in any order; a type without a
			// case here leaves the records in team order.
			switch (type)
			{
			case UnitEnum.PlayerRecord.B_Game:			records.Sort(BatterRecord.CompareByGame);			break;
			case UnitEnum.PlayerRecord.B_Bat:			records.Sort(BatterRecord.CompareByBat);			break;
			case UnitEnum.PlayerRecord.B_SacrificeHit:	records.Sort(BatterRecord.CompareBySacrificeHit);	break;
			case UnitEnum.PlayerRecord.B_Hit1:			records.Sort(BatterRecord.CompareByHit1);			break;
			case UnitEnum.PlayerRecord.B_Hit2:			records.Sort(BatterRecord.CompareByHit2);			break;
			case UnitEnum.PlayerRecord.B_Hit3:			records.Sort(BatterRecord.CompareByHit3);			break;
			case UnitEnum.PlayerRecord.B_Homerun:		records.Sort(BatterRecord.CompareByHomerun);		break;
			case UnitEnum.PlayerRecord.B_RBI:			records.Sort(BatterRecord.CompareByRBI);			break;
			case UnitEnum.PlayerRecord.B_Runs:			records.Sort(BatterRecord.CompareByRuns);			break;
			case UnitEnum.PlayerRecord.B_StrikeOut:		records.Sort(BatterRecord.CompareByStrikeOut);		break;
			case UnitEnum.PlayerRecord.B_Balls:			records.Sort(BatterRecord.CompareByBalls);			break;
			case UnitEnum.PlayerRecord.B_BallD:			records.Sort(BatterRecord.CompareByBallD);			break;
			case UnitEnum.PlayerRecord.B_StealTry:		records.Sort(BatterRecord.CompareByStealTry);		break;
			case UnitEnum.PlayerRecord.B_StealSuccess:	records.Sort(BatterRecord.CompareByStealSuccess);	break;

			case UnitEnum.PlayerRecord.B_AB:			records.Sort(BatterRecord.CompareByAB);				break;
			case UnitEnum.PlayerRecord.B_HIT:			records.Sort(BatterRecord.CompareByHIT);			break;
			case UnitEnum.PlayerRecord.B_AVG:			records.Sort(BatterRecord.CompareByAVG);			break;
			case UnitEnum.PlayerRecord.B_OBP:			records.Sort(BatterRecord.CompareByOBP);			break;
			case UnitEnum.PlayerRecord.B_SLG:			records.Sort(BatterRecord.CompareBySLG);			break;
			case UnitEnum.PlayerRecord.B_OPS:			records.Sort(BatterRecord.CompareByOPS);			break;
			}
			// An empty result gives false but still hands back the empty list.
			return 0 < records.Count;
		}

		/// <summary>
		/// Logs a warning when the ranking is empty and returns the list anyway, never null.
		/// </summary>
		public List<BatterRecord> GetBatterRecordRanking(UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck)
		{
			List<BatterRecord> records;
			if (!GetBatterRecordRanking(type, isRequireBats, isSkipValidCheck, out records))
				Debug.LogWarningFormat("[SEASON] {0} rank is failed!", type);
			return records;
		}
		
		//-------------------------------------------------------------------------
		// 투수 기록 리스트 관련
		//-------------------------------------------------------------------------
		private void RefreshPitcherRecords()
		{
			pitcherRecords.Clear();
			foreach (Team team in teamMgr.teams)
			{
				if (0 < this.league && this.league != team.league)
					continue;
				foreach (PitcherRecord pitcherRec in team.recordInfo.pitcherRecords)
					pitcherRecords.Add(pitcherRec);
			}
			// Uses the same team ordering as the batter list, for the same lookup saving in
			// GetPitcherRecordRanking.
			pitcherRecords.Sort(PitcherRecord.CompareByTeam);
		}
		private bool IsValidPitcherRecord(UnitEnum.PlayerRecord type, PitcherRecord record)
		{
			if (record.GetRecord(PitcherRecord.Type.Game) <= 0)
				return false;

			// P_Game needs only games played. P_SacrificeHit, P_PHit, P_PHomerun, P_PRuns,
			// P_PStrikeOut, P_Balls, P_BallD, P_Inning, P_BSD, P_ERA, P_OBA and P_WHIP all require
			// Outs above zero, and the rest check their own counter.
			switch (type)
			{
			case UnitEnum.PlayerRecord.P_Game:			return true;
			case UnitEnum.PlayerRecord.P_Outs:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_Win:			return 0 < record.GetRecord(PitcherRecord.Type.Win);
			case UnitEnum.PlayerRecord.P_Lose:			return 0 < record.GetRecord(PitcherRecord.Type.Lose);
			case UnitEnum.PlayerRecord.P_Hold:			return 0 < record.GetRecord(PitcherRecord.Type.Hold);
			case UnitEnum.PlayerRecord.P_Save:			return 0 < record.GetRecord(PitcherRecord.Type.Save);
			case UnitEnum.PlayerRecord.P_OpponentBat:	return 0 < record.GetRecord(PitcherRecord.Type.OpponentBat);
			case UnitEnum.PlayerRecord.P_SacrificeHit:	return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_PHit:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_PHomerun:		return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_PRuns:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_PStrikeOut:	return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_Balls:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_BallD:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_QS:			return 0 < record.GetRecord(PitcherRecord.Type.QS);
			case UnitEnum.PlayerRecord.P_CG:			return 0 < record.GetRecord(PitcherRecord.Type.CG);
			case UnitEnum.PlayerRecord.P_SHO:			return 0 < record.GetRecord(PitcherRecord.Type.SHO);
			case UnitEnum.PlayerRecord.P_Inning:		return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_BSD:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_ERA:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_OBA:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			case UnitEnum.PlayerRecord.P_WHIP:			return 0 < record.GetRecord(PitcherRecord.Type.Outs);
			}
			// Batter types and unlisted values are rejected.
			return false;
		}

		public bool GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck, out List<PitcherRecord> records)
		{
			records = new List<PitcherRecord>();

			if (isRequireInning)
			{
				Team team = null;
				// A fallback, as in the batter version, kept until a team is found. The threshold
				// counts outs and the comparison below is strict, so a pitcher exactly at it is
				// left out.
				float regulationsOuts = 3.0f;
				foreach (PitcherRecord pitcherRec in pitcherRecords)
				{
					if (team == null || team.teamID != pitcherRec.teamID)
					{
						// Becomes the team's games played times Utility.regulationsOuts,
						// recomputed only when the team changes.
						team = teamMgr.FindTeam(pitcherRec.teamID);
						if (team != null)
							regulationsOuts = team.rankInfo.gameCount * Utility.regulationsOuts;
					}
					if (regulationsOuts < pitcherRec.GetRecord(PitcherRecord.Type.Outs))
					{
						if (isSkipValidCheck || IsValidPitcherRecord(type, pitcherRec))
							records.Add(pitcherRec);
					}
				}
			}
			else
			{
				foreach (PitcherRecord pitcherRec in pitcherRecords)
				{
					if (isSkipValidCheck || IsValidPitcherRecord(type, pitcherRec))
						records.Add(pitcherRec);
				}
			}

			// Unlisted types leave the records in team order.
			switch (type)
			{
			case UnitEnum.PlayerRecord.P_Game:			records.Sort(PitcherRecord.CompareByGame);			break;
			case UnitEnum.PlayerRecord.P_Outs:			records.Sort(PitcherRecord.CompareByOuts);			break;
			case UnitEnum.PlayerRecord.P_Win:			records.Sort(PitcherRecord.CompareByWin);			break;
			case UnitEnum.PlayerRecord.P_Lose:			records.Sort(PitcherRecord.CompareByLose);			break;
			case UnitEnum.PlayerRecord.P_Hold:			records.Sort(PitcherRecord.CompareByHold);			break;
			case UnitEnum.PlayerRecord.P_Save:			records.Sort(PitcherRecord.CompareBySave);			break;
			case UnitEnum.PlayerRecord.P_OpponentBat:	records.Sort(PitcherRecord.CompareByOpponentBat);	break;
			case UnitEnum.PlayerRecord.P_SacrificeHit:	records.Sort(PitcherRecord.CompareBySacrificeHit);	break;
			case UnitEnum.PlayerRecord.P_PHit:			records.Sort(PitcherRecord.CompareByPHit);			break;
			case UnitEnum.PlayerRecord.P_PHomerun:		records.Sort(PitcherRecord.CompareByPHomerun);		break;
			case UnitEnum.PlayerRecord.P_PRuns:			records.Sort(PitcherRecord.CompareByPRuns);			break;
			case UnitEnum.PlayerRecord.P_PStrikeOut:	records.Sort(PitcherRecord.CompareByPStrikeOut);	break;
			case UnitEnum.PlayerRecord.P_Balls:			records.Sort(PitcherRecord.CompareByBalls);			break;
			case UnitEnum.PlayerRecord.P_BallD:			records.Sort(PitcherRecord.CompareByBallD);			break;
			case UnitEnum.PlayerRecord.P_QS:			records.Sort(PitcherRecord.CompareByQS);			break;
			case UnitEnum.PlayerRecord.P_CG:			records.Sort(PitcherRecord.CompareByCG);			break;
			case UnitEnum.PlayerRecord.P_SHO:			records.Sort(PitcherRecord.CompareBySHO);			break;
			case UnitEnum.PlayerRecord.P_Inning:		records.Sort(PitcherRecord.CompareByInning);		break;
			case UnitEnum.PlayerRecord.P_BSD:			records.Sort(PitcherRecord.CompareByBSD);			break;
			case UnitEnum.PlayerRecord.P_ERA:			records.Sort(PitcherRecord.CompareByERA);			break;
			case UnitEnum.PlayerRecord.P_OBA:			records.Sort(PitcherRecord.CompareByOBA);			break;
			case UnitEnum.PlayerRecord.P_WHIP:			records.Sort(PitcherRecord.CompareByWHIP);			break;
			}
			return 0 < records.Count;
		}

		/// <summary>
		/// Warns when the ranking is empty and returns the list anyway.
		/// </summary>
		public List<PitcherRecord> GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck)
		{
			List<PitcherRecord> records;
			if (!GetPitcherRecordRanking(type, isRequireInning, isSkipValidCheck, out records))
				Debug.LogWarningFormat("[SEASON] {0} rank is failed!", type);
			return records;
		}
		//-------------------------------------------------------------------
		// 기록들
		//-------------------------------------------------------------------
		public TopRankerInfo GetTopPlayer(UnitEnum.PlayerRecord recType, bool isBatter)
		{
			// Answers from the stored top rankers, not the lists, so the result reflects the last
			// RefreshPlayerRecRanking.
			if (isBatter)
				return recTopRankers.GetFirstRankBatter(recType);
			else
				return recTopRankers.GetFirstRankPitcher(recType);
		}

		/// <summary>
		/// rankerCount is passed on unchecked to RecordTopRankers.
		/// </summary>
		public List<TopRankerInfo> GetTopPlayers(UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount)
		{
			if (isBatter)
				return recTopRankers.GetTopRankBattersOfType(recType, rankerCount);
			else
				return recTopRankers.GetTopRankPitchersOfType(recType, rankerCount);
		}
	}
}

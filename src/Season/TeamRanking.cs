/*
 * Keeps league standings. TeamRankInfo holds one team's win/loss/draw record, streak, win rate,
 * rank, previous rank and games behind. TeamRanking sorts a list of these entries and writes ranks
 * and games behind back into each one. TeamRankingEx splits teams into tables by league, and by
 * division when asked, then runs the same passes on every table. OtherRecord is a bare
 * win/loss/draw tally, and TeamRecordInfo extends TeamRecord with such a tally and an optional
 * season total. Results must be applied before a ranking pass, because the record passes read
 * winRate, winCount and loseCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Season
{
	/// <summary>
	/// One team's standing. The record setters recompute winRate, while rank and games behind are
	/// set only by the ranking passes or the ApplyTeamRanking overloads.
	/// </summary>
	public class TeamRankInfo
	{
		///////////////////////////////////////////////////////////////////////
		// 속성
		///////////////////////////////////////////////////////////////////////
		public int teamID { get; private set; }				// 팀 아이디
		/// <summary>
		/// Used only to break ties between equal records; the lower value ranks higher.
		/// </summary>
		public int sortID { get; private set; }				// 팀 소팅 아이디
		public int league { get; private set; }				// 리그
		public int division { get; private set; }			// 지구 (시즌만)
		public int winCount { get; private set; }			// 이긴 횟수
		public int loseCount { get; private set; }			// 진 횟수
		public int drawCount { get; private set; }			// 비긴 횟수
		/// <summary>
		/// Positive is the current winning streak and negative the losing streak; a draw sets it to
		/// 0. For example, three losses in a row give -3.
		/// </summary>
		public int winContinue { get; private set; }		// 연승 연패 횟수
		/// <summary>
		/// Wins divided by wins plus losses, with draws left out; it is 0 when there are no
		/// decisive games.
		/// </summary>
		public float winRate { get; private set; }			// 승률
		public int ranking { get; private set; }			// 등위 (Adjust)
		/// <summary>
		/// Copied from ranking at each ranking pass and compacted by Adjust; it is 0 until the
		/// first pass.
		/// </summary>
		public int prevRanking { get; private set; }		// 이전 등위 (Adjust)
		/// <summary>
		/// Counted in half games against the team passed as top team, so it can be fractional, for
		/// example 1.5.
		/// </summary>
		public float gameBehind { get; private set; }		// 경기차
		///////////////////////////////////////////////////////////////////////
		// 속성
		///////////////////////////////////////////////////////////////////////
		public int gameCount { get { return (winCount + loseCount + drawCount); } }
		/// <summary>
		/// Denominator of winRate, so draws never affect the rate.
		/// </summary>
		public int rateCount { get { return (winCount + loseCount); } }
		///////////////////////////////////////////////////////////////////////
		// 인스턴스
		///////////////////////////////////////////////////////////////////////
		public TeamRankInfo(int tID, int sID, int league, int division)
		{
			teamID		= tID;
			sortID		= sID;
			this.league	= league;
			this.division	= division;

			// A new team starts at rank 1, so before any ranking pass every team reads as first
			// while prevRanking stays 0.
			ranking		= 1;
		}
		///////////////////////////////////////////////////////////////////////
		// 함수
		///////////////////////////////////////////////////////////////////////
		public TeamRankInfo Clone()
		{
			// Copies every stored field, so the clone can be re-scored or re-ranked without
			// touching the original.
			TeamRankInfo cTeamInfo = new TeamRankInfo(teamID, sortID, league, division);
			cTeamInfo.winCount		= winCount;
			cTeamInfo.loseCount		= loseCount;
			cTeamInfo.drawCount		= drawCount;
			cTeamInfo.winContinue	= winContinue;
			cTeamInfo.winRate		= winRate;
			cTeamInfo.ranking		= ranking;
			cTeamInfo.prevRanking	= prevRanking;
			cTeamInfo.gameBehind	= gameBehind;
			return cTeamInfo;
		}
		///////////////////////////////////////////////////////////////////////
		// 적용 함수
		///////////////////////////////////////////////////////////////////////
		public void ApplyTeamRecord(int win, int lose, int draw, int successive)
		{
			winCount		= win;
			loseCount		= lose;
			drawCount		= draw;
			winContinue		= successive;
			// Example: 6 wins, 4 losses and 2 draws give 6 / 10 = 0.6. The rateCount check avoids
			// dividing by zero for a team with only draws or no games.
			winRate			= (rateCount > 0) ? (float)winCount / (float)rateCount : 0.0f;
		}

		public void ApplyGameResult(int deltaScore)
		{
			// The sign of deltaScore decides the result: positive is a win, negative a loss, zero
			// a draw. A win after a losing streak first resets winContinue to 0, so -3 becomes 1.
			// A loss after a winning streak turns 4 into -1, and a draw clears the streak.
			if (deltaScore > 0)
			{
				if (winContinue < 0)
					winContinue = 0;
				winCount++;
				winContinue++;
			}
			else if (deltaScore < 0)
			{
				if (winContinue > 0)
					winContinue = 0;
				loseCount++;
				winContinue--;
			}
			else
			{
				drawCount++;
				winContinue = 0;
			}

			// Recomputed after every result so winRate never lags behind the counts that the
			// comparers also read.
			winRate = (rateCount > 0) ? (float)winCount / (float)rateCount : 0.0f;
		}

		public void ApplyPrevRanking(int rank)
		{
			prevRanking = rank;
		}

		public void ApplyTeamRanking(int rank)
		{
			ranking = rank;
		}

		public void ApplyTeamRanking(int rank, float gBehind)
		{
			ranking		= rank;
			gameBehind	= gBehind;
		}

		public void ApplyTeamRanking(TeamRankInfo topRankTeam, int rank)
		{
			// The old rank moves into prevRanking before it is overwritten. Running a ranking pass
			// twice without new results therefore leaves prevRanking equal to ranking.
			prevRanking	= ranking;
			ranking		= rank;
			ApplyGameBehind(topRankTeam);
		}

		/// <summary>
		/// Example: a top team at 10-5 and this team at 8-7 give ((10 - 8) + (7 - 5)) / 2 = 2.0. A
		/// team with a better record than topRankTeam gets a negative value.
		/// </summary>
		public void ApplyGameBehind(TeamRankInfo topRankTeam)
		{
			// (상위팀 승 - 이팀 승) + (이팀 패 - 상위팀 패) / 2
			gameBehind	= ((topRankTeam.winCount - winCount) + (loseCount - topRankTeam.loseCount)) / 2.0f;
		}
		///////////////////////////////////////////////////////////////////////
		// 비교 함수
		///////////////////////////////////////////////////////////////////////
		public static int CompareByGameRecords(TeamRankInfo left, TeamRankInfo right)
		{
			// 1. 승률이 높은 팀이 상위
			if (left.winRate < right.winRate) return 1;
			if (left.winRate > right.winRate) return -1;
			// 2. 승리를 많이 한 팀이 상위
			if (left.winCount < right.winCount) return 1;
			if (left.winCount > right.winCount) return -1;
			// 3. 패를 적게 한 팀이 상위
			if (left.loseCount > right.loseCount) return 1;
			if (left.loseCount < right.loseCount) return -1;
			// 4. ex
			return 0;
		}

		/// <summary>
		/// Both record comparers return a negative value when left ranks higher, so List.Sort with
		/// them puts the best team at index 0. Equal win rate, wins and losses make
		/// CompareByGameRecords return 0; this version then orders by lower sortID, giving tied
		/// teams a fixed order.
		/// </summary>
		public static int CompareByGameRecordsEx(TeamRankInfo left, TeamRankInfo right)
		{
			// 1. GameRecords
			int cmpValue = CompareByGameRecords(left, right);
			if (cmpValue != 0) return cmpValue;

			// 2. sortID가 낮은 팀이 상위
			if (left.sortID > right.sortID) return 1;
			if (left.sortID < right.sortID) return -1;
			return 0;
		}

		/// <summary>
		/// Sorts ascending by ranking, rank 1 first. Teams with equal ranking compare equal, and
		/// List.Sort does not keep their previous relative order.
		/// </summary>
		public static int CompareByTeamRanking(TeamRankInfo left, TeamRankInfo right)
		{
			// 1. 랭킹 순서
			if (left.ranking > right.ranking) return 1;
			if (left.ranking < right.ranking) return -1;
			return 0;
		}

		/// <summary>
		/// Sorts ascending by prevRanking, so teams still at 0 come ahead of rank 1.
		/// </summary>
		public static int CompareByPrevRanking(TeamRankInfo left, TeamRankInfo right)
		{
			// 1. 이전 랭킹 순서
			if (left.prevRanking > right.prevRanking) return 1;
			if (left.prevRanking < right.prevRanking) return -1;
			return 0;
		}
	}

	/// <summary>
	/// Owns the list for one ranking table. Every pass re-sorts teamRanks in place, so the index
	/// order after a call reflects that pass's sort.
	/// </summary>
	public class TeamRanking
	{
		///////////////////////////////////////////////////////////////////////
		// 속성
		///////////////////////////////////////////////////////////////////////
		public List<TeamRankInfo> teamRanks { get; private set; }
		public int teamCount { get { return teamRanks.Count; } }
		///////////////////////////////////////////////////////////////////////
		// 인스턴스
		///////////////////////////////////////////////////////////////////////
		public TeamRanking(int capacity = 0)
		{
			// The initial capacity is at least 5; the list still grows past it.
			teamRanks	= new List<TeamRankInfo>(Mathf.Max(5, capacity));
		}
		///////////////////////////////////////////////////////////////////////
		// 함수
		///////////////////////////////////////////////////////////////////////
		public void Clear()
		{
			teamRanks.Clear();
		}

		public void Add(TeamRankInfo team)
		{
			teamRanks.Add(team);
		}

		public void Remove(TeamRankInfo team)
		{
			teamRanks.Remove(team);
		}

		/// <summary>
		/// Linear search that returns the first team with the id, or null.
		/// </summary>
		public TeamRankInfo Find(int tID)
		{
			foreach (TeamRankInfo team in teamRanks)
			{
				if (team.teamID != tID)
					continue;
				return team;
			}
			return null;
		}
		///////////////////////////////////////////////////////////////////////
		// 랭킹 함수
		///////////////////////////////////////////////////////////////////////
		public bool ApplyRanking()
		{
			// 정렬
			if (teamRanks.Count <= 0)
				return false;
			// Best record first, with ties ordered by sortID, so teamRanks[0] is the team every
			// games-behind value is measured against.
			teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

			// 동률 순위 계산
			int index = 0;
			int prevRank = 0;
			// -1 can never equal a real win rate, which lies between 0 and 1, so the first team
			// always opens a new tie run and gets rank 1.
			float prevWinRate = -1;
			int prevWinCount = 0;
			int prevLoseCount = 0;

			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				++index;
				// Teams share a rank only when win rate, wins and losses all match; the next
				// distinct team takes its position number. Example: records at .600, .600 and .500
				// give ranks 1, 1, 3.
				if (prevWinRate != team.winRate || prevWinCount != team.winCount || prevLoseCount != team.loseCount)
				{
					prevRank = index;
					prevWinRate = team.winRate;
					prevWinCount = team.winCount;
					prevLoseCount = team.loseCount;
				}
				// This call also moves the old ranking into prevRanking and recomputes games
				// behind.
				team.ApplyTeamRanking(topRankTeam, prevRank);
			}
			return true;
		}

		public bool ApplyUniqueRank()
		{
			// 정렬
			if (teamRanks.Count <= 0)
				return false;
			// Same sort as ApplyRanking, but ranks are assigned 1..n by position, so tied records
			// get different ranks decided by sortID.
			teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

			// 순위 계산
			int index = 0;

			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				team.ApplyTeamRanking(topRankTeam, ++index);
			}
			return true;
		}

		public bool ApplyGameBehind()
		{
			// 정렬
			if (teamRanks.Count <= 0)
				return false;
			// Sorts by the stored ranking rather than by record, so teamRanks[0] is whichever team
			// holds the lowest rank number. If no ranking pass has run, every team is at rank 1
			// and the chosen top team is arbitrary.
			teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

			// 경기차 계산
			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
				team.ApplyGameBehind(topRankTeam);
			return true;
		}

		/// <summary>
		/// Compacts prevRanking and ranking into competition-style ranks, so equal values share the
		/// position where they first appear. Every team of a tied run gets that same position.
		/// </summary>
		public bool Adjust()
		{
			// 정렬
			if (teamRanks.Count <= 0)
				return false;

			// 이전 등위 계산 처리
			teamRanks.Sort(TeamRankInfo.CompareByPrevRanking);

			// 동률 순위 계산
			int index = 0;
			int prevRank = 0;
			int curPrevRank = 0;

			foreach (TeamRankInfo team in teamRanks)
			{
				++index;
				// curPrevRank starts at 0, so teams whose prevRanking is still 0 sort first and
				// keep 0. Example: 0, 0, 2, 2, 5 become 0, 0, 3, 3, 5.
				if (curPrevRank != team.prevRanking)
				{
					prevRank = index;
					curPrevRank = team.prevRanking;
				}
				team.ApplyPrevRanking(prevRank);
			}

			// 등위 계산 처리
			teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

			// 동률 순위 계산
			index = 0;
			prevRank = 0;
			int curRank = 0;

			// Taken after the ranking sort, so games behind is measured from the team with the
			// lowest rank number.
			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				++index;
				// Example: rankings 1, 1, 4 become 1, 1, 3.
				if (curRank != team.ranking)
				{
					prevRank = index;
					curRank = team.ranking;
				}
				// Every team of a tied run gets the run's rank and games behind recomputed,
				// keeping the compacted prevRanking.
				team.ApplyTeamRanking(prevRank);
				team.ApplyGameBehind(topRankTeam);
			}
			return true;
		}
	}

	/// <summary>
	/// Splits teams into separate TeamRanking tables, one per league or per league and division,
	/// and forwards each pass to every table.
	/// </summary>
	public class TeamRankingEx
	{
		///////////////////////////////////////////////////////////////////////
		// 그룹 클래스
		///////////////////////////////////////////////////////////////////////
		public class RankGroup
		{
			public RankGroup(int league, int division, int capacity = 0)
			{
				this.league		= league;
				this.division	= division;

				teamRanking		= new TeamRanking(Mathf.Max(5, capacity));
			}

			public int league { get; private set; }
			public int division { get; private set; }

			public TeamRanking teamRanking { get; private set; }
		}
		///////////////////////////////////////////////////////////////////////
		// 속성 및 인스턴스
		///////////////////////////////////////////////////////////////////////
		public List<RankGroup> groupList { get; private set; }

		public TeamRankingEx(int capacity = 0)
		{
			groupList		= new List<RankGroup>(Mathf.Max(1, capacity));
		}

		public void Clear()
		{
			groupList.Clear();
		}

		public void Add(TeamRankInfo team, int capacity = 0, bool isDivisionRank = false)
		{
			// The lookup uses the team's real division, but a new group records division 0 unless
			// isDivisionRank is set. A division-0 group then matches every later team of that
			// league, so all of them share one table.
			RankGroup group = Find(team.league, team.division);
			if (group == null)
			{
				int league		= team.league;
				int division	= isDivisionRank ? team.division : 0;

				group = new RankGroup(league, division, capacity);
				groupList.Add(group);
			}
			if (group != null)
				group.teamRanking.Add(team);
		}

		public void Remove(TeamRankInfo team)
		{
			// Uses the same lookup as Add, so the team is removed from the group that lookup
			// finds.
			RankGroup group = Find(team.league, team.division);
			if (group != null)
				group.teamRanking.Remove(team);
		}

		public RankGroup Find(int league, int division = 0)
		{
			for (int i = 0; i < groupList.Count; ++i)
			{
				RankGroup cRankGroup = groupList[i];
				if (cRankGroup.league != league)
					continue;
				// A group stored with division 0 accepts any division, while a group with a set
				// division accepts only that one. The first match in list order wins, so a call
				// with no division finds only a league-wide group.
				if (0 != cRankGroup.division && cRankGroup.division != division)
					continue;
				return cRankGroup;
			}
			return null;
		}

		public TeamRanking GetRanking(int league, int division = 0)
		{
			RankGroup group = Find(league, division);
			// Returns null when no group matches.
			return (group != null) ? group.teamRanking : null;
		}
		///////////////////////////////////////////////////////////////////////
		// 랭킹 함수
		///////////////////////////////////////////////////////////////////////
		public void ApplyRanking()
		{
			for (int i = 0; i < groupList.Count; ++i)
			{
				// A false result from an empty group is ignored.
				groupList[i].teamRanking.ApplyRanking();
			}
		}

		public void ApplyUniqueRank()
		{
			for (int i = 0; i < groupList.Count; ++i)
			{
				groupList[i].teamRanking.ApplyUniqueRank();
			}
		}

		public void ApplyGameBehind()
		{
			for (int i = 0; i < groupList.Count; ++i)
			{
				groupList[i].teamRanking.ApplyGameBehind();
			}
		}
	}

	/// <summary>
	/// Plain win/loss/draw tally with no rate or streak. Result uses the same sign rule as
	/// TeamRankInfo.ApplyGameResult.
	/// </summary>
	public class OtherRecord
	{
		public OtherRecord()
		{ }

		public int winCount { get; set; }
		public int loseCount { get; set; }
		public int drawCount { get; set; }
		public int gameCount { get { return (winCount + loseCount + drawCount); } }
		public int rateCount { get { return (winCount + loseCount); } }

		public void Reset(int win, int lose, int draw)
		{
			winCount	= win;
			loseCount	= lose;
			drawCount	= draw;
		}

		public void Result(int deltaScore)
		{
			if (deltaScore > 0)
				winCount++;
			else if (deltaScore < 0)
				loseCount++;
			else
				drawCount++;
		}
	}

	/// <summary>
	/// Adds to TeamRecord a separate OtherRecord tally and an optional TeamTotalRecord that gathers
	/// batter and pitcher records.
	/// </summary>
	public class TeamRecordInfo : TeamRecord
	{
		/////////////////////////////////////////////
		// Instance
		/////////////////////////////////////////////
		public TeamRecordInfo(int tID, bool isUser, bool isBuildTotalRecord)
			: base(tID, tID, isUser)
		{
			otherRecord		= new OtherRecord();
			totalRecord		= null;
			// When isBuildTotalRecord is false, the total stays null until ApplyTeamRecord builds
			// it.
			if (isBuildTotalRecord)
				totalRecord		= new TeamTotalRecord(tID, tID);
		}
		/////////////////////////////////////////////
		// Property
		/////////////////////////////////////////////
		public OtherRecord otherRecord { get; private set; }
		public TeamTotalRecord totalRecord { get; private set; }
		/////////////////////////////////////////////
		// Function
		/////////////////////////////////////////////
		public void ApplyOtherRecord(int win, int lose, int draw)
		{
			otherRecord.Reset(win, lose, draw);
		}

		public void ApplyOtherResult(int userTeamScore, int aiTeamScore)
		{
			// The score difference is taken from the user side: 5-3 counts as a win, 3-5 as a
			// loss, and equal scores as a draw.
			otherRecord.Result(userTeamScore - aiTeamScore);
		}

		public void ApplyGameRecord(TeamRecord record)
		{
			// Each batter and pitcher record goes to this team's own records and, when present, to
			// totalRecord, so the total grows game by game.
			foreach (BatterRecord battRecord in record.batterRecords)
			{
				AddBatterRecord(battRecord);
				if (totalRecord != null)
					totalRecord.Add(battRecord);
			}

			foreach (PitcherRecord pitchRecord in record.pitcherRecords)
			{
				AddPitcherRecord(pitchRecord);
				if (totalRecord != null)
					totalRecord.Add(pitchRecord);
			}

			// streakRecords may be null and is then skipped.
			if (record.streakRecords != null)
			{
				foreach (StreakRecord winberRecord in record.streakRecords)
				{
					CopyStreakRecord(winberRecord, true);
				}
			}
		}

		public void ApplyTeamRecord()
		{
			// Builds the total only when none exists, from the records already held. Once built,
			// later calls add nothing, and new records reach it only through ApplyGameRecord.
			if (totalRecord == null)
			{
				totalRecord = new TeamTotalRecord(teamID, teamID);
				foreach (BatterRecord battRecord in batterRecords)
					totalRecord.Add(battRecord);

				foreach (PitcherRecord pitchRecord in pitcherRecords)
					totalRecord.Add(pitchRecord);
			}
		}
	}
}

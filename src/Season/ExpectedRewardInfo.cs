/*
 * Collects the user team's expected season rewards: one team-ranking entry, one golden-glove entry
 * and three ranked entries each for batters and pitchers. RefreshRewardInfo pulls data from a
 * SeasonManager into every entry, and each Apply first moves the current value and point into the
 * previous slots. GetTotalPoint sums either current or previous points across all eight entries,
 * while Clear zeroes everything.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Season {
	public class ExpectedRewardInfo {

		/// <summary>
		/// Both award arrays are sized by rankingCount, so index i stands for ranking i + 1 in the
		/// Apply methods below.
		/// </summary>
		public ExpectedRewardInfo() {
			teamRanking = new BaseInfo();
			goldenGlove = new AwardInfo();
			awardBatters = new AwardInfo[rankingCount];
			for ( int i = 0; i < awardBatters.Length; i++ ) {
				awardBatters[i] = new AwardInfo();
			}
			awardPitchers = new AwardInfo[rankingCount];
			for ( int i = 0; i < awardPitchers.Length; i++ ) {
				awardPitchers[i] = new AwardInfo();
			}
		}

		public  BaseInfo teamRanking { get; private set; }

		public AwardInfo goldenGlove { get; private set; }

		public AwardInfo[] awardBatters  { get; private set; }

		public AwardInfo[] awardPitchers { get; private set; }

		public int rankingCount { get { return 3; } }

		/// <summary>
		/// For example, previous points of 10 on teamRanking and 5 on awardBatters[0], with all
		/// others 0, give 15 when isPrevious is true.
		/// </summary>
		public int GetTotalPoint(bool isPrevious = false) {
			int ret = 0;

			if (isPrevious) {
				ret += teamRanking.prevPoint;
				ret += goldenGlove.prevPoint;
				for ( int i = 0; i < awardBatters.Length; i++ ) {
					ret += awardBatters[i].prevPoint;
				}
				for ( int i = 0; i < awardPitchers.Length; i++ ) {
					ret += awardPitchers[i].prevPoint;
				}
			}
			else {
				ret += teamRanking.currPoint;
				ret += goldenGlove.currPoint;
				for ( int i = 0; i < awardBatters.Length; i++ ) {
					ret += awardBatters[i].currPoint;
				}
				for ( int i = 0; i < awardPitchers.Length; i++ ) {
					ret += awardPitchers[i].currPoint;
				}
			}

			return ret;
		}

		public void Clear() {
			teamRanking.Reset();
			goldenGlove.Reset();
			for ( int i = 0; i < awardBatters.Length; i++ ) {
				awardBatters[i].Reset();
			}
			for ( int i = 0; i < awardPitchers.Length; i++ ) {
				awardPitchers[i].Reset();
			}
		}

		public void RefreshRewardInfo(SeasonManager sMgr) {
			ApplyTeamRanking(sMgr.teamMgr, sMgr.userTeam);
			ApplyGoldenGlove(sMgr.playerAwardMgr, sMgr.userTeamID);
			ApplyAwardBatters(sMgr.playerAwardMgr, sMgr.userTeamID);
			ApplyAwardPitchers(sMgr.playerAwardMgr, sMgr.userTeamID);
		}

		void ApplyTeamRanking(TeamManager teamMgr, Team userTeam) {
			int prev = 0;
			int point = 0;

			// When either argument is null, the entry still shifts and stores value 0 and point 0.
			if (teamMgr != null && userTeam != null) {
				prev = userTeam.ranking;
				point = Utility.GetTeamRankRewardPoint(prev);
			}

			teamRanking.Apply(prev, point);
		}

		void ApplyGoldenGlove(PlayerAwardManager aMgr, int teamID) {
			List< PlayerAwardInfo > list = null;
			aMgr.GatherGoldenGloveOfTeam(teamID, out list);
			// The golden glove is scored as ranking 1.
			goldenGlove.Apply(list, 1);
		}

		void ApplyAwardBatters(PlayerAwardManager aMgr, int teamID) {
			for ( int i = 0; i < awardBatters.Length; i++ ) {
				List< PlayerAwardInfo > list = null;
				aMgr.GatherAwardBattersOfTeam(teamID, out list, i + 1);
				awardBatters[i].Apply(list, i + 1);
			}
		}

		void ApplyAwardPitchers(PlayerAwardManager aMgr, int teamID) {
			for ( int i = 0; i < awardPitchers.Length; i++ ) {
				List< PlayerAwardInfo > list = null;
				aMgr.GatherAwardPitchersOfTeam(teamID, out list, i + 1);
				awardPitchers[i].Apply(list, i + 1);
			}
		}

		public class BaseInfo {

			public BaseInfo() {
				currValue = 0;
				prevValue = 0;
				currPoint = 0;
				prevPoint = 0;
			}

			public int prevValue { get; private set; }

			public int prevPoint { get; private set; }

			public int currValue { get; private set; }

			public int currPoint { get; private set; }

			public void Reset() {
				int zero = 0;
				currValue = zero;
				prevValue = zero;

				zero = 0;
				currPoint = zero;
				prevPoint = zero;
			}

			/// <summary>
			/// The current state moves into the previous slots before it is overwritten, so one
			/// step of history is kept.
			/// </summary>
			public void Apply(int value, int point) {
				prevValue = currValue;
				prevPoint = currPoint;

				currValue = value;
				currPoint = point;
			}
		}

		public class AwardInfo : BaseInfo {

			public AwardInfo() {
			}

			public List< PlayerAwardInfo > players { get; private set; }

			/// <summary>
			/// This is declared with new rather than override, so players is dropped only when
			/// Reset is called through an AwardInfo reference, as Clear does.
			/// </summary>
			public new void Reset() {
				base.Reset();
				players = null;
			}

			public void Apply(List< PlayerAwardInfo > list, int ranking) {
				int count = 0;
				int point = 0;

				// A null list gives count 0 and point 0 and leaves players null; otherwise the
				// point is the sum of each player's reward at this ranking.
				if (list != null) {
					count = list.Count;
					for ( int i = 0; i < list.Count; i++ ) {
						point += Utility.GetPlayerRewardPoint(list[i].type, ranking);
					}
				}

				base.Apply(count, point);
				// This keeps the list reference passed in by the manager.
				players = list;
			}
		}
	}
}

/*
 * Drives a season home-run derby through a Match.HRDerby object, whose info, rounds and players it
 * exposes directly. The caller fills in status, the tournament rounds and the ranked players.
 * OnHRDerbyStart then sets up the match for the round the user plays. GetSimulResult works out
 * derby results for rounds the user does not play.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Season {
	public class HRDerbyManager {

		public Match.HRDerby hrDerby { get; private set; }

		public Match.HRDerbyInfo info { get { return hrDerby.info; } }
		public Match.HRDerbyRounds rounds { get { return hrDerby.rounds; } }
		public Match.HRDerbyPlayers players { get { return hrDerby.players; } }
		public bool isRoundEnd { get { return hrDerby.isRoundEnd; } }

		public HRDerbyManager() {
			hrDerby = new Match.HRDerby(3);
		}
		

		// 홈런 더비 정보 획득
		public void ApplyInfo(int status, int round, int isDraw, int hrCount) {
			// Converts raw integer values: any isDraw above zero counts as a draw.
			info.Reset((Match.HRDerbyStatus)status, round, (0 < isDraw) ? true : false, hrCount);
		}
		public void ApplyStatus(Match.HRDerbyStatus status) {
			info.Reset(status);
		}

		/// <summary>
		/// Adds one round entry per row of the tournament list. Returns false if the list is
		/// missing or empty.
		/// </summary>
		public bool ApplyRounds() {
			var list = Utility.GetHomerunTournamentList();
			if (null == list || 0 == list.Count) { return false; }
			foreach (var item in list) {
				rounds.AddRound(item.round, item.index, item.player01, item.player02);
			}
			return true;
		}
		/// <summary>
		/// Registers the player and then puts it into its round. Returns false if either step
		/// fails.
		/// </summary>
		public bool ApplyRanker(PlayerBase player, int idx, int tID, bool userCtrl) {
			var rnd = players.AddPlayer(new Match.HRDerbyPlayer(player, idx, tID, userCtrl));
			if (null == rnd) { return false; }
			return rounds.SetPlayer(rnd);
		}

		/// <summary>
		/// Gives rankers sequential indexes starting at 1. A user-team ranker uses a clone of the
		/// user's own card when one is found; every other ranker, or a user ranker with no card,
		/// gets a new card built from playerUID and enchant. Always returns true, whatever
		/// ApplyRanker returns.
		/// </summary>
		public bool ApplyRankers(HomerunRankers rankers, int userTeamID) {
			int index = 1;
			foreach (var rec in rankers.rankers) {
				PlayerBase player = null;
				if (rec.teamID == userTeamID) {
					var card = Manage.Utility.FindPlayerCard(rec.uniqueID);
					if (null != card) { player = card.Clone(); }
				}
				if (null == player) {
					player = PlayerFactory.BuildNewCard(rec.playerUID, (int)rec.enchant, 0);
				}
				ApplyRanker(player, index++, rec.teamID, (rec.teamID == userTeamID));
			}
			return true;
		}

		public bool ApplyRoundFinish() {
			return rounds.RoundFinish(hrDerby.roundNumber);
		}

		public Match.HRDerbyRound GetUserPlayRound() {
			return hrDerby.GetPlayerRound();
		}
		public List<Match.HRDerbyRound> GetPlayRounds(bool isSkipUserCtrl) {
			return rounds.GetRounds(hrDerby.roundNumber, isSkipUserCtrl);
		}

		/// <summary>
		/// The user's batter is always set as the away side and the opponent as the home side,
		/// whichever way the round lists them. Both face the same pitcher from the table. If no
		/// round has a user-controlled player, no teams are built here.
		/// </summary>
		public void OnHRDerbyStart(Match.DataManager matchMgr, SeasonInfo sInfo) {
			var round = this.GetUserPlayRound();
			if (null != round) {
				var pitcherUID = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PitcherUID);
				if (round.awayPlayer.isUserCtrl) {
					TeamFactory.BuildSeasonHRDerbyEx(matchMgr, FieldType.Away, round.awayPlayer, pitcherUID, 0);
					TeamFactory.BuildSeasonHRDerbyEx(matchMgr, FieldType.Home, round.homePlayer, pitcherUID, 0);
				} else if (round.homePlayer.isUserCtrl) {
					TeamFactory.BuildSeasonHRDerbyEx(matchMgr, FieldType.Away, round.homePlayer, pitcherUID, 0);
					TeamFactory.BuildSeasonHRDerbyEx(matchMgr, FieldType.Home, round.awayPlayer, pitcherUID, 0);
				}
			}
			var info = SeasonModeInfo.MakeHRDerbyInfo(sInfo);
			matchMgr.ApplyGameModeInfo(info);
			matchMgr.setInfo.stadiumID = Utility.GetSeasonHomerunStadiumID(sInfo.seasonLevel);
			matchMgr.setInfo.gameLevel = Utility.GetSeasonDifficultAISensitive(sInfo.seasonLevel);
		}

		// 시뮬
		public static bool GetSimulResult(int difficult, Match.HRDerbyPlayer player,
			out int count, out float distance, bool rematch) {
			count = 0;
			distance = UnityEngine.Random.Range(120.0f, 150.0f);
			int rContact = player.player.GetStat(PlayerAddStat.B_RContact);
			int power = player.player.GetStat(PlayerAddStat.B_Power);
			float value = (float)((rContact * 0.4f) + (power * 0.6f));
			int chance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.AI_HitChance);
			if (rematch) { chance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.AI_HitChance_Rematch); }
			var data = SeasonHomerunAITBL.GetData(difficult);
			if (null != data) {
				for (int i = 0; i < data.randoms.Count; i++) {
					if (data.randoms[i].min <= value && value <= data.randoms[i].max) {
						for (int ii = 0; ii < chance; ii++) {
							if (Match.Utility.CheckRandomPer100(data.randoms[i].value)) { count++; }
						}
						break;
					}
				}
			}
			return true;
		}
	}
}

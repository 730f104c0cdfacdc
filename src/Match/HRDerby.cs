/*
 * HRDerby bundles a derby's progress state, its round list, its roster and an HRModeInfo, all
 * built from the round count. Lookups scan the round list for the user's matchup or for the
 * current round's other matchups. GetRoundNumber reports which round to show, and AdjustAIPlayer
 * copies the user's AI opponent into a GameManager's home lineup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Match
{
	public class HRDerby {		
		public HRDerbyInfo info { get; private set; }
		public HRDerbyRounds rounds { get; private set; }	
		public HRDerbyPlayers players { get; private set; }
		public HRModeInfo hrInfo { get; private set; }		

		public int noMaxRound { get { return info.noMaxRound; } }
		public int roundNumber { get { return info.roundNumber; } }
		public int roundIndex { get { return info.roundIndex; } }
		public bool isRoundEnd { get {
				return rounds.IsRoundEnd(roundNumber);
			}
		}

		public HRDerby(int noMaxRound) {
			info = new HRDerbyInfo(noMaxRound);
			rounds = new HRDerbyRounds(noMaxRound);
			// Capacity is 2^noMaxRound; e.g. 3 rounds presizes room for 8 entrants. It doesn't cap
			// later adds.
			players = new HRDerbyPlayers((int)Math.Pow(2, noMaxRound));
			hrInfo = new HRModeInfo();
		}

		public HRDerbyRound GetPlayerRound() {
			return GetPlayerRound(roundNumber);
		}

		public HRDerbyRound GetPlayerRound(int noRound) {
			foreach (var iter in rounds.rounds) {
				if (iter.isUserCtrl) {
					if (iter.noRound == noRound) {
						return iter;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null, not an empty list, when the current round has no matchup without the user.
		/// </summary>
		public List<HRDerbyRound> GetOhterRounds() {
			var rounds = new List<HRDerbyRound>();
			foreach (var iter in this.rounds.rounds) {
				if (iter.isUserCtrl == false) {
					if (iter.noRound == info.roundNumber) {
						rounds.Add(iter);
					}
				}
			}			
			return (rounds.Count > 0) ? rounds : null;
		}

		/// <summary>
		/// Clamps to the last round once past it. Otherwise it returns the current round only while
		/// ending or in a draw round, else the previous one. With 3 rounds: playing round 2 gives
		/// 1, ending at 2 gives 2, and round 4 gives 3.
		/// </summary>
		public int GetRoundNumber() {
			if (info.noMaxRound < info.roundNumber) return info.noMaxRound;
			return (info.isEnding|| info.isDrawRound) ? roundNumber : roundNumber - 1;
		}

		/// <summary>
		/// Replaces a home batter with a new Player built from the AI opponent. It prefers the slot
		/// whose playerID matches, else the slot with batterIdx 0. The slot keeps its batterIdx,
		/// takes the opponent's main position, and is put in defender under the old batter's
		/// position. Returns true once an opponent exists, even if no slot matched.
		/// </summary>
		public bool AdjustAIPlayer(GameManager gameMgr, int roundNumber) {
			if(gameMgr == null || gameMgr.homeTeam == null) {
				return false;
			}			
			
			var round = GetPlayerRound(roundNumber);
			if(round == null) {
				return false;
			}

			var aiPlayer = round.GetAIPlayer();
			if(aiPlayer == null) {
				return false;
			}
			bool existBatter = false;
			PlayerPosition home = PlayerPosition.None;

			for (int i = 0; i < gameMgr.homeTeam.batters.Length; i++)
			{
                if (gameMgr.homeTeam.batters[i] != null && gameMgr.homeTeam.batters[i].playerID == aiPlayer.player.playerID)
                {
                    home = gameMgr.homeTeam.batters[i].batterPos;
                    int batIdx = gameMgr.homeTeam.batters[i].batterIdx;
                    gameMgr.homeTeam.batters[i] = new Player(aiPlayer.player.player, false);
                    gameMgr.homeTeam.batters[i].batterIdx = batIdx;
                    gameMgr.homeTeam.batters[i].batterPos = aiPlayer.player.player.mainPosition;
                    gameMgr.homeTeam.defender[home] = gameMgr.homeTeam.batters[i];
                    existBatter = true;
                    break;
                }
            }

            if (!existBatter)
            {
                for (int i = 0; i < gameMgr.homeTeam.batters.Length; i++)
                {
                    if (gameMgr.homeTeam.batters[i] != null && gameMgr.homeTeam.batters[i].batterIdx == 0)
                    {
                        home = gameMgr.homeTeam.batters[i].batterPos;
                        gameMgr.homeTeam.batters[i] = new Player(aiPlayer.player.player, false);
                        gameMgr.homeTeam.batters[i].batterIdx = 0;
                        gameMgr.homeTeam.batters[i].batterPos = aiPlayer.player.player.mainPosition;
                        gameMgr.homeTeam.defender[home] = gameMgr.homeTeam.batters[i];
                        break;
                    }
                }

            }
            return true;
		}
	}
}

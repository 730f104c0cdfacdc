/*
 * Holds per-user ranking data and a team's match setup: identity, field side, uniforms, deck and
 * synergy IDs, and its player array. Lineup lookups map players into batting and pitching slots by
 * batterIndex and pitcherIndex, skipping null entries. The overall helpers average the players
 * found in those slots. Every lookup walks players, so the array must be set first.
 */
using UnityEngine;

namespace Match
{
    public class UserInfo {
        public MatchPlayerStatus userStatus { get; set; }

        public int nowRanking { get; set; }
        public int nowRankingPoint { get; set; }
        public int nowSuccessive { get; set; }

        public int prevRanking { get; set; }

        public UserInfo() { }
    }

    public class TeamInfo {
        public bool bPlay { get; set; }

        public int userCode { get; set; }
        public UserInfo userInfo { get; set; }

        public FieldType fieldType { get; set; }
        public string teamName { get; set; }

        public int teamID { get; set; }
        public int teamNo { get; set; }

        public PlayerBase[] players { get; set; }
        /// <summary>
        /// Fixed slot counts; players whose indexes fall outside 0..14 for batters or 0..10 for
        /// pitchers are left out of the lineup arrays.
        /// </summary>
        public int batterCount { get { return 15; } }
        public int pitcherCount { get { return 11; } }

        public int starter { get; set; }

        public int teamUniformID { get; set; }

        public int awayUniformID { get; set; }
        public int homeUniformID { get; set; }
        /// <summary>
        /// Picks the away or home uniform according to the side this team plays on.
        /// </summary>
        public int uniformID { get { return (fieldType == FieldType.Away) ? awayUniformID : homeUniformID; } }

        public int countryCode { get; set; }

        public TeamDeck.IDs teamDeckIDs;
        public Synergy.IDs synergyIDs;

        /// <summary>
        /// The player whose pitcherIndex equals starter, or null; startPitcherID reports 0 in that
        /// case.
        /// </summary>
        public PlayerBase startPitcher { get { return GetLineupPitcher(starter); } }
        public int startPitcherID { get { return startPitcher != null ? startPitcher.uniqueID : 0; } }
        public bool isUserTeam { get { return bPlay; } }

        public TeamInfo() { }

        public PlayerBase GetLineupPitcher(int index) {
            for(int i = 0; i < players.Length; i++) {
                if(players[i] != null && players[i].pitcherIndex == index) {
                    return players[i];
                }
            }
            return null;
        }

        public PlayerBase GetLineupBatter(int index) {
            for(int i = 0; i < players.Length; i++) {
                if(players[i] != null && players[i].batterIndex == index) {
                    return players[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Result slots follow pitcherIndex and stay null when empty. If two players share an
        /// index, the later one in players wins.
        /// </summary>
        public PlayerBase[] GetLineupPitchers() {
            PlayerBase[] result = new PlayerBase[pitcherCount];
            foreach(PlayerBase player in players) {
                if(player == null)
                    continue;
                if(0 <= player.pitcherIndex && player.pitcherIndex < pitcherCount) {
                    result[player.pitcherIndex] = player;
                }
            }
            return result;
        }

        public PlayerBase[] GetLineupBatters() {
            PlayerBase[] result = new PlayerBase[batterCount];
            foreach(PlayerBase player in players) {
                if(player == null)
                    continue;
                if(0 <= player.batterIndex && player.batterIndex < batterCount) {
                    result[player.batterIndex] = player;
                }
            }
            return result;
        }

        /// <summary>
        /// Like the lineup lookups, this skips null entries.
        /// </summary>
        public PlayerBase FindPlayer(int playerID) {
            for(int i = 0; i < players.Length; i++) {
                if(players[i] != null && players[i].playerID == playerID)
                    return players[i];
            }
            return null;
        }

        /// <summary>
        /// Floored mean of the filled slots. Example: overalls 80, 81 and 83 give 244 / 3 = 81.33,
        /// which becomes 81. The result is 0 when no slot is filled.
        /// </summary>
        public int GetLineupTotalOverall(bool bPitcher) {
            PlayerBase[] list = bPitcher ? GetLineupPitchers() : GetLineupBatters();
            if(0 < list.Length) {
                int cnt = 0, total = 0;
                foreach(PlayerBase p in list) {
                    if(p == null) continue;
                    total += p.overall;
                    ++cnt;
                }
                return 0 < cnt ? Mathf.FloorToInt((float)total / cnt) : 0;
            }

            return 0;
        }

        /// <summary>
        /// Integer mean of the two averages, so 81 and 76 give 78.
        /// </summary>
        public int GetLineupTotalOverall() {
            int pitcherOverall = GetLineupTotalOverall(true);
            int batterOverall = GetLineupTotalOverall(false);

            return (pitcherOverall + batterOverall) / 2;
        }
    }
}

/*
 * Chooses the batters for the home-run derby from the season's home-run rankings, taking an equal
 * share from each league. In the user's league, one place is kept for the user team's top batter.
 * The combined list is sorted by home runs, and lookups return a ranker by index or by team.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season {
    public class HomerunRankers {
        public List<BatterRecord> rankers { get; private set; }
        public int maxCount { get; private set; }
        public bool isValid { get { return (maxCount == rankers.Count) ? true : false; } }

        public HomerunRankers(int maxCount = 8) {
            this.maxCount = maxCount;
            this.rankers = new List<BatterRecord>(maxCount);
        }

        public bool Apply(PlayerRecRankingEx rankingEx, int userTeamID, int userTeamLeague) {
            bool userPlayer = false;
            // Splits the places evenly across leagues using integer division. For example, 8
            // places over 2 leagues gives 4 per league.
            int pickCount = (1 < rankingEx.leagueCount) ? this.maxCount / rankingEx.leagueCount : this.maxCount;
            rankers.Clear();
            for (int i = 0; i < rankingEx.leagueCount; i++) {
                var ranking = rankingEx[i];
                if (null != ranking) {
                    if (ranking.league == userTeamLeague) {
                        OnPickRanker(ranking, pickCount, userTeamID, ref userPlayer);
                    } else {
                        OnPickRanker(ranking, pickCount, userTeamID);
                    }
                }
            }
            if (1 < rankers.Count) { rankers.Sort(BatterRecord.CompareByHomerun); }
            // Returns true only when the list has reached maxCount and a user-team batter was
            // included.
            return (this.maxCount <= rankers.Count) ? userPlayer : false;
        }
        /// <summary>
        /// Used for leagues other than the user's: skips user-team batters and adds new ones in
        /// home-run order until the decremented count reaches zero or below.
        /// </summary>
        private void OnPickRanker(PlayerRecRanking ranking, int pickCount, int userTeamID) {
            ranking.RefreshPlayerRecRanking(userTeamID, false);
            var list = ranking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_Homerun, false, true);
            foreach (var item in list) {
                if (item.teamID == userTeamID) { continue; }
                if (AddRanker(item)) {
                    if (0 >= --pickCount) { break; }
                }
            }
        }
        /// <summary>
        /// First adds the user team's highest-ranked batter and sets the flag. It then fills from
        /// non-user batters, stopping when the decremented count reaches zero or below.
        /// </summary>
        private void OnPickRanker(PlayerRecRanking ranking, int pickCount, int userTeamID, ref bool isMyRanker) {
            ranking.RefreshPlayerRecRanking(userTeamID, false);
            var list = ranking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_Homerun, false, true);
            foreach (var item in list) {
                if (item.teamID != userTeamID) { continue; }
                if (AddRanker(item)) { isMyRanker = true; --pickCount; break; }
            }
            foreach (var item in list) {
                if (item.teamID == userTeamID) { continue; }
                if (AddRanker(item)) {
                    if (0 >= --pickCount) { break; }
                }
            }
        }

        public bool GetAIRanker(int index, ref BatterRecord record) {
            if (0 <= index && index < rankers.Count) {
                record = rankers[index];
                return true;
            }
            record = null;
            return false;
        }
        /// <summary>
        /// Returns the first ranker from the given team, or index -1 and null when there is none.
        /// </summary>
        public bool GetMyRanker(int teamID, ref int index, ref BatterRecord record) {
            for (int i = 0; i < rankers.Count; i++) {
                if (teamID == rankers[i].teamID) {
                    index = i;
                    record = rankers[i];
                    return true;
                }
            }
            index = -1;
            record = null;
            return false;
        }

        private bool AddRanker(BatterRecord rec) {
            if (IsExistsPlayer(rec)) { return false; }
            this.rankers.Add(rec);
            return true;
        }
        /// <summary>
        /// A ranker counts as a duplicate only if teamID, uniqueID and playerUID all match.
        /// </summary>
        private bool IsExistsPlayer(BatterRecord rec) {
            for (int i = 0; i < rankers.Count; i++) {
                if (rankers[i].teamID == rec.teamID && rankers[i].uniqueID == rec.uniqueID && rankers[i].playerUID == rec.playerUID) { return true; }
            }
            return false;
        }
    }
}

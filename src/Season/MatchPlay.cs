/*
 * Holds one scheduled season game (MatchInfo) together with its result, reward and, for the user's
 * own games, both team lineups. The result is copied into a GameResult owned by this object, and
 * ApplyResult writes the scores and pitchers back into MatchInfo only when that result is valid.
 */
using Match;

namespace Season {
    public class MatchPlay {
        #region [PROPERTY]
        public bool isAllStar { get; private set; }
        public MatchInfo matchInfo { get; private set; }
        public GameResult matchResult { get; private set; }
        public GameReward matchReward { get; private set; }
        public TeamInfo awayTeam { get; private set; }
        public TeamInfo homeTeam { get; private set; }
        #endregion

        #region [INFO]
        public int gameNo { get { return matchInfo.gameNo; } }
        public int awayTeamID { get { return matchInfo.awayTeamID; } }
        public int homeTeamID { get { return matchInfo.homeTeamID; } }
        public int stadiumID { get { return matchInfo.stadiumID; } }
        public int hrDerbyIndex { get { return matchInfo.hrDerbyIndex; } }
        public int allStarIndex { get { return matchInfo.allStarIndex; } }
        public int userMatchNo { get { return matchInfo.userMatchNo; } }
        public bool isUserMatch { get { return matchInfo.isUserMatch; } }
        #endregion


        public MatchPlay(MatchInfo info, bool allstar = false) {
            this.isAllStar = allstar;
            this.matchInfo = info;
            this.matchResult = new GameResult();
            this.awayTeam = null;
            this.homeTeam = null;
        }

        #region [PUBLIC METHOD]
        /// <summary>
        /// Team info is kept only for the user's matches; for other matches both teams stay null.
        /// </summary>
        public void OnTeamInfo(TeamInfo awayTeam, TeamInfo homeTeam) {
            if (!isUserMatch) { return; }
            this.awayTeam = awayTeam;
            this.homeTeam = homeTeam;
        }
        public void OnMatchResult(GameResult result) {
            // Copies the result into this object's own GameResult, which was created in the
            // constructor.
            result.CopyTo(matchResult);
        }
        public bool IsExitsResult() {
            if (null != matchResult && matchResult.isValid) { return true; }
            return false;
        }
        public bool ApplyResult() {
            if (!IsExitsResult()) { return false; }
            matchInfo.Result(matchResult.awayScore, matchResult.homeScore);
            matchInfo.ResultEx(matchResult.awayPitcherUID, matchResult.homePitcherUID);
            return true;
        }

        public void OnMatchReward(GameReward reward) {
            this.matchReward = reward;
        }
        /// <summary>
        /// matchReward is null until OnMatchReward runs, so this reports whether a reward has been
        /// delivered.
        /// </summary>
        public bool IsExitsReward() {
            return (null != this.matchReward) ? true : false;
        }

        // 사용자가 승리했으면 true
        public bool IsUserWinGame(int userTeamID) {
            if (!IsExitsResult()) { return false; }
            if (homeTeamID == userTeamID) {
                return (0 < matchResult.homeDeltaScore) ? true : false;
            } else if (awayTeamID == userTeamID) {
                return (0 < matchResult.awayDeltaScore) ? true : false;
            }
            return false;
        }
        #endregion
    }
}

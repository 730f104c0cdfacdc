/*
 * Holds a finished or restored match outcome: scoreboard, situation log, both team records and the
 * decision pitcher UIDs. It is filled either by GatherBy from a live GameManager or by GameLoader
 * from saved data. Its derived properties read gameScore, so they are usable only when isValid is
 * true.
 */
using UnityEngine;

namespace Match {
    public class GameResult {
        #region 속성
        public GameScore gameScore { get; set; }
        public GameSituation gameSituation { get; set; }

        public TeamRecord awayTeamRecord { get; set; }
        public TeamRecord homeTeamRecord { get; set; }

        public int winPitcherUID { get; set; }
        public int losePitcherUID { get; set; }
        public int savePitcherUID { get; set; }

        public bool isValid { get { return gameScore != null ? true : false; } }
        public int awayScore { get { return gameScore.awayScore; } }
        public int awayDeltaScore { get { return gameScore.awayScore - gameScore.homeScore; } }
        /// <summary>
        /// Example: away 5, home 3 gives a delta of 2 and returns winPitcherUID. A tie gives 0 and
        /// returns losePitcherUID for both teams.
        /// </summary>
        public int awayPitcherUID { get { return 0 < awayDeltaScore ? winPitcherUID : losePitcherUID; } }
        public int homeScore { get { return gameScore.homeScore; } }
        public int homeDeltaScore { get { return gameScore.homeScore - gameScore.awayScore; } }
        public int homePitcherUID { get { return 0 < homeDeltaScore ? winPitcherUID : losePitcherUID; } }
        #endregion 속성

        public GameResult() { }

        public void Clear() {
            gameScore = null;
            gameSituation = null;
            awayTeamRecord = null;
            homeTeamRecord = null;
            winPitcherUID = 0;
            losePitcherUID = 0;
            savePitcherUID = 0;
        }

        /// <summary>
        /// Clones the score and situation log from the live game so later play does not change this
        /// result; the team records come from each recorder's GetTeamRecord.
        /// </summary>
        public void GatherBy(GameManager gameMgr)
        {
            gameScore = gameMgr.gameInfo.gameScore.Clone();

            gameSituation = gameMgr.gameSituation.Clone();

            awayTeamRecord = gameMgr.gameRecorder.awayTeam.GetTeamRecord();
            homeTeamRecord = gameMgr.gameRecorder.homeTeam.GetTeamRecord();

            winPitcherUID = gameMgr.gameRecorder.winPitcherUID;
            losePitcherUID = gameMgr.gameRecorder.losePitcherUID;
            savePitcherUID = gameMgr.gameRecorder.savePitcherUID;
        }

        /// <summary>
        /// Assigns the same score, log and record references to gRst without cloning them.
        /// </summary>
        public void CopyTo(GameResult gRst)
        {
            gRst.gameScore = gameScore;
            gRst.gameSituation = gameSituation;

			gRst.awayTeamRecord = awayTeamRecord;
            gRst.homeTeamRecord = homeTeamRecord;

            gRst.winPitcherUID = winPitcherUID;
            gRst.losePitcherUID = losePitcherUID;
            gRst.savePitcherUID = savePitcherUID;
        }
    }
}

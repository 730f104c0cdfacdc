/*
 * Restores a saved match into a live GameManager, and separately turns the same saved data into a
 * GameResult. Callers fill the public fields first: per-team load info, the three base runners,
 * inning and count, decision pitcher IDs and the situation log. ApplyMatchGame always applies
 * players and season records. Only outside network mode does it also replay inning scores,
 * records, runners and situations, and then pick the next game state. ApplyMatchResult builds
 * score, team records, pitcher decisions and situations into DataManager.gameResult without a
 * GameManager. SetPlayerOrder and the GetBatter/GetPitcher lookups turn the flat player and
 * substitution lists into lineup chains for those records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class GameLoader
    {
        /// <summary>
        /// Per-team snapshot read by every Apply step: players, substitutions, pitch count, batter
        /// index, per-inning scores, totals, hold condition and the batter, pitcher, streak and
        /// season record lists.
        /// </summary>
        public xTeamLoadInfo awayTeamInfo = new xTeamLoadInfo();
        public xTeamLoadInfo homeTeamInfo = new xTeamLoadInfo();
        /// <summary>
        /// Occupants of first, second and third base. ApplyGameRunner treats a playerID of zero or
        /// less as an empty base.
        /// </summary>
        public xRunnerData runner_01base    = new xRunnerData(0,0);
        public xRunnerData runner_02base    = new xRunnerData(0,0);
        public xRunnerData runner_03base    = new xRunnerData(0,0);

        /// <summary>
        /// When true, ApplyMatchGame applies only players and season records. Inning, team records,
        /// runners, situations and game state are left untouched.
        /// </summary>
        public bool isNetMode = false;
        /// <summary>
        /// Makes ApplyGameState choose OutAnimation instead of NormalGame or Tutorial, but only
        /// when the game has not ended and the half-inning still has fewer than three outs.
        /// </summary>
        public bool isContinue = false;
        public bool playQuick = false;
        public PlayType playType = PlayType.None;
        /// <summary>
        /// Current inning and half. ApplyGameInning and ApplyGameScore move the GameScore cursor
        /// back to these after replaying past innings, and IsGameEnd reads them directly.
        /// </summary>
        public int playInning = 0;
        public InningType playInningType = InningType.Top;
        public int outCount = 0;
        public int ballCount = 0;
        public int strikeCount = 0;
        /// <summary>
        /// Decision pitcher IDs. They go to the game recorder on a live restore and are copied as
        /// UIDs into the GameResult.
        /// </summary>
        public int winPitcherID = 0;
        public int losePitcherID = 0;
        public int savePitcherID = 0;
        /// <summary>
        /// Saved situation log. Null makes both ApplyGameSituation overloads return false.
        /// </summary>
        public GameSituation gameSituation = null;

        /// <summary>
        /// Order matters here. Substitutions are applied before records are attached, and runners
        /// are created only after ApplyGameInning, which clears runners in a non-simulated restore.
        /// The game state is chosen last, after the counts are restored. Returns true on every
        /// path, since the helpers' results are not checked.
        /// </summary>
        public bool ApplyMatchGame(GameManager gameMgr, bool isSimul = false)
        {
            GameRecorder.OnGameStart();

            ApplyTeamPlayer(gameMgr.awayTeam, awayTeamInfo);
            ApplyTeamPlayer(gameMgr.homeTeam, homeTeamInfo);

            ApplySeasonRecord(gameMgr.awayTeam, awayTeamInfo);
            ApplySeasonRecord(gameMgr.homeTeam, homeTeamInfo);

            if(isNetMode == false) {
                ApplyTeamRecord(gameMgr.awayTeam, awayTeamInfo);
                ApplyTeamRecord(gameMgr.homeTeam, homeTeamInfo);

                ApplyGameInning(gameMgr, isSimul);

				// Runners are placed only now; if they were created before ApplyGameInning, its
				// ClearRunner call would remove them in a non-simulated restore.
				ApplyGameRunner(gameMgr, runner_01base, E_PLAYER_POSITION.ePP_RUNNER_1B );
				ApplyGameRunner(gameMgr, runner_02base, E_PLAYER_POSITION.ePP_RUNNER_2B );
				ApplyGameRunner(gameMgr, runner_03base, E_PLAYER_POSITION.ePP_RUNNER_3B );

                ApplyGameSituation(gameMgr);
                // Hold conditions are passed home first, then away, matching the homeHC, awayHC
                // parameter order of ApplyGameRecord.
                ApplyGameRecord(gameMgr, winPitcherID, losePitcherID, savePitcherID, homeTeamInfo.holdCondition, awayTeamInfo.holdCondition);

                // Must follow ApplyGameInning, because the state choice reads the restored
                // gameInfo.outCount and gameInfo.IsGameEnd.
                ApplyGameState(gameMgr);
            }

            Debug.Log("[LOADER] Match(...) game loading success!");
            return true;
        }

        /// <summary>
        /// Rebuilds the scoreboard and count, switches to the live half-inning, and, unless
        /// simulating, recreates the players on the field.
        /// </summary>
        private bool ApplyGameInning(GameManager gameMgr, bool isSimul)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;

            // Each nonzero inning score is replayed by moving the cursor to that half and inning
            // and adding the score. Example: away entries (inning 2, score 2) and (inning 4, score
            // 1) add 2 in the top of the 2nd and 1 in the top of the 4th; zero-score entries are
            // skipped.
            gameScore.SetInningType(InningType.Top);
            foreach(xInningScore info in awayTeamInfo.inningScore) {
                if(0 < info.score) {
                    gameScore.SetInning(info.inning);
                    gameScore.AddScore(info.score);
                }
            }

            gameScore.SetInningType(InningType.Bottom);
            foreach(xInningScore info in homeTeamInfo.inningScore) {
                if(0 < info.score) {
                    gameScore.SetInning(info.inning);
                    gameScore.AddScore(info.score);
                }
            }

            // Replaying moved the cursor, so it is set back to the live inning and half before the
            // counts are restored.
            gameScore.SetInning(playInning);
            gameScore.SetInningType(playInningType);

            gameMgr.gameInfo.SetOutCount(outCount);
            gameMgr.gameInfo.SetBallCount(ballCount);
            gameMgr.gameInfo.SetStrikeCount(strikeCount);

            gameMgr.ChangeInning(playInningType, isSimul);

            // Only a non-simulated restore rebuilds the field. Both teams are cleared, runners are
            // removed, and the pitcher, batter and defenders are recreated before defensive AI is
            // assigned; ApplyGameRunner recreates the runners afterwards.
            if(isSimul==false) {
                gameMgr.attackTeam.ClearPlayer();
                gameMgr.defenseTeam.ClearPlayer();

                gameMgr.playerMgr.ClearRunner();
                gameMgr.playerMgr.CreatePitcher();
                gameMgr.playerMgr.CreateBatter();
                gameMgr.playerMgr.CreateDefender();

                gameMgr.defenseAIMgr.SetDefensePlayer();
            }

            return true;
        }

        /// <summary>
        /// Brings a Team up to the saved state: stamina per found player, replayed substitutions,
        /// the current pitcher's pitch count and the batting order. Players missing from the team
        /// are skipped for stamina.
        /// </summary>
        private bool ApplyTeamPlayer(Team team, xTeamLoadInfo teamData)
        {
            #region 선수 스테미나
            if(teamData.players != null) {
                foreach(xPlayerData p in teamData.players) {
                    Player player = team.FindPlayer(p.playerID);
                    if(player != null) {
                        player.StaminaRate = p.staminaRate;
                    }
                }
            }
            #endregion

            #region 선수 교체
            if(teamData.changeDatas != null) {
                foreach(xChangeData c in teamData.changeDatas){
                    // Substitutions are replayed in stored order, so the chain "A out for B, then
                    // B out for C" ends with C in the game.
                    team.ChangePlayer(c.outPlayerID, c.inPlayerID);
                }
            }
            #endregion

            #region 투구수
            // Set after the substitutions, so the count goes to whichever pitcher team.pitcher
            // refers to once the changes have been replayed.
            team.pitcher.playerBase.pitchCount = teamData.pitchCount;
            #endregion

            #region 교체 리스트
            // Emptied after the replay above.
            team.changeList.Clear();
            #endregion

            #region 타자 순번
            team.SetBattingOrder(teamData.batterIndex);
            #endregion

            return true;
        }

        /// <summary>
        /// Writes saved per-game stats into each Player's recorder. A player is looked up again
        /// only when a record's ID differs from the last player found, so records grouped by player
        /// need one search per player. The cached player is shared by all three loops, so a pitcher
        /// or streak record whose ID equals the last player of the previous loop reuses that Player
        /// without a new Find. Unknown players and players without a recorder are skipped.
        /// </summary>
        private bool ApplyTeamRecord(Team team, xTeamLoadInfo teamData)
        {
            Player player = null;

            if(teamData.batterRecords != null) {
                foreach(xPlayerRecord info in teamData.batterRecords) {
                    if(player == null || player.playerID != info.playerID) {
                        player = team.FindBatter(info.playerID);
                    }

                    if(player != null && player.recorder != null) {
                        player.recorder.SetRecord((BatterRecord.Type)info.recordType, info.recordValue);
                    }
                }
            }

            if(teamData.pitcherRecords != null) {
                foreach(xPlayerRecord info in teamData.pitcherRecords) {
                    if(player == null || player.playerID != info.playerID) {
                        player = team.FindPitcher(info.playerID);
                    }

                    if(player != null && player.recorder != null) {
                        // Pitcher and streak records pass false as the third SetRecord argument;
                        // batter records use the two-argument form.
                        player.recorder.SetRecord((PitcherRecord.Type)info.recordType, info.recordValue, false);
                    }
                }
            }

            if(teamData.streakRecords != null) {
                foreach(xStreakRecord info in teamData.streakRecords) {
                    if(player == null || player.playerID != info.playerID) {
                        player = team.FindPlayer(info.playerID);
                    }

                    if(player != null && player.recorder != null) {
                        player.recorder.SetRecord((StreakRecord.Type)info.recordType, info.recordValue, false);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// For an occupied base, creates the runner at pos. It then reports an at-bat entry pairing
        /// the runner, found in the attacking team, with the saved pitcher from the defending team.
        /// The report is skipped when the runner is not found as a batter, and the pitcher passed
        /// may be null when data.pitcherID is not found. Always returns true.
        /// </summary>
        private bool ApplyGameRunner(GameManager gameMgr, xRunnerData data, E_PLAYER_POSITION pos)
        {
            if(0 < data.playerID) {
                gameMgr.playerMgr.CreateRunner( pos, data.playerID );

                Player batter = gameMgr.attackTeam.FindBatter(data.playerID);
                Player pitcher = gameMgr.defenseTeam.FindPitcher(data.pitcherID);
                if(batter != null) {
					GameRecorder.OnEnterAtBat(batter, pitcher);
				}
            }

            return true;
        }

        /// <summary>
        /// Recomputes both team recorders, then hands the decision pitchers and hold conditions to
        /// the game recorder; all of this is skipped when gameRecorder is null. The game keeper is
        /// reset whether or not a recorder exists.
        /// </summary>
        private bool ApplyGameRecord(GameManager gameMgr, int winPID, int losePID, int savePID, int homeHC, int awayHC)
        {
            if(gameMgr.gameRecorder != null)
            {
                TeamRecorder awayRecorder = gameMgr.gameRecorder.awayTeam;
                if(awayRecorder != null)
                    awayRecorder.RefreshRecords();

                TeamRecorder homeRecorder = gameMgr.gameRecorder.homeTeam;
                if(homeRecorder != null)
                    homeRecorder.RefreshRecords();

                gameMgr.gameRecorder.ApplyPitchers(winPID, losePID, savePID, homeHC, awayHC);
            }

            if(gameMgr.gameKeeper != null)
            {
                gameMgr.gameKeeper.Reset();
            }

            return true;
        }

        /// <summary>
        /// Appends each saved situation to the live log through Happend, which keeps positive
        /// sequence numbers and numbers the rest after the highest one seen. When no log was loaded
        /// it returns false without touching the keeper; otherwise the keeper logs the situations
        /// and is reset.
        /// </summary>
        private bool ApplyGameSituation(GameManager gameMgr)
        {
            if(gameSituation == null)
                return false;

            for(int i=0; i < gameSituation.count; i++)
            {
                gameMgr.gameSituation.Happend(gameSituation[i]);
            }

            if(gameMgr.gameKeeper != null)
            {
                gameMgr.gameKeeper.LOG_GameSituations();
                gameMgr.gameKeeper.Reset();
            }

            return true;
        }

        /// <summary>
        /// The first matching rule wins. A finished game goes to GameEnd and three or more outs go
        /// to ChangeInning. Otherwise a continued game resumes in OutAnimation, and a fresh one
        /// goes to NormalGame, or to Tutorial when isTutorial is set and isTurnVersus is not.
        /// Example: 3 outs in an unfinished game select ChangeInning even when isContinue is true.
        /// </summary>
        private bool ApplyGameState(GameManager gameMgr)
        {
            if(gameMgr.gameInfo.IsGameEnd())
                gameMgr.SetGameState(StateType.GameEnd, false);
            else if(2 < gameMgr.gameInfo.outCount)
                gameMgr.SetGameState(StateType.ChangeInning, false);
            else if(gameMgr.isTurnVersus)
                gameMgr.SetGameState( isContinue ? StateType.OutAnimation : StateType.NormalGame, false );
            else if(gameMgr.isTutorial)
                gameMgr.SetGameState( isContinue ? StateType.OutAnimation : StateType.Tutorial, false );
            else
                gameMgr.SetGameState( isContinue ? StateType.OutAnimation : StateType.NormalGame, false );

            return true;
        }

        /// <summary>
        /// Matches season records to players by subID and skips unmatched entries and players
        /// without a recorder. Returns false only when the team has no season list.
        /// </summary>
        private bool ApplySeasonRecord(Team team, xTeamLoadInfo teamData)
        {
            if(teamData.seasonRecords == null)
                return false;

            foreach(IRecord info in teamData.seasonRecords) {
                Player player = team.FindPlayer(info.subID);
                if(player != null && player.recorder != null) {
                    player.recorder.SetSeasonRecord(info);
                }
            }

            return true;
        }

        /// <summary>
        /// Decides from the loaded score totals, not the inning scores, and the current inning;
        /// nothing before inning 9 ends the game. In the top half the game ends only when home
        /// leads with more than 2 outs. In the bottom half it ends as soon as home leads, or at 3
        /// outs with any untied score. Example: bottom 9, away 3, home 4, 1 out gives true; bottom
        /// 9, 4-4, 3 outs gives false.
        /// </summary>
        public bool IsGameEnd() {
            int awayScore = awayTeamInfo.score;
            int homeScore = homeTeamInfo.score;

            if(playInning < 9)
                return false;

            if(playInningType == InningType.Top) {
                if(awayScore < homeScore && 2 < outCount)
                    return true;
            }
            else {
                if(awayScore < homeScore)
                    return true;
                if(2 < outCount && awayScore != homeScore)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Clears and rebuilds dataMgr.gameResult from the loaded fields alone. ApplyGameScore must
        /// run first, because the team record step writes hits, balls and errors into the GameScore
        /// it creates. Returns true even when a step fails.
        /// </summary>
        public bool ApplyMatchResult(DataManager dataMgr) {
            dataMgr.gameResult.Clear();

            ApplyGameScore( dataMgr.gameResult );
            ApplyTeamRecord( dataMgr.gameResult );
            ApplyGameRecord( dataMgr.gameResult );
            ApplyGameSituation( dataMgr.gameResult );
            return true;
        }

        private bool ApplyGameScore(GameResult gResult) {
            // The new scoreboard spans inning 1 to Config.gameMaxInning. The totals set below come
            // from the load info and may be overwritten by ApplyTeamRecord(GameResult).
            GameScore gameScore = gResult.gameScore = new GameScore();
            gameScore.Reset(1, Config.gameMaxInning );

            gameScore.SetInningType(InningType.Top);
            gameScore.awayRecord.hits = awayTeamInfo.hitCount;
            gameScore.awayRecord.balls = awayTeamInfo.ballCount;
            gameScore.awayRecord.errors = awayTeamInfo.errorCount;

            foreach(xInningScore info in awayTeamInfo.inningScore) {
                if(0 < info.score) {
                    gameScore.SetInning(info.inning);
                    gameScore.AddScore(info.score);
                }
            }

            gameScore.SetInningType(InningType.Bottom);
            gameScore.homeRecord.hits = homeTeamInfo.hitCount;
            gameScore.homeRecord.balls = homeTeamInfo.ballCount;
            gameScore.homeRecord.errors = homeTeamInfo.errorCount;

            foreach(xInningScore info in homeTeamInfo.inningScore) {
                if(0 < info.score) {
                    gameScore.SetInning(info.inning);
                    gameScore.AddScore(info.score);
                }
            }

            gameScore.SetInning(playInning);
            gameScore.SetInningType(playInningType);

            return true;
        }

        private bool ApplyTeamRecord(GameResult gResult) {
            TeamRecord awayTeamRecord = null;
            // The team record is stored only when it was built successfully; otherwise the
            // load-info totals from ApplyGameScore stay in the score.
            if(ApplyTeamRecord( out awayTeamRecord, awayTeamInfo ) == true) {
                gResult.awayTeamRecord = awayTeamRecord;

                BatterRecord bRecord = awayTeamRecord.GetTeamBatterRecord();
                PitcherRecord pRecord = awayTeamRecord.GetTeamPitcherRecord();
                // Totals are replaced only when both team-level records exist. Errors are the
                // team's batter BError plus its pitcher PError, so 1 and 2 give 3.
                if(bRecord != null && pRecord != null) {
                    gResult.gameScore.awayRecord.SetHits( bRecord.HIT );
                    gResult.gameScore.awayRecord.SetBalls( bRecord.BSD );
                    gResult.gameScore.awayRecord.SetErrors(  bRecord.GetRecord(BatterRecord.Type.BError) + pRecord.GetRecord(PitcherRecord.Type.PError) );
                }
            }

            TeamRecord homeTeamRecord = null;
            if(ApplyTeamRecord( out homeTeamRecord, homeTeamInfo ) == true){
                gResult.homeTeamRecord = homeTeamRecord;

                BatterRecord bRecord = homeTeamRecord.GetTeamBatterRecord();
                PitcherRecord pRecord = homeTeamRecord.GetTeamPitcherRecord();
                if(bRecord != null && pRecord != null) {
                    gResult.gameScore.homeRecord.SetHits( bRecord.HIT );
                    gResult.gameScore.homeRecord.SetBalls( bRecord.BSD );
                    gResult.gameScore.homeRecord.SetErrors(  bRecord.GetRecord(BatterRecord.Type.BError) + pRecord.GetRecord(PitcherRecord.Type.PError) );
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a detached TeamRecord from the load info. It makes one batter record per lineup
        /// slot and entry order and one pitcher record per pitching order, then fills in the saved
        /// values. teamRecord is created before the player list is checked, so it is non-null even
        /// when false is returned.
        /// </summary>
        private bool ApplyTeamRecord(out TeamRecord teamRecord, xTeamLoadInfo teamData)
        {
            // Streak support is enabled only when the team has a streak list.
            teamRecord = new TeamRecord(teamData.userID, teamData.teamID, (teamData.streakRecords != null) ? true : false); 

            if(SetPlayerOrder(teamData) == false)
                return false;

            // For each of the nine lineup slots, order 1 is the starter and each later substitute
            // in that slot has the next order, as assigned by SetPlayerOrder. The walk stops at
            // the first missing order. Example: starter A replaced by B, and B by C, in slot 3
            // yield records with SetGamePlay(3,1), (3,2) and (3,3).
            for(int line=0; line < 9; line++) {
                int order = 1;
                xPlayerData data = GetBatter(line, order, teamData.players);
                while(data != null) {
                    BatterRecord record = teamRecord.MakeBatterRecord( data.uniqueID, data.playerID, teamData.teamID);
                    record.SetGamePlay(line, order);
                    record.SetBaseInfo( data.enchant, data.batter_pos);

                    data = GetBatter(line, ++order, teamData.players);
                }
            }

            int pidx = 1;
            xPlayerData pdata = GetPitcher(pidx, teamData.players);
            // Pitchers are walked by pitching order from 1; order 1 is recorded as SP and each
            // later order as RP. GetPitcher returns the first player in list order that holds a
            // given order.
            while(pdata != null) {
                PitcherRecord record = teamRecord.MakePitcherRecord( pdata.uniqueID, pdata.playerID, teamData.teamID );
                PlayerPosition pos = (pidx == 1) ? PlayerPosition.SP : PlayerPosition.RP;
                record.SetGamePlay(pidx);
                record.SetBaseInfo( pdata.enchant, (int)pos);

                pdata = GetPitcher(++pidx, teamData.players);
            }

            #region 타자
            BatterRecord tmpBatterRecord = null;
            // Saved values are routed to the records built above. Consecutive entries for the same
            // player reuse the cached record, and entries with no matching record are logged and
            // skipped.
            foreach(xPlayerRecord info in teamData.batterRecords) {
                if(tmpBatterRecord == null || tmpBatterRecord.playerUID != info.playerID) {
                    tmpBatterRecord = teamRecord.FindBatterRecord(0, info.playerID);
                }

                if(tmpBatterRecord != null) {
                    tmpBatterRecord.SetRecord((BatterRecord.Type)info.recordType, info.recordValue);
                }
                else {
                    Debug.LogErrorFormat("[RECORD] batter.({0}) find is failed!", info.playerID);
                }
            }
            #endregion

            #region 투수
            PitcherRecord tmpPitcherRecord = null;
            foreach(xPlayerRecord info in teamData.pitcherRecords) {
                if(tmpPitcherRecord == null || tmpPitcherRecord.playerUID != info.playerID) {
                    tmpPitcherRecord = teamRecord.FindPitcherRecord(0, info.playerID);
                }

                if(tmpPitcherRecord != null) {
                    tmpPitcherRecord.SetRecord((PitcherRecord.Type)info.recordType, info.recordValue);
                }
                else {
                    Debug.LogErrorFormat("[RECORD] pitcher.({0}) find is failed!", info.playerID);
                }
            }
            #endregion

            #region 연속기록
            if(teamData.streakRecords != null) {
                // Every listed player gets a streak record before any values are applied, so
                // streak data is not limited to players in the lineup or pitching chains.
                foreach(xPlayerData info in teamData.players) {
                    teamRecord.MakeStreakRecord(info.uniqueID, info.playerID, teamData.teamID);
                }

                StreakRecord record = null;
                foreach(xStreakRecord info in teamData.streakRecords) {
                    if(record == null || record.playerUID != info.playerID) {
                        record = teamRecord.FindStreakRecord(0, info.playerID);
                    }

                    if(record != null) {
                        record.SetRecord((StreakRecord.Type)info.recordType, info.recordValue);
                    }
                    else {
                        Debug.LogErrorFormat("[RECORD] streak.({0}) find is failed!", info.playerID);
                    }
                }
            }
            #endregion

            return true;
        }

        private bool ApplyGameRecord(GameResult gResult) {
            gResult.winPitcherUID = winPitcherID;
            gResult.losePitcherUID = losePitcherID;
            gResult.savePitcherUID = savePitcherID;

            return true;
        }

        private bool ApplyGameSituation(GameResult gResult) {
            if(gameSituation == null){
                gResult = new GameResult();
                Debug.Break();
                return false;
            }
            gResult.gameSituation = gameSituation;
            return true;
        }

        /// <summary>
        /// Marks each player with batter_idx below 9 as batting order 1 and each player with
        /// pitcher_idx below 5 as pitching order 1. It then walks the substitutions in stored
        /// order. The incoming player takes the outgoing player's slot, position and order plus
        /// one, but only if the outgoing player has an order and the incoming one has none yet.
        /// Example: A→B then B→C gives B order 2 and C order 3, while the reverse list order leaves
        /// C without an order. The xPlayerData objects are changed in place.
        /// </summary>
        private bool SetPlayerOrder(xTeamLoadInfo teamInfo) {
            if(teamInfo.players == null) {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return false;
            }

            foreach(xPlayerData data in teamInfo.players) {
                if(data.batter_idx < 9)
                    data.batter_order = 1;

                if(data.pitcher_idx < 5)
                    data.pitcher_order = 1;
            }

            if(teamInfo.changeDatas != null) {
                foreach(xChangeData info in teamInfo.changeDatas) {
                    xPlayerData source = GetPlayer(info.inPlayerID, teamInfo.players);
                    xPlayerData target = GetPlayer(info.outPlayerID, teamInfo.players);

                    if(source != null && target != null) {
                        if(0 < target.batter_order && source.batter_order == 0) {
                            source.batter_idx = target.batter_idx;
                            source.batter_pos = target.batter_pos;
                            source.batter_order = target.batter_order + 1;
                        }
                        if(0 < target.pitcher_order && source.pitcher_order == 0) {
                            source.pitcher_idx = target.pitcher_idx;
                            source.pitcher_pos = target.pitcher_pos;
                            source.pitcher_order = target.pitcher_order + 1;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Linear search that returns the first entry with this ID, or null.
        /// </summary>
        private xPlayerData GetPlayer(int playerID, List<xPlayerData> players) {
            foreach(xPlayerData data in players) {
                if(data.playerID == playerID)
                    return data;
            }
            return null;
        }
        
        /// <summary>
        /// Returns the first player in the given lineup slot with the given entry order, or null;
        /// the null is what ends the chain walk in ApplyTeamRecord.
        /// </summary>
        private xPlayerData GetBatter(int lineup, int order, List<xPlayerData> players) {
            foreach(xPlayerData data in players) {
                if(data.batter_idx == lineup && data.batter_order == order)
                    return data;
            }
            return null;
        }

        private xPlayerData GetPitcher(int order, List<xPlayerData> players) {
            foreach(xPlayerData data in players) {
                if(data.pitcher_order == order)
                    return data;
            }
            return null;
        }

        #region / 로그
        public void LOG_GameInfo() {

        }

        public void LOG_TeamInfo() {

        }

        public void LOG_RunnerInfo() {

        }

        public void LOG_GameRecords() {

        }

        public void LOG_TeamRecords(FieldType type, xTeamLoadInfo teamData) {

        }
        #endregion / 로그
    }
}

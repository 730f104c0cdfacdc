/*
 * Records match statistics into per-player recorders as game events arrive through static entry
 * points. All of these entry points route to the single instance set by Initialize. The calling
 * code runs OnGameStart first, then for each plate appearance OnEnterAtBat, OnPitch, OnAtBatEnd
 * and OnSituation, plus OnOut, OnRunScored, OnRunsBattedIn and OnSteal as those events happen, and
 * finally OnGameEnd to fill in the winning and losing pitchers. A separate per-inning record
 * follows whichever pitcher is current and restarts when the half-inning or the pitcher changes.
 * After each affected event, the player's totals are copied into the game keeper's team data.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 경기 기록 : 투구와 타석의 결과를 타자/투수 기록기에 적는다.
    /// 타석(Bat)은 타석이 끝날 때, 타수와 안타는 BatterRecord 가 타석/볼넷/사구/희생타로 계산한다.
    /// 점수는 타자의 타점, 홈을 밟은 주자의 득점, 그 주자를 내보낸 투수의 실점이 된다.
    /// 투수의 이닝별 기록(안타, 홈런, 사사구, 실점)은 교체 판단에 쓰인다.
    /// </summary>
    public class GameRecorder
    {
        /// <summary>
        /// Set by Initialize and cleared by Destroy only when it still points to this object. Every
        /// static method returns early, or skips the instance-based parts, while it is null.
        /// </summary>
        static GameRecorder inst;

        GameManager gameMgr;

        public TeamRecorder awayTeam { get; private set; }
        public TeamRecorder homeTeam { get; private set; }

        // 승리, 패전, 세이브 투수 (선수 ID)와 팀별 홀드 투수
        public int winPitcherUID { get; private set; }
        public int losePitcherUID { get; private set; }
        public int savePitcherUID { get; private set; }
        public int homeHoldPitcherID { get; private set; }
        public int awayHoldPitcherID { get; private set; }

        // 지금 투수의 이번 이닝 기록
        PitcherRecord inningPitcherRecord = new PitcherRecord(0, 0, 0);
        /// <summary>
        /// The pitcher the inning record belongs to; CurInningRecord compares it by reference.
        /// </summary>
        PlayerRecorder inningPitcher;
        /// <summary>
        /// Inning number and half at the last reset. A mismatch with gameInfo starts a new inning
        /// record.
        /// </summary>
        int inning;
        InningType inningType;

        // 이 경기의 투구 수
        public int pitchCount { get; private set; }

        /// <summary>
        /// Must run before any static event method, because those methods read inst. Creating new
        /// team recorders starts team-level state from zero for the new game.
        /// </summary>
        public void Initialize(GameManager _gameMgr)
        {
            inst = this;
            gameMgr = _gameMgr;
            awayTeam = new TeamRecorder(gameMgr.awayTeam);
            homeTeam = new TeamRecorder(gameMgr.homeTeam);
            winPitcherUID = losePitcherUID = savePitcherUID = 0;
            homeHoldPitcherID = awayHoldPitcherID = 0;
            pitchCount = 0;
            // Captures the current inning and half, so the first lookup matches them.
            ResetInning();
        }

        public void Destroy()
        {
            // Leaves inst alone if a newer recorder has already replaced this one.
            if (inst == this)
                inst = null;
            gameMgr = null;
            awayTeam = null;
            homeTeam = null;
        }

        /// <summary>
        /// Form used for results decided elsewhere that also carry home and away hold pitchers. The
        /// three-argument form leaves the hold pitchers unchanged.
        /// </summary>
        public void ApplyPitchers(int winPID, int losePID, int savePID, int homeHC, int awayHC)
        {
            winPitcherUID = winPID;
            losePitcherUID = losePID;
            savePitcherUID = savePID;
            homeHoldPitcherID = homeHC;
            awayHoldPitcherID = awayHC;
        }

        public void ApplyPitchers(int winPID, int losePID, int savePID)
        {
            winPitcherUID = winPID;
            losePitcherUID = losePID;
            savePitcherUID = savePID;
        }

        /// <summary>
        /// 경기 끝 : 서버가 정해 주지 않는 (대전이 아닌) 경기의 승패는 시즌의 무작위 경기처럼 양 팀 선발 투수에게 (선수 ID, 화면이 표에서 찾는다)
        /// </summary>
        public static void OnGameEnd()
        {
            // Skipped for network games and whenever a winning pitcher has already been applied,
            // so results that were already set are never overwritten.
            if (inst == null || inst.gameMgr == null || inst.gameMgr.isNetworkGame || inst.winPitcherUID != 0)
                return;
            GameInfo info = inst.gameMgr.gameInfo;
            // A tie leaves both IDs at zero.
            if (info.awayScore == info.homeScore)
                return;
            // Example: away 5, home 3 makes the away team the winner and the home team the loser.
            // Each side gets its starting pitcher's ID, or 0 when no starter is set.
            Team winner = info.awayScore > info.homeScore ? inst.gameMgr.awayTeam : inst.gameMgr.homeTeam;
            Team loser = winner == inst.gameMgr.awayTeam ? inst.gameMgr.homeTeam : inst.gameMgr.awayTeam;
            inst.winPitcherUID = winner.teamInfo.startPitcher != null ? winner.teamInfo.startPitcher.playerID : 0;
            inst.losePitcherUID = loser.teamInfo.startPitcher != null ? loser.teamInfo.startPitcher.playerID : 0;
        }

        void ResetInning()
        {
            // Reset clears the shared record object in place, so a reference returned earlier also
            // sees zeros.
            inningPitcherRecord.Reset();
            inningPitcher = null;
            if (gameMgr != null && gameMgr.gameInfo != null)
            {
                inning = gameMgr.gameInfo.inning;
                inningType = gameMgr.gameInfo.inningType;
            }
        }

        // 이닝이 바뀌었거나 투수가 바뀌면 이닝 기록을 새로
        PitcherRecord CurInningRecord(PlayerRecorder pitcher)
        {
            // A change of half-inning, for example top 3 to bottom 3, first resets the record and
            // forgets the pitcher.
            if (gameMgr != null && gameMgr.gameInfo != null &&
                (inning != gameMgr.gameInfo.inning || inningType != gameMgr.gameInfo.inningType))
                ResetInning();
            // Next, a different pitcher (or null) restarts the record. A reliever entering
            // mid-inning therefore starts from zero, and the inning totals of the pitcher he
            // replaced are dropped.
            if (inningPitcher != pitcher)
            {
                inningPitcherRecord.Reset();
                inningPitcher = pitcher;
            }
            return inningPitcherRecord;
        }

        /// <summary>
        /// 지금 투수가 이번 이닝에 내준 기록
        /// </summary>
        public static PitcherRecord InningPitcherRecord()
        {
            // Without a recorder, a new zeroed record is returned, so callers always receive a
            // non-null value.
            if (inst == null)
                return new PitcherRecord(0, 0, 0);
            Player pitcher = inst.gameMgr != null && inst.gameMgr.defenseTeam != null ? inst.gameMgr.defenseTeam.pitcher : null;
            // Going through CurInningRecord means this read can itself reset the record if the
            // inning or pitcher changed since the last event.
            return inst.CurInningRecord(pitcher != null ? pitcher.recorder : null);
        }

        /// <summary>
        /// 경기 시작 : 양 팀 선발은 출장 1, 선발 투수는 등판
        /// </summary>
        public static void OnGameStart()
        {
            if (inst == null || inst.gameMgr == null)
                return;

            // Both teams are handled the same way; a missing recorder or team is skipped.
            foreach (TeamRecorder tr in new[] { inst.awayTeam, inst.homeTeam })
            {
                if (tr == null || tr.team == null)
                    continue;
                tr.Attach();
                Team team = tr.team;
                // Only the first LINEUP_COUNT batters count as starters, and the loop also stops
                // early on a shorter array.
                for (int i = 0; team.batters != null && i < team.batters.Length && i < Team.LINEUP_COUNT; ++i)
                {
                    Player batter = team.batters[i];
                    // The Game == 0 check keeps a repeated OnGameStart from counting a second
                    // appearance. The slot index i is stored as the batting-order position.
                    if (batter != null && batter.recorder.GetRecord(BatterRecord.Type.Game) == 0)
                    {
                        batter.recorder.SetRecord(BatterRecord.Type.Game, 1);
                        batter.recorder.batterRecord.SetGamePlay(i, 1);
                    }
                }
                // Each team's current pitcher is registered here as its starter and gets order 1
                // if no other pitcher has an order yet.
                OnEnterPitcher(team.pitcher);
            }
            // Starts the inning record from the state reached after setup.
            inst.ResetInning();
        }

        /// <summary>
        /// 투수 등판 : 출장 1, 등판 순서
        /// </summary>
        public static void OnEnterPitcher(Player pitcher)
        {
            if (pitcher == null || pitcher.recorder == null)
                return;
            PlayerRecorder rec = pitcher.recorder;
            // Only a first appearance is counted. A pitcher who already has Game set is only
            // marked as not changeable.
            if (rec.GetRecord(PitcherRecord.Type.Game) == 0)
            {
                rec.SetRecord(PitcherRecord.Type.Game, 1, false);
                int order = 1;
                // The team is the home team if the home team's FindPitcher returns this exact
                // player, and the away team otherwise. With no recorder instance it is null, and
                // the order stays 1.
                Team team = (inst != null && inst.gameMgr != null) ? (inst.gameMgr.homeTeam.FindPitcher(pitcher.playerID) == pitcher ? inst.gameMgr.homeTeam : inst.gameMgr.awayTeam) : null;
                // The order is one more than the number of other pitchers who already have an
                // order: the starter gets 1, the first reliever 2, and so on.
                if (team != null && team.pitchers != null)
                    foreach (Player p in team.pitchers)
                        if (p != null && p != pitcher && p.recorder != null && p.recorder.pitcherOrder > 0)
                            ++order;
                // An order that is already set is kept.
                if (rec.pitcherOrder == 0)
                    rec.pitcherOrder = order;
                rec.pitcherRecord.SetGamePlay(rec.pitcherOrder);
            }
            // Every entry, first or repeated, clears isChangable.
            rec.isChangable = false;
        }

        /// <summary>
        /// 타석에 들어섬 : 이 타자가 (나중에 주자로서) 득점하면 실점은 이 투수의 것
        /// </summary>
        public static void OnEnterAtBat(Player batter, Player pitcher)
        {
            if (batter == null || batter.recorder == null)
                return;
            // Stored on the batter's recorder. When he later scores as a runner, OnRunScored
            // charges the run to this pitcher, even if a reliever has come in since.
            batter.recorder.opponentPitcher = (pitcher != null) ? pitcher.recorder : null;
        }

        /// <summary>
        /// 투구 하나
        /// </summary>
        public static void OnPitch(Player pitcher)
        {
            if (inst == null)
                return;
            // Counts pitches for the whole game across both teams; the pitcher argument plays no
            // part in the count.
            inst.pitchCount++;
        }

        /// <summary>
        /// 타석이 끝났다 : 결과에 따라 타자와 투수의 기록을 적는다.
        /// </summary>
        public static void OnAtBatEnd(Player batter, Player pitcher, GameSituationType result)
        {
            if (batter == null || batter.recorder == null)
                return;

            PlayerRecorder b = batter.recorder;
            PlayerRecorder p = (pitcher != null) ? pitcher.recorder : null;
            // Fetching the inning record with this pitcher may reset it if the half-inning or
            // pitcher has changed.
            PitcherRecord inning = (inst != null) ? inst.CurInningRecord(p) : null;
            // 점수판의 팀 안타, 볼넷 (초는 원정, 말은 홈의 공격)
            BaseRecord board = (inst == null) ? null : inst.gameMgr.gameInfo.gameScore.inningType == InningType.Top ? inst.gameMgr.gameInfo.gameScore.awayRecord : inst.gameMgr.gameInfo.gameScore.homeRecord;

            // Bat and OpponentBat are added for every result, including walks, hit batters and
            // sacrifices.
            b.AddRecord(BatterRecord.Type.Bat);
            if (p != null) p.AddRecord(PitcherRecord.Type.OpponentBat);

            switch (result)
            {
                case GameSituationType.HIT:
                case GameSituationType.HIT_2B:
                case GameSituationType.HIT_3B:
                case GameSituationType.HR:
                    // The nested choice maps HIT, HIT_2B and HIT_3B to Hit1, Hit2 and Hit3. The
                    // only other result that reaches here is HR, which maps to Homerun.
                    b.AddRecord(result == GameSituationType.HIT ? BatterRecord.Type.Hit1
                              : result == GameSituationType.HIT_2B ? BatterRecord.Type.Hit2
                              : result == GameSituationType.HIT_3B ? BatterRecord.Type.Hit3
                              : BatterRecord.Type.Homerun);
                    if (p != null) p.AddRecord(PitcherRecord.Type.PHit);
                    if (inning != null) inning.AddRecord(PitcherRecord.Type.PHit);
                    // Every hit type, home runs included, adds one to the scoreboard hits of the
                    // batting side.
                    if (board != null) board.hits++;
                    // A home run counts both as a hit allowed and as a home run allowed.
                    if (result == GameSituationType.HR)
                    {
                        if (p != null) p.AddRecord(PitcherRecord.Type.PHomerun);
                        if (inning != null) inning.AddRecord(PitcherRecord.Type.PHomerun);
                    }
                    break;

                case GameSituationType.BB:
                    b.AddRecord(BatterRecord.Type.Balls);
                    if (board != null) board.balls++;
                    if (p != null) p.AddRecord(PitcherRecord.Type.Balls);
                    if (inning != null) inning.AddRecord(PitcherRecord.Type.Balls);
                    break;

                // A hit-by-pitch is kept apart from walks and does not change the scoreboard balls
                // count.
                case GameSituationType.HBP:
                    b.AddRecord(BatterRecord.Type.BallD);
                    if (p != null) p.AddRecord(PitcherRecord.Type.BallD);
                    if (inning != null) inning.AddRecord(PitcherRecord.Type.BallD);
                    break;

                // Strikeouts and sacrifices are not written to the inning record, which holds only
                // hits, home runs, walks, hit batters and runs.
                case GameSituationType.SO:
                    b.AddRecord(BatterRecord.Type.StrikeOut);
                    if (p != null) p.AddRecord(PitcherRecord.Type.PStrikeOut);
                    break;

                case GameSituationType.SF:
                case GameSituationType.SAC:
                    b.AddRecord(BatterRecord.Type.SacrificeHit);
                    if (p != null) p.AddRecord(PitcherRecord.Type.SacrificeHit);
                    break;

                // An error is recorded for the batter only. Results without a case, such as GO, AO
                // or GDP, add nothing beyond Bat and OpponentBat.
                case GameSituationType.E:
                    b.AddRecord(BatterRecord.Type.BError);
                    break;
            }

            // Totals are refreshed before Keep, so the copied values include this plate
            // appearance.
            b.RefreshTotalReocrd();
            if (p != null) p.RefreshTotalReocrd();
            Keep(batter);
            // Keep returns early for a null pitcher.
            Keep(pitcher);
        }

        /// <summary>
        /// 경기 상황 하나 (타석의 결과, 도루) : 경기 상황 목록에 적는다 (이어하기, 상황 보기, 투수 회복이 읽는다). 목록을 주면 그 목록에 (경기 서버에 보낼 것)
        /// </summary>
        public static void OnSituation(Player player, GameSituationType situation, GameSituation situations = null)
        {
            if (inst == null || inst.gameMgr == null || inst.gameMgr.gameSituation == null || player == null)
                return;

            GameInfo gameInfo = inst.gameMgr.gameInfo;
            // Each call appends a new entry stamped with the current inning, half, player,
            // position and game overall. When a list is passed in, that list receives the entry
            // instead of the game's own list.
            GameSituationInfo info = new GameSituationInfo();
            info.inning = gameInfo.inning;
            info.inningType = gameInfo.inningType;
            info.playerID = player.playerID;
            info.situation = situation;
            info.position = player.position;
            info.overall = player.gameOverall;
            (situations ?? inst.gameMgr.gameSituation).Happend(info);
        }

        /// <summary>
        /// 이 선수의 지금까지의 기록을 경기 지킴이(GameKeeper)의 팀 기록에 (타석이 끝날 때 서버로 보낸다)
        /// </summary>
        static void Keep(Player player)
        {
            if (inst == null || inst.gameMgr == null || inst.gameMgr.gameKeeper == null || player == null || player.recorder == null)
                return;

            // The player's isHomeTeam flag picks which team's keep data receives the values.
            TeamKeepData data = player.isHomeTeam ? inst.gameMgr.gameKeeper.homeTeamData : inst.gameMgr.gameKeeper.awayTeamData;
            if (data == null)
                return;
            // Every batter and pitcher record type is walked in enum order, and only non-zero
            // values are passed on. A player with values in both roles contributes both sets.
            for (int i = 0; i < (int)BatterRecord.Type.MAX; ++i)
            {
                int value = player.recorder.batterRecord.GetRecord((BatterRecord.Type)i);
                if (value != 0) data.AddRecord(player.playerID, (BatterRecord.Type)i, value);
            }
            for (int i = 0; i < (int)PitcherRecord.Type.RecordMax; ++i)
            {
                int value = player.recorder.pitcherRecord.GetRecord((PitcherRecord.Type)i);
                if (value != 0) data.AddRecord(player.playerID, (PitcherRecord.Type)i, value);
            }
        }

        /// <summary>
        /// 아웃 하나 : 지금 투수의 투구 이닝 (아웃 수로 센다)
        /// </summary>
        public static void OnOut(Player pitcher)
        {
            if (pitcher == null || pitcher.recorder == null)
                return;
            // Outs are stored as a count, and innings pitched are read from it; for example, 7
            // outs is 2 1/3 innings.
            pitcher.recorder.AddRecord(PitcherRecord.Type.Outs);
            Keep(pitcher);
        }

        /// <summary>
        /// 주자가 홈을 밟았다 : 주자의 득점, 그 주자를 내보낸 투수의 실점
        /// </summary>
        public static void OnRunScored(Player runner)
        {
            if (runner == null || runner.recorder == null)
                return;

            // The runner's Runs goes up even when no pitcher is linked.
            runner.recorder.AddRecord(BatterRecord.Type.Runs);
            Keep(runner);
            // This is the pitcher recorded at OnEnterAtBat when the runner batted, not necessarily
            // the current pitcher.
            PlayerRecorder pitcher = runner.recorder.opponentPitcher;
            if (pitcher != null)
            {
                pitcher.AddRecord(PitcherRecord.Type.PRuns);
                // The inning record gets the run only if it currently belongs to that same
                // pitcher. A run charged to a pitcher who has been replaced leaves the reliever's
                // inning record untouched.
                if (inst != null && inst.inningPitcher == pitcher)
                    inst.inningPitcherRecord.AddRecord(PitcherRecord.Type.PRuns);
            }
        }

        /// <summary>
        /// 타자의 타점
        /// </summary>
        public static void OnRunsBattedIn(Player batter, int runs)
        {
            // Zero or negative run counts are ignored.
            if (batter == null || batter.recorder == null || runs <= 0)
                return;
            batter.recorder.AddRecord(BatterRecord.Type.RBI, runs);
        }

        /// <summary>
        /// 도루 시도와 성공
        /// </summary>
        public static void OnSteal(Player runner, bool success)
        {
            if (runner == null || runner.recorder == null)
                return;
            // Every attempt counts as StealTry, and StealSuccess is added only on success, so
            // caught stealing equals attempts minus successes.
            runner.recorder.AddRecord(BatterRecord.Type.StealTry);
            if (success)
                runner.recorder.AddRecord(BatterRecord.Type.StealSuccess);
        }
    }
}

/*
 * Holds everything a match needs before and after it is played; one instance is created per game
 * mode and refilled for each game. Initialize clears the per-game data (settings, teams, loader,
 * result, mode info, derby, penalty), but the play options set through the Set methods survive it.
 * AdjustPlayType reads playQuick and passInning, so it has to run after those are set to settle
 * how the game is played. Several read-only properties just pass through to setInfo, teamMgr and
 * gameLoader.
 */
namespace Match
{
    /// <summary>
    /// 경기를 시작하기 전에 컨텐츠(시즌, 대전, 튜토리얼...)가 채워 주는 경기 데이터 : 설정(SetInfo), 두 팀(teamMgr),
    /// 진행 방식(직접/시뮬레이션/관전, 빠른 결과), 이어하기 데이터(gameLoader), 그리고 끝난 뒤의 결과(gameResult).
    /// </summary>
    public class DataManager
    {
        public DataManager(GameMode mode)
        {
            gameMode = mode;
            setInfo = new SetInfo();
            teamMgr = new TeamManager();
            gameLoader = new GameLoader();
            gameResult = new GameResult();
            moduleType = PlayModuleType.Single;
            playType = PlayType.Play;
            playStyle = PlayStyle.All;
            // A new manager starts as a single game, played directly, in the All style, run once.
            playCount = 1;
        }

        public GameMode gameMode { get; private set; }
        public SetInfo setInfo { get; private set; }
        public TeamManager teamMgr { get; private set; }
        public GameLoader gameLoader { get; private set; }
        public GameResult gameResult { get; private set; }
        public GameModeInfo gameModeInfo { get; private set; }
        public GameMission gameMission { get; set; }
        public HRDerby hrDerby { get; private set; }
        /// <summary>
        /// Asks teamMgr on every read, so it follows any change to the teams.
        /// </summary>
        public TeamInfo userTeamInfo { get { return teamMgr.GetUserTeam(); } }

        public PlayModuleType moduleType { get; private set; }
        public PlayType playType { get; private set; }
        public PlayStyle playStyle { get; private set; }
        public bool playQuick { get; private set; }
        public int playCount { get; private set; }
        public int playRoster { get; private set; }
        public int passInning { get; private set; }

        // 네트워크 경기에서 벌칙(조작 제한)을 받았다
        public bool isPanelty { get; set; }

        public int gameNo { get { return setInfo.gameNo; } }
        public bool isWithDH { get { return setInfo.isWithDH; } }
        public bool isAllStar { get { return setInfo.isAllStar; } }
        public int awayTeamID { get { return teamMgr.awayTeamID; } }
        public int homeTeamID { get { return teamMgr.homeTeamID; } }

        // 빠른 결과 : 경기를 보여 주지 않고 결과만 낸다
        public bool isQuickPlay { get { return playType == PlayType.Simul && playQuick; } }

        // 하다 만 경기를 이어서 한다
        public bool isContinuGame { get { return gameLoader != null && gameLoader.isContinue; } }

        /// <summary>
        /// Keeps moduleType, playType, playStyle, playQuick, playCount, playRoster, passInning and
        /// gameMission; always returns true.
        /// </summary>
        public bool Initialize()
        {
            setInfo.Reset();
            teamMgr.Initialize();
            gameLoader = new GameLoader();
            gameResult = new GameResult();
            gameModeInfo = null;
            hrDerby = null;
            isPanelty = false;
            return true;
        }

        /// <summary>
        /// Unlike Initialize, this clears gameMission and leaves setInfo, the loader and the result
        /// alone.
        /// </summary>
        public void Destroy()
        {
            teamMgr.Destroy();
            gameModeInfo = null;
            hrDerby = null;
            gameMission = null;
        }

        public void SetModuleType(PlayModuleType type) { moduleType = type; }
        public void SetPlayType(PlayType type) { playType = type; }
        public void SetPlayStyle(PlayStyle style) { playStyle = style; }
        public void SetPlayQuick(bool quick) { playQuick = quick; }
        public void SetPlayCount(int count) { playCount = count; }
        public void SetPlayRoster(int roster) { playRoster = roster; }
        public void SetPassInning(int inning) { passInning = inning; }

        /// <summary>
        /// 진행 방식 정리 : 빠른 결과나 건너뛸 이닝이 있으면 시뮬레이션으로 돌린다
        /// </summary>
        public void AdjustPlayType()
        {
            // With playType None and passInning 3, playType becomes Play and then Simul; if
            // playQuick is also set, it is still Simul and isQuickPlay turns true.
            if (playType == PlayType.None || playType == PlayType.Default)
                playType = PlayType.Play;
            if (playQuick || passInning > 0)
                playType = PlayType.Simul;
        }

        public void ApplyGameModeInfo(GameModeInfo info) { gameModeInfo = info; }

        public T GetGameModeInfo<T>() where T : GameModeInfo
        {
            // Returns null when no mode info is set or when it is not a T.
            return gameModeInfo as T;
        }

        public void ApplyGameLoader(GameLoader loader)
        {
            // A null loader is replaced by a fresh one, so gameLoader is never null after this and
            // isContinuGame just reads its flag.
            gameLoader = (loader != null) ? loader : new GameLoader();
        }

        public void ApplyHRDerby(HRDerby derby) { hrDerby = derby; }
    }
}

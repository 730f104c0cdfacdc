using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 교체 한 건 : 들어온 선수와 나간 선수
    /// </summary>
    public class ChangePlayerInfo
    {
        public Player inPlayer;
        public Player outPlayer;

        public ChangePlayerInfo(Player _in, Player _out)
        {
            inPlayer = _in;
            outPlayer = _out;
        }
    }

    /// <summary>
    /// 수비 시프트 : 정한 포메이션과 상황에 맞춰 조정된 포메이션
    /// </summary>
    public class DefenseForm
    {
        public int formationId = 0;
        public int adjustFormId = 0;
    }

    /// <summary>
    /// 경기 중인 한 팀 : 타순(타자 15칸, 앞 9칸이 선발 타순), 투수진(11칸, 앞 5칸 선발 로테이션), 지금 투수와 타자,
    /// 포지션별 수비수, 선수 교체. 누가 조작하는지(사람/AI)와 자동 옵션도 여기서 답한다.
    /// </summary>
    public class Team
    {
        public const int LINEUP_COUNT = 9;

        public TeamInfo teamInfo { get; private set; }
        public Player[] batters { get; private set; }
        public Player[] pitchers { get; private set; }

        public Player pitcher { get; private set; }
        public int curBattingOrder { get; private set; }
        public Player curBatter { get { return (batters != null && 0 <= curBattingOrder && curBattingOrder < batters.Length) ? batters[curBattingOrder] : null; } }
        public Player catcher { get { return defender[PlayerPosition.C]; } }

        public DefenderTable defender { get; private set; }
        public DefenseForm defenseForm { get; private set; }

        public List<ChangePlayerInfo> changeList { get; private set; }
        public bool isPitcherChange { get; set; }
        public E_PLAYER_POSITION changePlayerRole { get; set; }

        public int pauseCount { get; set; }
        public MatchPlayerStatus matchPlayerState { get; set; }
        public ControlType controlType { get; set; }

        public int teamID { get { return teamInfo != null ? teamInfo.teamID : 0; } }
        public int teamNo { get { return teamInfo != null ? teamInfo.teamNo : 0; } }
        public string teamName { get { return teamInfo != null ? teamInfo.teamName : string.Empty; } }
        public bool isUserTeam { get { return teamInfo != null && teamInfo.isUserTeam; } }
        public bool isMyTeam { get { return isUserTeam; } }

        GameManager gameMgr { get { return Instance.gameMgr; } }

        /// <summary>
        /// 이 기기의 사람이 지금 이 팀을 움직인다 : 내 팀이고, 직접 하는 경기(시뮬레이션/관전이 아닌)이고,
        /// 플레이 스타일이 지금 공격/수비 쪽을 허락할 때.
        /// </summary>
        public bool isControl
        {
            get
            {
                if (!isMyTeam || controlType == ControlType.AI)
                    return false;
                GameManager mgr = gameMgr;
                if (mgr == null)
                    return true;
                // 시뮬레이션(관전)으로 바꾸기가 예약되면 화면은 타석 끝에 바뀌고, 선수는 그때부터 AI 가 움직인다
                if (!mgr.isManualGame || mgr.gameModule.nextModuleType != mgr.curModuleType)
                    return false;
                PlayStyle style = (mgr.gameInfo != null) ? mgr.gameInfo.playStyle : PlayStyle.All;
                if (style == PlayStyle.Attack && mgr.defenseTeam == this) return false;
                if (style == PlayStyle.Defense && mgr.attackTeam == this) return false;
                return true;
            }
        }

        /// <summary>
        /// AI 가 움직인다 : AI 로 정해졌거나, 이 기기에서 도는 경기(로컬)에서 사람이 움직이지 않는 팀.
        /// 네트워크 경기의 상대 팀은 상대 기기가 움직이므로 둘 다 아니다.
        /// </summary>
        public bool isAI
        {
            get
            {
                if (controlType == ControlType.AI)
                    return true;
                GameManager mgr = gameMgr;
                if (mgr == null)
                    return !isControl;
                if (mgr.isAIGame || mgr.isViewGame)
                    return true;
                if (mgr.isNetworkGame)
                    return false;
                return !isControl;
            }
        }

        // 직접 하는 팀의 자동 송구 / 자동 주루 (설정)
        public bool autoDefThrow { get { return isControl && GameSetting.IsPlayOptionAutoThrow; } }
        public bool autoBaseRun { get { return isControl && GameSetting.IsPlayOptionAutoRunning; } }

        public Team()
        {
            defender = new DefenderTable(this);
            defenseForm = new DefenseForm();
            changeList = new List<ChangePlayerInfo>();
            batters = new Player[0];
            pitchers = new Player[0];
        }

        /// <summary>
        /// 팀 정보의 라인업으로 선수들을 만든다. 선발 투수는 teamInfo.starter 번째.
        /// </summary>
        public void Initialize(TeamInfo info)
        {
            teamInfo = info;
            defender.Clear();
            changeList.Clear();
            isPitcherChange = false;
            changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
            curBattingOrder = 0;
            pauseCount = 0;
            controlType = (info != null && info.isUserTeam) ? ControlType.Player : ControlType.AI;

            if (info == null || info.players == null)
            {
                batters = new Player[0];
                pitchers = new Player[0];
                pitcher = null;
                return;
            }

            Dictionary<int, Player> made = new Dictionary<int, Player>();
            PlayerBase[] b = info.GetLineupBatters();
            PlayerBase[] p = info.GetLineupPitchers();
            batters = new Player[b.Length];
            pitchers = new Player[p.Length];
            for (int i = 0; i < b.Length; ++i)
                batters[i] = Make(b[i], made);
            for (int i = 0; i < p.Length; ++i)
                pitchers[i] = Make(p[i], made);

            PlayerBase start = info.startPitcher;
            pitcher = (start != null) ? FindPitcher(start.playerID) : null;
            if (pitcher == null)
            {
                foreach (Player pl in pitchers)
                    if (pl != null) { pitcher = pl; break; }
            }
        }

        Player Make(PlayerBase playerBase, Dictionary<int, Player> made)
        {
            if (playerBase == null)
                return null;
            Player player;
            if (!made.TryGetValue(playerBase.playerID, out player))
            {
                player = new Player(playerBase);
                player.isHomeTeam = teamInfo.fieldType == FieldType.Home;
                made.Add(playerBase.playerID, player);
            }
            return player;
        }

        /// <summary>
        /// 타순 (0 ~ 8). 범위를 넘으면 한 바퀴 돌아 처음으로.
        /// </summary>
        public void SetBattingOrder(int order)
        {
            curBattingOrder = (order % LINEUP_COUNT + LINEUP_COUNT) % LINEUP_COUNT;
        }

        /// <summary>
        /// 다음 타자로
        /// </summary>
        public void NextBatter()
        {
            SetBattingOrder(curBattingOrder + 1);
        }

        public Player FindBatter(int playerID)
        {
            foreach (Player p in batters)
                if (p != null && p.playerID == playerID) return p;
            return null;
        }

        public Player FindPitcher(int playerID)
        {
            foreach (Player p in pitchers)
                if (p != null && p.playerID == playerID) return p;
            return null;
        }

        public Player FindPlayer(int playerID)
        {
            Player p = FindBatter(playerID);
            return (p != null) ? p : FindPitcher(playerID);
        }

        /// <summary>
        /// 벤치 타자 중 아직 경기에 나오지 않은 선수
        /// </summary>
        public List<Player> GetChangeableSubBatters()
        {
            List<Player> list = new List<Player>();
            for (int i = LINEUP_COUNT; i < batters.Length; ++i)
            {
                Player p = batters[i];
                if (p != null && (p.recorder == null || p.recorder.isChangable))
                    list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// 지금 투수를 빼고 아직 던지지 않은 투수
        /// </summary>
        public List<Player> GetChangeableSubPitchers()
        {
            List<Player> list = new List<Player>();
            foreach (Player p in pitchers)
            {
                if (p != null && p != pitcher && (p.recorder == null || p.recorder.isChangable))
                    list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// 교체 : 들어오는 선수가 나가는 선수의 자리(타순, 수비 위치, 투수)를 이어받는다 (투수는 자기 보직 그대로). 나간 선수는 다시 나오지 못한다.
        /// </summary>
        public bool ChangePlayer(int outPlayerID, int inPlayerID)
        {
            Player outPlayer = FindPlayer(outPlayerID);
            Player inPlayer = FindPlayer(inPlayerID);
            if (outPlayer == null || inPlayer == null || outPlayer == inPlayer)
                return false;

            int ob = System.Array.IndexOf(batters, outPlayer), ib = System.Array.IndexOf(batters, inPlayer);
            int op = System.Array.IndexOf(pitchers, outPlayer), ip = System.Array.IndexOf(pitchers, inPlayer);

            if (ob >= 0 && ib >= 0) { batters[ob] = inPlayer; batters[ib] = outPlayer; }
            if (op >= 0 && ip >= 0) { pitchers[op] = inPlayer; pitchers[ip] = outPlayer; }
            else if (op >= 0 && ob < 0 && ib >= 0) { pitchers[op] = inPlayer; }
            if (op >= 0 && ip >= 0) LineupData.SwapPitcher(outPlayer.lineupData, inPlayer.lineupData);
            else LineupData.SwapPlayer(outPlayer.lineupData, inPlayer.lineupData);

            bool bPitcher = (outPlayer == pitcher);
            if (bPitcher)
            {
                pitcher = inPlayer;
                isPitcherChange = true;
                GameRecorder.OnEnterPitcher(inPlayer);
            }
            else if (inPlayer.recorder != null && inPlayer.recorder.GetRecord(BatterRecord.Type.Game) == 0)
            {
                inPlayer.recorder.SetRecord(BatterRecord.Type.Game, 1);
            }

            if (outPlayer.recorder != null) outPlayer.recorder.isChangable = false;
            if (inPlayer.recorder != null) inPlayer.recorder.isChangable = false;
            if (inPlayer.recorder != null && outPlayer.recorder != null)
                inPlayer.recorder.opponentPitcher = outPlayer.recorder.opponentPitcher;

            changeList.Add(new ChangePlayerInfo(inPlayer, outPlayer));
            return true;
        }

        // 공격 중에는 타자 교체를, 수비 중에는 투수 교체를 먼저 보여준다
        public void ChangeListSortForAttack()
        {
            changeList.Sort((a, b) => (a.inPlayer.isLineupPitcher ? 1 : 0).CompareTo(b.inPlayer.isLineupPitcher ? 1 : 0));
        }

        public void ChangeListSortForDefense()
        {
            changeList.Sort((a, b) => (b.inPlayer.isLineupPitcher ? 1 : 0).CompareTo(a.inPlayer.isLineupPitcher ? 1 : 0));
        }

        /// <summary>
        /// 라인업 값(타순, 투수 자리)이 바뀐 선수를 그 자리에 놓는다 : 선발 타순이면 그 타순 칸으로, 등판 투수면 지금 투수로.
        /// </summary>
        public void LocatePosition(Player player)
        {
            if (player == null)
                return;
            int idx = player.batterIdx;
            int cur = System.Array.IndexOf(batters, player);
            if (0 <= idx && idx < LINEUP_COUNT && idx < batters.Length && cur >= 0 && cur != idx)
            {
                batters[cur] = batters[idx];
                batters[idx] = player;
            }
            if (player.pitcherPos == PlayerPosition.P)
                pitcher = player;
        }

        /// <summary>
        /// 매 프레임 : 교체 목록에 새 교체가 들어오면, 공격팀이면 타자 교체를, 수비팀이면 투수 교체를 앞에 둔다
        /// </summary>
        int sortedChangeCount;
        public void Update()
        {
            if (changeList.Count == sortedChangeCount || gameMgr == null)
                return;
            sortedChangeCount = changeList.Count;
            if (gameMgr.attackTeam == this)
                ChangeListSortForAttack();
            else
                ChangeListSortForDefense();
        }

        /// <summary>
        /// 경기장에 놓인 선수 오브젝트를 치운다 (공수 교대 뒤 다시 만든다)
        /// </summary>
        public void ClearPlayer()
        {
            foreach (Player p in batters) if (p != null) p.ClearObject();
            foreach (Player p in pitchers) if (p != null) p.ClearObject();
        }

        /// <summary>
        /// 포지션으로 찾는 수비수 : 투수는 지금 투수, 나머지는 선발 타순에서 그 수비 위치를 맡은 선수. 없으면 null.
        /// </summary>
        public class DefenderTable : IEnumerable<KeyValuePair<PlayerPosition, Player>>
        {
            Team team;
            // 라인업과 다르게 정해 준 자리 (홈런 더비에서 타자를 바꿔 넣을 때)
            Dictionary<PlayerPosition, Player> assigned = new Dictionary<PlayerPosition, Player>();

            public DefenderTable(Team _team) { team = _team; }

            public void Clear() { assigned.Clear(); }

            public bool TryGetValue(PlayerPosition pos, out Player player)
            {
                player = this[pos];
                return player != null;
            }

            /// <summary>
            /// 수비 위치 (투수, 포수, 1루수 ~ 우익수) 와 그 자리의 선수
            /// </summary>
            public IEnumerator<KeyValuePair<PlayerPosition, Player>> GetEnumerator()
            {
                for (PlayerPosition pos = PlayerPosition.P; pos <= PlayerPosition.RF; ++pos)
                {
                    Player p = this[pos];
                    if (p != null)
                        yield return new KeyValuePair<PlayerPosition, Player>(pos, p);
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

            public Player this[PlayerPosition pos]
            {
                set { assigned[pos] = value; }
                get
                {
                    Player a;
                    if (assigned.TryGetValue(pos, out a) && a != null)
                        return a;
                    if (pos == PlayerPosition.P || pos == PlayerPosition.SP || pos == PlayerPosition.RP || pos == PlayerPosition.CP)
                        return team.pitcher;
                    foreach (Player p in team.batters)
                    {
                        if (p != null && p.batterIdx >= 0 && p.batterIdx < LINEUP_COUNT && p.batterPos == pos)
                            return p;
                    }
                    return null;
                }
            }
        }
    }
}

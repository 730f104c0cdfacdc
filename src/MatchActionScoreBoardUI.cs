/*
 * Shows the in-play scoreboard: both teams' symbols and scores, the inning and its half,
 * ball/strike/out lamps, occupied bases and the current pitcher's pitch count. Three serializable
 * row classes each map plain values onto their NGUI widgets and tolerate missing widgets. Apply
 * fills every row from the game manager when a play state is entered. Refresh redraws only the
 * inning and base rows and runs when the game raises "OnRefreshScoreBoard". The board is visible
 * only from PitchAndSteal through TurnEnd.
 */
using UnityEngine;

public class MatchActionScoreBoardUI : UIBase, Match.IGameStateUI
{
    [System.Serializable]
    public class TeamScore
    {
        public Unit.TeamInfoUI  unit_TeamInfo;
        public UILabel          label_Score;

        /// <summary>
        /// A null team leaves the row as it is; SYVIZO uses the small SYVIZO symbol, any other league the
        /// large CYVERA one.
        /// </summary>
        public void Apply(Match.Team team, int score)
        {
            if (team == null)
                return;

            if (unit_TeamInfo != null)
            {
                var mark = Config.isSYVIZO ? UnitEnum.TeamSymbol.SYVIZO : UnitEnum.TeamSymbol.CYVERA;
                bool small = Config.isSYVIZO ? true : false;

                unit_TeamInfo.SetTeamSymbolFromTeamID(team.teamInfo.teamID, mark, small);
                unit_TeamInfo.SetTeamSymbolColorFromTeamID(team.teamInfo.teamID, 1.0f);
                unit_TeamInfo.SetIsUserTeam(team.teamInfo.isUserTeam);
            }

            if (label_Score != null)
            {
                UIUtil.SetLabel(label_Score, score.ToString());
            }
        }

        public void Clear()
        {
            unit_TeamInfo = null;
            label_Score = null;
        }
    }

    [System.Serializable]
    public class InningInfo
    {
        public UISprite     sprite_TopInning;       // 초이닝
        public UISprite     sprite_BotInning;       // 말이닝
        public UILabel      label_Inning;           // 이닝
        public UIToggle[]   toggle_Balls;           // 볼
        public UIToggle[]   toggle_Strikes;         // 스트라이크
        public UIToggle[]   toggle_Outs;            // 아웃카운트

        /// <summary>
        /// The current half is drawn in Color_07 and the other half in Color_08; both sprites are
        /// required for either to be recoloured.
        /// </summary>
        public void Apply(int inning, bool bTopInning, int bCount, int sCount, int oCount)
        {
            if (label_Inning != null)
            {
                UIUtil.SetLabel(label_Inning, inning);
            }

            if (sprite_TopInning != null && sprite_BotInning != null)
            {
                UIUtil.SetColor(sprite_TopInning, bTopInning ? CustomColor.Color_07 : CustomColor.Color_08);
                UIUtil.SetColor(sprite_BotInning, !bTopInning ? CustomColor.Color_07 : CustomColor.Color_08);
            }

            // 볼
            ApplyCount(ref toggle_Balls, bCount);

            // 스트라이크
            ApplyCount(ref toggle_Strikes, sCount);

            // 아웃
            ApplyCount(ref toggle_Outs, oCount);
        }

        /// <summary>
        /// Lights the toggles whose index is below count. With three strike lamps and count 2,
        /// lamps 0 and 1 are on and lamp 2 is off. A count above the array length lights every
        /// lamp, and zero or a negative count lights none. Null entries are skipped.
        /// </summary>
        void ApplyCount(ref UIToggle[] toggles, int count)
        {
            if (toggles != null)
            {
                for (int i = 0; i < toggles.Length; ++i)
                {
                    if (toggles[i] != null)
                    {
                        toggles[i].Set(i < count, true);
                    }
                }
            }
        }

        public void Clear()
        {
            sprite_TopInning = null;
            sprite_BotInning = null;
            label_Inning = null;
            toggle_Balls = null;
            toggle_Strikes = null;
            toggle_Outs = null;
        }
    }

    [System.Serializable]
    public class BaseInfo
    {
        public UILabel      label_BallCount;        // 투구수
        public UIToggle[]   toggle_Bases;           // 베이스 현황

        /// <summary>
        /// Entries 0, 1 and 2 stand for first, second and third base. They are indexed without a
        /// length check, so a non-null array needs at least three entries.
        /// </summary>
        public void Apply(bool bFB, bool bSB, bool bTB, int ballCount)
        {
            if (label_BallCount != null)
            {
                UIUtil.SetLabel(label_BallCount, ballCount.ToString());
            }

            if (toggle_Bases != null)
            {
                if (toggle_Bases[0] != null)
                {
                    toggle_Bases[0].Set(bFB, true);
                }

                if (toggle_Bases[1] != null)
                {
                    toggle_Bases[1].Set(bSB, true);
                }
                
                if (toggle_Bases[2] != null)
                {
                    toggle_Bases[2].Set(bTB, true);
                }
            }
        }

        public void Clear()
        {
            label_BallCount = null;
            toggle_Bases = null;
        }
    }

    [SerializeField]
    TeamScore item_AwayTeam;
    [SerializeField]
    TeamScore item_HomeTeam;
    [SerializeField]
    InningInfo item_Innings;
    [SerializeField]
    BaseInfo item_Bases;

    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    PlayerManager playerMgr
    {
        get { return gameMgr.playerMgr; }
    }

    Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    Match.GameScore gameScore
    {
        get { return gameMgr.gameInfo.gameScore; }
    }

    Match.Team awayTeam
    {
        get { return gameMgr.awayTeam; }
    }

    Match.Team homeTeam
    {
        get { return gameMgr.homeTeam; }
    }

    Match.Player pitcher
    {
        get { return gameMgr.defenseTeam.pitcher; }
    }

    public override void Init()
    {
        base.Init();

        gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard", Refresh);
    }

    /// <summary>
    /// Clears each row's widget references before dropping the row itself.
    /// </summary>
    public override void Clear()
    {
        if (item_AwayTeam != null)
        {
            item_AwayTeam.Clear();
            item_AwayTeam = null;
        }

        if (item_HomeTeam != null)
        {
            item_HomeTeam.Clear();
            item_HomeTeam = null;
        }

        if (item_Innings != null)
        {
            item_Innings.Clear();
            item_Innings = null;
        }

        if (item_Bases != null)
        {
            item_Bases.Clear();
            item_Bases = null;
        }

        base.Clear();
    }

    /// <summary>
    /// Full redraw used on state entry. Team rows come from gameMgr's away and home teams, and the
    /// inning row from gameScore and the count in gameInfo.
    /// </summary>
    public void Apply()
    {
        if (item_AwayTeam != null)
        {
            item_AwayTeam.Apply(awayTeam, gameScore.awayScore);
        }
        if (item_HomeTeam != null)
        {
            item_HomeTeam.Apply(homeTeam, gameScore.homeScore);
        }
        if (item_Innings != null)
        {
            bool isTopInning = gameScore.inningType == Match.InningType.Top ? true : false;
            item_Innings.Apply(gameScore.inning, isTopInning, gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }
        if (item_Bases != null)
        {
            // The return value is not used; the base lamps below come from GetPlayer on each
            // runner slot.
            playerMgr.IsEmptyRunner();
            // A base is lit when a runner occupies it, and the pitch count is that of the current
            // defensive pitcher.
            item_Bases.Apply(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false,
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false,
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false,
                pitcher.playerBase.pitchCount);
        }
    }

    /// <summary>
    /// Same inning and base drawing as Apply but leaves the team rows alone, so team symbols and
    /// scores change only when a state is entered.
    /// </summary>
    public void Refresh()
    {
        // 이닝정보
        if (item_Innings != null)
        {
            bool isTopInning = gameScore.inningType == Match.InningType.Top ? true : false;
            item_Innings.Apply(gameScore.inning, isTopInning, gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }
        // 베이스정보
        if (item_Bases != null)
        {
            playerMgr.IsEmptyRunner();
            item_Bases.Apply(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false,
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false,
                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false,
                pitcher.playerBase.pitchCount);
        }
    }

    /// <summary>
    /// Delegate-shaped overload attached in Init; args are ignored.
    /// </summary>
    public void Refresh(object[] args)
    {
        Refresh();
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // While hidden the widgets are not refreshed, so the board shows stale values until the
        // next visible OnEnter.
        if (isActive == false)
            return;

        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {

    }

    /// <summary>
    /// The board is on only for the pitching and play states PitchAndSteal through TurnEnd. Innings
    /// changes, scoring, pause and all other states hide it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;
        switch (state)
        {
        case Match.StateType.PitchAndSteal:
        case Match.StateType.ThrowWait:
        case Match.StateType.ThrowStart:
        case Match.StateType.Throw:
        case Match.StateType.Hit:
        case Match.StateType.ThrowEnd:

        case Match.StateType.Hold:
        case Match.StateType.Control:
        case Match.StateType.ControlEnd:

        case Match.StateType.TurnEnd:
            bActive = true;
            break;
        }

        this.SetActive(bActive);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roster (lineup) screen of team management: the batting order and the pitchers of a
/// roster, with the players out of the lineup. Picking two players swaps them; Optimize sends
/// the lineup that LineupOptimizer computes from all the team's players.
/// </summary>
public class TeamManageRosterScene : TeamManageSubScene
{
    public TeamManageRosterScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Roster, bRootScene, bBackScene)
    {
    }

    public TeamManageRosterSceneUI uiRoster { get; private set; }

    public int rosterNo { get; private set; }
    public bool isPitcherType { get; private set; }
    public bool isDH { get; private set; }
    public TeamManage.SetInfo setInfo { get; private set; }

    public Roster roster { get { return rosterMgr.FindRoster(rosterNo); } }

    /// <summary>
    /// The roster the screen opens on next.
    /// </summary>
    public void SetRosterNo(int no)
    {
        rosterNo = no;
    }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType));
        AppScene.Change((int)sceneType);

        if (rosterNo < Roster.defRosterNo || !rosterMgr.IsValidRoster(rosterNo))
            rosterNo = Roster.defRosterNo;
        isDH = true;
        setInfo = new TeamManage.SetInfo(rosterNo, isPitcherType, isDH);

        uiRoster = sceneUI.ActiveRosterUI();
        if (null != uiRoster)
        {
            uiRoster.onClickPlayer = OnClickPlayer;
            uiRoster.onClickOptimize = OnClickOptimize;
            uiRoster.onClickRoster = OnClickRoster;
            uiRoster.onClickLineupType = OnClickLineupType;
            uiRoster.onClickMenu = OnClickMenu;
            Adjust();
        }
    }

    public override void Exit()
    {
        if (null != uiRoster)
        {
            uiRoster = null;
            sceneUI.InactiveRosterUI();
        }
        base.Exit();
    }

    public override void Adjust()
    {
        if (null == uiRoster)
            return;

        Roster r = roster;
        List<PlayerBase> lineup = (null != r) ? (isPitcherType ? r.GetLineupPitchers() : r.GetLineupBatters()) : new List<PlayerBase>();
        List<PlayerBase> others = isPitcherType ? cardMgr.GetPitchers() : cardMgr.GetBatters();
        others.RemoveAll(x => lineup.Contains(x));
        others.Sort(Manage.Utility.CompareByUniqueID);

        uiRoster.Apply(rosterNo, isPitcherType, lineup, others, setInfo.srcPlayer);
    }

    /// <summary>
    /// The team deck of the roster was registered: the screen shows the roster again.
    /// </summary>
    public void OnClickTeamDeck()
    {
        Adjust();
    }

    void OnClickRoster(int no)
    {
        if (!rosterMgr.IsValidRoster(no))
        {
            // 열리지 않은 로스터
            MessageUI.Active(925237, 1.5f, true, false);
            return;
        }

        rosterNo = no;
        setInfo = new TeamManage.SetInfo(rosterNo, isPitcherType, isDH);
        Adjust();
    }

    void OnClickLineupType(bool pitcher)
    {
        isPitcherType = pitcher;
        setInfo = new TeamManage.SetInfo(rosterNo, isPitcherType, isDH);
        Adjust();
    }

    /// <summary>
    /// The first click picks a player, the second one the player he changes places with: two in
    /// the lineup swap their slots, one from outside takes the other's slot.
    /// </summary>
    void OnClickPlayer(int uID)
    {
        PlayerBase player = cardMgr.FindCard(uID);
        if (null == player)
            return;

        if (!setInfo.isSrcPlayer)
        {
            setInfo.SetSrcPlayer(player);
            Adjust();
            return;
        }

        if (setInfo.srcPlayer == player)
        {
            setInfo.Clear();
            Adjust();
            return;
        }

        setInfo.SetDestPlayer(player);

        bool srcInLineup = setInfo.srcPlayer.IsIncludeToRoster(rosterNo);
        bool destInLineup = player.IsIncludeToRoster(rosterNo);
        if (srcInLineup || destInLineup)
            sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);

        setInfo.Clear();
    }

    void OnClickOptimize()
    {
        List<OptimizerData> lineup = LineupOptimizer.AllOptimize(cardMgr.GetPlayers(), isDH);
        if (null == lineup || 0 == lineup.Count)
        {
            // 최적화할 선수가 모자란다
            MessageUI.Active(925229, 1.5f, true, false);
            return;
        }

        sceneProtocol.OnSend_R_LINEUP_OPTIMIZE(rosterNo, isDH ? TeamManage.Roster.LineupType.Default : TeamManage.Roster.LineupType.WithoutDH, lineup);
    }

    void OnClickMenu(Type type)
    {
        if (TeamManageSubScene.Type.EquipManage == type)
            TeamManage.App.Utility.ClearSelPlayer();
        scene.ChangeScene(type);
    }
}

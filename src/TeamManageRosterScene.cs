using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roster (lineup) screen of team management: the batting order and the pitchers of a
/// roster, with the players out of the lineup. Picking two players swaps them (two in the lineup
/// their order, one from outside takes the other's place), picking two positions swaps those;
/// Optimize sends the lineup that LineupOptimizer computes from all the team's players. Its team
/// deck view lists the decks of TeamDeckTBL for the roster to register.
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
    public bool isPositionPick { get; private set; }
    public bool isTeamDeck { get; private set; }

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
            uiRoster.onClickPosition = OnClickPosition;
            uiRoster.onClickTeamDeck = OnClickTeamDeck;
            uiRoster.onClickDeck = OnClickDeck;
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
        if (isTeamDeck)
        {
            ApplyTeamDeck(r);
            return;
        }
        List<PlayerBase> lineup = (null != r) ? (isPitcherType ? r.GetLineupPitchers() : r.GetLineupBatters()) : new List<PlayerBase>();
        List<PlayerBase> others = isPitcherType ? cardMgr.GetPitchers() : cardMgr.GetBatters();
        others.RemoveAll(x => lineup.Contains(x));
        others.Sort(Manage.Utility.CompareByUniqueID);

        uiRoster.Apply(rosterNo, isPitcherType, lineup, others, setInfo.srcPlayer);
    }

    /// <summary>
    /// The roster's team deck view (its button, and again after a deck was registered).
    /// </summary>
    public void OnClickTeamDeck()
    {
        isTeamDeck = true;
        setInfo.Clear();
        Adjust();
    }

    /// <summary>
    /// Each deck of the table (by group and order) with whether this roster's lineup holds it.
    /// </summary>
    void ApplyTeamDeck(Roster r)
    {
        List<TeamDeckData> decks = new List<TeamDeckData>();
        foreach (TeamDeck.GroupType type in TeamDeck.Utility.deckGroups)
        {
            List<TeamDeckData> group;
            TeamDeckTBL.GetTeamDeckList(type, out group);
            group.Sort(TeamDeckData.CompareOrderNumber);
            decks.AddRange(group);
        }
        TeamDeck.IDs ids = (null != r) ? r.teamDeckIDs : new TeamDeck.IDs();
        List<PlayerBase> players = (null != r) ? r.GetLineupPlayers() : null;
        foreach (TeamDeckData deck in decks)
            deck.usableDeck = null != players && TeamDeck.Utility.IsEnable(deck, players);
        uiRoster.ApplyTeamDeck(rosterNo, ids, decks);
    }

    /// <summary>
    /// A deck registers in its group's place (the registered one is taken off); one the lineup
    /// does not hold is refused here.
    /// </summary>
    void OnClickDeck(int uID)
    {
        TeamDeckData deck = TeamDeck.Utility.FindTeamDeck(uID);
        Roster r = roster;
        if (null == deck || null == r)
            return;

        TeamDeck.IDs ids = r.teamDeckIDs;
        if (ids[deck.groupType] == uID)
            ids.SetDeckID(deck.groupType, 0);
        else if (!deck.usableDeck)
        {
            MessageUI.Active(string.Format(Manage.Utility.GetString(925213), Manage.Utility.GetString(925215)), 1.5f, true, false);
            return;
        }
        else
            ids.SetDeckID(deck);
        sceneProtocol.OnSend_R_TEAMDECK_REGIST(ids, (byte)rosterNo);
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
        isTeamDeck = false;
        isPitcherType = pitcher;
        setInfo = new TeamManage.SetInfo(rosterNo, isPitcherType, isDH);
        Adjust();
    }

    void OnClickPlayer(int uID)
    {
        Pick(uID, false);
    }

    void OnClickPosition(int uID)
    {
        Pick(uID, true);
    }

    /// <summary>
    /// The first click picks a player (or his position), the second one the player he changes
    /// places with: two in the lineup swap their order (or positions), one from outside takes the
    /// lineup player's place (src: the one coming in, dest: the one going out).
    /// </summary>
    void Pick(int uID, bool position)
    {
        PlayerBase player = cardMgr.FindCard(uID);
        if (null == player)
            return;

        if (!setInfo.isSrcPlayer || isPositionPick != position)
        {
            setInfo.SetSrcPlayer(player);
            isPositionPick = position;
            Adjust();
            return;
        }

        if (setInfo.srcPlayer == player)
        {
            setInfo.Clear();
            Adjust();
            return;
        }

        bool srcInLineup = setInfo.srcPlayer.IsIncludeToRoster(rosterNo);
        bool destInLineup = player.IsIncludeToRoster(rosterNo);
        if (srcInLineup && destInLineup)
        {
            setInfo.SetDestPlayer(player);
            if (position)
                sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo);
            else
                sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
        }
        else if (srcInLineup || destInLineup)
        {
            PlayerBase outPlayer = srcInLineup ? setInfo.srcPlayer : player;
            setInfo.SetSrcPlayer(srcInLineup ? player : setInfo.srcPlayer);
            setInfo.SetDestPlayer(outPlayer);
            sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
        }

        setInfo.Clear();
        Adjust();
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

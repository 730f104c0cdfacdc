/*
 * Runs the scout sub-scene. Enter opens the scout screen, points its click callbacks at this
 * class, draws the table's scouters and asks the server for scout info. Server replies come back
 * through RefreshScouterInfo, RefreshScoutPlayerInfo and CompleteScouterPlayerInfo, which redraw
 * the screen. Clicking a scouter either requests its detail, when it is already dispatched, or
 * resets the options for a new dispatch. Dispatch, release and recruit all act on scoutMgr's
 * selected scouter index and check money before sending. optionData and optionPage are shared by
 * the option clicks and the dispatch.
 */
using UnityEngine;

/// <summary>
/// 스카우트: 스카우터를 골라 (옵션을 정해) 파견하면 선수들을 데려온다. 데려온 선수 중 하나를 영입하거나
/// 스카우터를 돌려보낸다. 파견한 스카우터를 고르면 데려온 선수를 다시 받아 본다.
/// </summary>
public class PlayerRecruitScoutScene : PlayerRecruitSubScene
{
    /// <summary>
    /// This is null outside Enter..Exit or when the screen failed to open, and every redraw is
    /// skipped while it is null.
    /// </summary>
    PlayerRecruitScoutSceneUI scoutSceneUI = null;

    /// <summary>
    /// 옵션 종류별로 고른 항목 (ManageScoutOptionTBL.OptionKey, 0 은 모두 랜덤): 파견 때 그대로 보낸다.
    /// </summary>
    int[] optionData = new int[(int)SCOUTER_OPTION_TYPE.eSOT_MAX];
    /// <summary>
    /// eSOT_NONE means no option page is open; OnClickOptionPage steps forward from whatever value
    /// is held here.
    /// </summary>
    SCOUTER_OPTION_TYPE optionPage = SCOUTER_OPTION_TYPE.eSOT_NONE;

    public PlayerRecruitScoutScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base(root, PlayerRecruitSubScene.Type.Scout, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        // If this is null, no callbacks are wired and every later refresh does nothing.
        scoutSceneUI = sceneUI.ActivePlayerRecruitScoutUI();
        if (scoutSceneUI != null)
        {
            scoutSceneUI.onClickScouter = OnClickScouter;
            scoutSceneUI.onClickScoutOption = OnClickScoutOption;
            scoutSceneUI.onClickDispatch = OnClickDispatch;
            scoutSceneUI.onClickRelease = OnClickRelease;
            scoutSceneUI.onClickOptionPage = OnClickOptionPage;
            scoutSceneUI.onClickRecruit = OnClickRecruit;
            // Any player list left from an earlier visit is closed so the screen starts on the
            // scouter list.
            scoutSceneUI.HidePlayerList();
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_Menu_Span));	// 스카우트

        // 서버 정보가 오기 전에는 표의 스카우터만 보인다.
        scoutMgr.SetSelectScouter(0);
        // The table rows are drawn now and then redrawn with server state once the scout-info
        // reply arrives.
        RefreshScouterInfo();
        sceneProtocol.OnSend_R_SCOUT_INFO();
    }

    public override void Exit()
    {
        scoutSceneUI = null;
        sceneUI.InactivePlayerRecruitScoutUI();
        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        // Back always returns to the lobby sub-scene and reports the press as handled.
        sceneMgr.Change(Type.Lobby, true);
        return true;
    }

    #region 서버 응답

    public void RefreshScouterInfo()
    {
        if (scoutSceneUI != null)
            scoutSceneUI.ApplyScouterList(ManageScoutSendTBL.GetDataList(), scoutMgr);
    }

    /// <summary>
    /// 파견 결과 또는 파견한 스카우터의 상세: 데려온 선수들을 보인다.
    /// </summary>
    public void RefreshScoutPlayerInfo(Scouter scouter)
    {
        if (scouter == null)
            scouter = scoutMgr.GetScouterByKind((byte)scoutMgr.selectedScouterIndex);

        // The scouter list is redrawn first so its rows match the new server state before the
        // players are shown.
        RefreshScouterInfo();
        if (scoutSceneUI != null)
            scoutSceneUI.ApplyPlayerList(scouter, scoutMgr.GetSelectedScouterName());
    }

    /// <summary>
    /// 영입했다: 스카우터는 돌아갔으니 데려온 선수 목록을 닫는다.
    /// </summary>
    public void CompleteScouterPlayerInfo(byte playerIndex)
    {
        if (scoutSceneUI != null)
            scoutSceneUI.HidePlayerList();
    }

    #endregion

    #region UI

    void OnClickScouter(byte kind)
    {
        // The selection is stored first because dispatch, release and recruit all read
        // scoutMgr.selectedScouterIndex.
        scoutMgr.SetSelectScouter(kind);
        // A kind the manager already holds is a dispatched scouter, so only its detail is
        // requested; the reply arrives through RefreshScoutPlayerInfo.
        if (scoutMgr.GetScouterByKind(kind) != null)
        {
            sceneProtocol.OnSend_R_SCOUT_DETAIL_INFO(kind);
            return;
        }

        // For a new dispatch, every option goes back to eOPTKEY_ALL (random) and the option page
        // is closed, so no choice carries over from another scouter.
        for (int i = 0; i < optionData.Length; i++)
            optionData[i] = (int)ManageScoutOptionTBL.OptionKey.eOPTKEY_ALL;
        optionPage = SCOUTER_OPTION_TYPE.eSOT_NONE;
        if (scoutSceneUI != null)
            scoutSceneUI.ApplySendInfo();
    }

    /// <summary>
    /// 옵션 페이지를 연다 (누를 때마다 선수, 리그, 지구 순으로).
    /// </summary>
    void OnClickOptionPage()
    {
        // Each press moves to the next value, and the modulo wraps to 0 after the last value below
        // eSOT_MAX.
        optionPage = (SCOUTER_OPTION_TYPE)(((int)optionPage + 1) % (int)SCOUTER_OPTION_TYPE.eSOT_MAX);
        if (scoutSceneUI != null)
            scoutSceneUI.ApplyOptionPage(optionPage);
    }

    void OnClickScoutOption(SCOUTER_OPTION_TYPE type, byte key)
    {
        // Keys for types outside eSOT_PLAYER..eSOT_MAX-1 are dropped, which keeps the index inside
        // optionData.
        if (SCOUTER_OPTION_TYPE.eSOT_PLAYER <= type && type < SCOUTER_OPTION_TYPE.eSOT_MAX)
            optionData[(int)type] = key;
    }

    /// <summary>
    /// 파견 비용 (할인 이벤트, 무료 이벤트 반영) 과 고른 옵션의 비용을 가졌는지 보고 보낸다.
    /// </summary>
    void OnClickDispatch()
    {
        byte kind = (byte)scoutMgr.selectedScouterIndex;
        ManageScoutSendData data = ManageScoutSendTBL.GetData(kind);
        if (data == null)
            return;

        // Totals are indexed by money kind minus one, as AddCost maps them.
        long[] cost = new long[3];
        ScoutFreeEvent freeEvent = scoutMgr.GetSelectedScoutFreeEvent();
        // The dispatch fee is skipped only when a free event exists, is marked free and has no
        // remaining time; in every other case it is charged.
        if (freeEvent == null || !freeEvent.isFreeEvent || 0 < freeEvent.eventRemainTime)
        {
            long sendCost = data.nSendCosts;
            byte sale = scoutMgr.GetSelectedScoutDispatchSale();
            if (0 < sale)
                sendCost -= (long)(sendCost * (sale / 100f));
            AddCost(cost, data.nCostsKind, sendCost);
        }

        for (int i = 0; i < optionData.Length; i++)
        {
            // Options left random add no cost.
            if (optionData[i] == (int)ManageScoutOptionTBL.OptionKey.eOPTKEY_ALL)
                continue;
            int costKind;
            long optionCost = ManageScoutOptionTBL.GetOptionCostByType((SCOUTER_OPTION_TYPE)i, out costKind);
            byte sale = scoutMgr.GetScoutOptionEventSaleByType((SCOUTER_OPTION_TYPE)i);
            if (0 < sale)
                optionCost -= (long)(optionCost * (sale / 100f));
            AddCost(cost, costKind, optionCost);
        }

        // The dispatch stops here unless both the point total and the cash total pass the money
        // check.
        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, cost[(int)E_GAME_MONEY.eGM_POINT], null)
            || !Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, cost[(int)E_GAME_MONEY.eGM_CASH], null))
            return;

        // A copy is sent, so later option clicks cannot change the array already handed to the
        // protocol.
        sceneProtocol.OnSend_R_SCOUT_DISPATCH(kind, (int[])optionData.Clone());
    }

    /// <summary>
    /// 표의 재화 종류는 1 부터 (1 골드, 2 캐시, 3 마일리지)
    /// </summary>
    static void AddCost(long[] cost, int costKind, long value)
    {
        // For example, costKind 2 (cash) adds to cost[1]. Kinds outside 1..3 fall outside the
        // array and are ignored.
        int money = costKind - 1;
        if (0 <= money && money < cost.Length)
            cost[money] += value;
    }

    void OnClickRelease()
    {
        byte kind = (byte)scoutMgr.selectedScouterIndex;
        // Release is sent only for a scouter that is currently dispatched.
        if (scoutMgr.GetScouterByKind(kind) != null)
            sceneProtocol.OnSend_R_SCOUT_RELEASE(kind);
    }

    void OnClickRecruit(int playerIndex)
    {
        Scouter scouter = scoutMgr.GetScouterByKind((byte)scoutMgr.selectedScouterIndex);
        if (scouter == null)
            return;

        // The match is by btPlayerIndex, not by list position. A player already recruited
        // (IsScoutComplete == 1) is refused.
        ScouterPlayer player = scouter.lstPlayerData.Find(x => x.btPlayerIndex == playerIndex);
        if (player == null || player.IsScoutComplete == 1)
            return;

        // The recruit cost is checked against points only.
        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, player.nScoutCost, null))
            return;

        sceneProtocol.OnSend_R_SCOUT_RECRUIT(scouter.btScoutKind, player.btPlayerIndex);
    }

    #endregion
}

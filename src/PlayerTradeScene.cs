/*
 * Runs the player trade screen: the player picks non-roster cards to offer, the screen shows the
 * expected offer count and overall range, and trade, offer-choice and re-offer requests go out
 * through sceneProtocol. Enter binds the scene's handlers to the PlayerTradeSceneUI returned by
 * sceneUI, rebuilds the roster and sends an offer check. Exit unbinds and drops that UI, so the
 * next Enter binds it again. m_nTradeSelectInven holds the selected card unique IDs, and each
 * change to it goes through SelectCard and then CalcOverall so the info panel matches. Roster
 * lists come from cardMgr into one reused buffer, lstSort, filtered by position and sorted by
 * sortType.
 */
using System;
using System.Collections.Generic;

using TeamManage.PlayerUpgrade;

public class PlayerTradeScene : TeamManageSubScene
{
    public PlayerTradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.PlayerTrade, bRootScene, bBackScene)
    {
    }

    public PlayerTradeSceneUI uiTradeScene { get; private set; }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)this.sceneType);
        {
            // Initialize must come before Apply, because Apply dereferences uiTradeScene, which
            // Initialize creates on the first entry.
            Initialize();
            Apply();

            sceneProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
        }

        // When a Shop_Close refresh fires, Apply runs again, which rebuilds the roster and drops
        // the current selection. The key "PlayerTrade" must match the one removed in Exit.
        RefreshUI.Register("PlayerTrade", RefreshType.Shop_Close, Apply);
    }

    public override void Exit()
    {
        // Hides the trade UI, then clears and nulls uiTradeScene so the next Enter's Initialize
        // fetches and binds it again. The refresh key is removed so Apply is not called on a null
        // UI after leaving.
        if (null != sceneUI)
        {
            sceneUI.InactivePlayerTradeUI();
        }

        uiTradeScene.Clear();
        uiTradeScene = null;

        RefreshUI.Remove("PlayerTrade");

        base.Exit();
    }

    public override void Execute()
    {
    }

    /// <summary>
    /// Returns false for every back request; the UI's back button reaches this through onBackScene.
    /// </summary>
    public override bool OnBack()
    {
        return false;
    }

    /// <summary>
    /// Passes each player of the current filtered and sorted list to the roster UI, and returns
    /// quietly if there is no list.
    /// </summary>
    public override void Adjust()
    {
        List<PlayerBase> lst = GetPlayerList(filterType);
        if (lst == null)
            return;
        foreach (PlayerBase pb in lst)
        {
            uiTradeScene.Adjust(pb);
        }
    }

    /// <summary>
    /// Binds callbacks only while uiTradeScene is null, that is once per entry. Every call resets
    /// the filter to all positions and the sort to lowest overall.
    /// </summary>
    public void Initialize()
    {
        if (null == uiTradeScene)
        {
            this.uiTradeScene = sceneUI.ActivePlayerTradeUI();

            this.uiTradeScene.onBackScene = this.OnBack;
            this.uiTradeScene.onClickAutoSelectThree = this.OnClick_AutoSelectThree;
            this.uiTradeScene.onClickAutoSelectSix = this.OnClick_AutoSelectSix;
            this.uiTradeScene.onClickAutoSelectNine = this.OnClick_AutoSelectNine;
            this.uiTradeScene.onClick_ClearSelectList = this.OnClick_ClearSelectList;
            this.uiTradeScene.onClickTradeBtn = this.OnClick_TradeBtn;

            this.uiTradeScene.onClickSort = this.OnClick_Sort;
            this.uiTradeScene.onClickFilter = this.OnClick_Filter;

            // Roster and target cards share OnClickCard, so a click in either list toggles the
            // same selection.
            this.uiTradeScene.onClickCard_roster = this.OnClickCard;
            this.uiTradeScene.onClickCard_target = this.OnClickCard;

            this.uiTradeScene.onDetailRosterList = this.OnClickPlayerDetail;
            this.uiTradeScene.onDetailTargetList = this.OnClickPlayerDetail;
            this.uiTradeScene.onSout = this.OnClickScout;
            this.uiTradeScene.onShop = this.OnClickShop;
            // ActivePlayerTradeUI ran Init before the detail callbacks were set: Init again copies them.
            this.uiTradeScene.Init();
        }

        this.filterType = PositionFilterType.PosAll;
        this.sortType = PlayerSortType.LowOverall;
    }

    /// <summary>
    /// Empties the selection, the offers and the overall range, then clears the UI panels. The
    /// caller must rebuild the lists afterwards, as Apply does.
    /// </summary>
    public void Clear()
    {
        m_nTradeSelectInven.Clear();

        lstSuggestData = null;

        minOverall = 0;
        maxOverall = 0;

        uiTradeScene.Clear();
    }

    /// <summary>
    /// Full rebuild: the selection is dropped, the empty state is checked, and then the roster is
    /// refilled for the current filter with no card marked.
    /// </summary>
    public void Apply()
    {
        this.Clear();
        this.CheckEmpty();
        uiTradeScene.Apply_RosterList(GetPlayerList(this.filterType), m_nTradeSelectInven);
    }

    void CheckEmpty()
    {
        // Uses PosAll whatever the active filter is, so the empty group shows only when there are
        // no non-roster players at all, not when a filter hides them. This call also refills
        // lstSort.
        List<PlayerBase> lst = GetPlayerList(PositionFilterType.PosAll);
        uiTradeScene.SetEnableEmptyGroup(lst.Count <= 0 ? true : false);
    }

    ////////////////////////////////////////////
    // Trade Data
    public List<int> m_nTradeSelectInven = new List<int>();

    /// <summary>
    /// Offers stored by SetSuggestList and handed to the suggest UI by SetActive_SuggestUI; Clear
    /// resets this to null.
    /// </summary>
    public List<TradeSuggestData> lstSuggestData { get; private set; }

    /// <summary>
    /// Recomputed from the point table on each read, so it follows the current selection.
    /// </summary>
    public int totalOverallPoint { get { return GetTotalOverallPoint(); } }
    /// <summary>
    /// Lowest and highest overall the selection can bring back, as found by CalcOverall; 0 means
    /// not computed.
    /// </summary>
    public int minOverall { get; private set; }
    public int maxOverall { get; private set; }

    /// <summary>
    /// Toggles one card and returns a code that OnClickCard switches on: -1 card not found, 0
    /// removed, 1 added, 2 refused. A card is refused when 9 are already selected or when it is a
    /// rental, locked or in training. These checks short-circuit in that order, so at most one
    /// message shows, and none when the list is full.
    /// </summary>
    private int SelectCard(int nUniqueID)
    {
        var pb = Manage.Utility.FindPlayerCard(nUniqueID);
        if (pb == null)
            return -1;

        if (m_nTradeSelectInven.Contains(nUniqueID))
        {
            m_nTradeSelectInven.Remove(nUniqueID);
            uiTradeScene.SetSelected_RosterList(nUniqueID, false);
            return 0;
        }

        if (m_nTradeSelectInven.Count < 9 && false == CheckRentalPlayer(pb) && false == CheckLockPlayer(pb) && false == CheckTrainingPlayer(pb))
        {
            m_nTradeSelectInven.Add(nUniqueID);
            // Keeps the IDs ordered from highest overall to lowest after each insert: adding a 75
            // to [80, 70] gives [80, 75, 70].
            m_nTradeSelectInven.Sort(new PlayerOverallCompare());
            uiTradeScene.SetSelected_RosterList(nUniqueID, true);
            return 1;
        }

        return 2;
    }

    /// <summary>
    /// Each of these three checks shows its own message box and returns true when the card may not
    /// be traded.
    /// </summary>
    private bool CheckRentalPlayer(PlayerBase pb)
    {
        if (pb.isRentalCard)
        {
            MessageUI.Active(925743, -1, true, false, null, true);
            return true;
        }

        return false;
    }

    private bool CheckLockPlayer(PlayerBase pb)
    {
        if (pb.isLock)
        {
            MessageUI.Active(925749, -1, true, false, null, true);
            return true;
        }

        return false;
    }

    private bool CheckTrainingPlayer(PlayerBase pb)
    {
        if (pb.isTraining)
        {
            MessageUI.Active(925748, -1, true, false, null, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Replaces the selection with up to autoCnt cards from the current filtered list, lowest
    /// overall first, after sorting lstSort in place. Locked, training and rental cards are skipped
    /// here, so SelectCard raises no message for them. Returns true only for an empty list, which
    /// leaves the target list and info as OnClick_ClearSelectList set them.
    /// </summary>
    private bool AutoSelect(int autoCnt)
    {
        this.OnClick_ClearSelectList();

        List<PlayerBase> lst = GetPlayerList(filterType);
        if (lst.Count == 0)
            return true;
        // Sort
        lst.Sort(new PlayerBaseOverallCompare());

        // nAutoCnt만큼 리스트에 넣어줌.
        int cnt = 0;
        foreach (PlayerBase pb in lst)
        {
            if (true == pb.isLock || true == pb.isTraining || pb.isRentalCard)
                continue;

            // cnt counts each card passed to SelectCard. Since autoCnt is at most 9 and the list
            // was just cleared, the 9-card limit is never hit first. For example, autoCnt 3 over
            // [60 locked, 62, 65, 70] selects 62, 65 and 70.
            SelectCard(pb.uniqueID);
            cnt++;

            if (autoCnt <= cnt)
                break;
        }

        // Rebuilds the whole target list at once, because SelectCard only marks roster cards.
        uiTradeScene.Apply_TargetList(m_nTradeSelectInven);
        // 오버롤 계산
        this.CalcOverall();

        // 정보 전달
        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);

        return false;
    }

    /// <summary>
    /// Fetches the player kinds allowed for the selection's total point. For each kind it gets the
    /// overall range at the truncated average overall and keeps the widest span, the smallest min
    /// and the largest max, with 0 meaning not set yet. For example, ranges (60, 70) and (55, 75)
    /// give 55 and 75. With no kinds, both stay 0.
    /// </summary>
    private void CalcOverall()
    {
        this.minOverall = 0;
        this.maxOverall = 0;

        var TotalOverallPoint = this.totalOverallPoint;

        List<ManageTradeOfferPlayerKindTBLData> lst = new List<ManageTradeOfferPlayerKindTBLData>();
        ManageTradeOfferPlayerKindTBL.GetDataList(TotalOverallPoint, ref lst);

        foreach (var data in lst)
        {
            int nMin = 0;
            int nMax = 0;

            ManageTradeOfferOverallTBL.GetOverallRange(data.PlayerKind, (int)this.GetAverageOverall(), ref nMin, ref nMax);

            // min
            if (this.minOverall != 0)
                this.minOverall = nMin <= this.minOverall ? nMin : this.minOverall;
            else
                this.minOverall = nMin;

            // max
            if (this.maxOverall != 0)
                this.maxOverall = this.maxOverall <= nMax ? nMax : this.maxOverall;
            else
                this.maxOverall = nMax;
        }
    }

    /// <summary>
    /// Averages the trade overall of the cards found but divides by the full count, so an ID with
    /// no card counts as 0. For example, 70, 80 and 90 give 80. Callers cast the result to int,
    /// which truncates it.
    /// </summary>
    private float GetAverageOverall()
    {
        float totalOverall = 0;
        for (int i = 0; i < m_nTradeSelectInven.Count; ++i)
        {
            var pb = Manage.Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (pb != null)
            {
                totalOverall += GetTradeOverall(pb);
            }
        }
        return totalOverall / m_nTradeSelectInven.Count;
    }

    /// <summary>
    /// Pitchers are rated by pitcher overall and everyone else by batter overall, both with bonus
    /// flags 0 and 1 set.
    /// </summary>
    private int GetTradeOverall(PlayerBase pb)
    {
        Bit32Flag bonus;
        bonus = new Bit32Flag();
        bonus.Active(0);
        bonus.Active(1);
        return pb.isPitcher ? pb.playerStatus.GetPitcherOverall(bonus) : pb.playerStatus.GetBatterOverall(bonus);
    }

    /// <summary>
    /// Sums a table point per card kind, not the overall; IDs with no card add nothing.
    /// </summary>
    private int GetTotalOverallPoint()
    {
        int totalOverallPoint = 0;

        for (int i = 0; i < m_nTradeSelectInven.Count; ++i)
        {
            var pb = Manage.Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (pb != null)
            {
                totalOverallPoint += ManageTradePlayerPointTBL.GetPlayerPoint(pb.cardKind);
            }
        }

        return totalOverallPoint;
    }

    /// <summary>
    /// One offer per three selected cards, rounded down: 8 cards give 2, and 2 cards give 0.
    /// </summary>
    private int GetSuggestCnt()
    {
        return m_nTradeSelectInven.Count / 3;
    }

    /// <summary>
    /// Hands the stored offers and the select and re-offer handlers to the UI. SetSuggestList must
    /// run first, or lstSuggestData is null.
    /// </summary>
    public void SetActive_SuggestUI(bool active, bool reoffer = false)
    {
        uiTradeScene.SetActive_SuggestUI(active, lstSuggestData, OnClick_Trade_Select, OnClick_Trade_ReOffer, reoffer);
    }

    public void SetSuggestList(List<TradeSuggestData> lstData)
    {
        this.lstSuggestData = lstData;
    }

    /// <summary>
    /// Copies the chosen cardMgr list into lstSort and sorts that copy, so the cardMgr list's order
    /// is not touched. Every call returns the same lstSort instance, which the next call
    /// overwrites.
    /// </summary>
    private List<PlayerBase> GetPlayerList(TeamManage.PlayerUpgrade.PositionFilterType filterType)
    {
        List<PlayerBase> lstPlayer = null;

        switch (filterType)
        {
            case TeamManage.PlayerUpgrade.PositionFilterType.PosAll:
                lstPlayer = this.cardMgr.GetNonRosterPlayers(); break;
            case TeamManage.PlayerUpgrade.PositionFilterType.PosBatter:
                lstPlayer = this.cardMgr.GetNonRosterBatters(); break;
            case TeamManage.PlayerUpgrade.PositionFilterType.PosPitcher:
                lstPlayer = this.cardMgr.GetNonRosterPitchers(); break;
        }

        this.lstSort.Clear();
        for (var i = 0; i < lstPlayer.Count; ++i)
        {
            this.lstSort.Add(lstPlayer[i]);
        }
        this.SortPlayerList(this.sortType, ref this.lstSort);

        return this.lstSort;
    }

    private PlayerSortType sortType = PlayerSortType.LowOverall;
    private PositionFilterType filterType;
    private List<PlayerBase> lstSort = new List<PlayerBase>();
    /// <summary>
    /// Sorts in place; High and Old reuse the ascending comparers and then reverse the list.
    /// Returns true for an unhandled type, leaving the list unsorted, and false otherwise.
    /// </summary>
    private bool SortPlayerList(PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch (type)
        {
            case PlayerSortType.HighOverall:
                lst.Sort(Manage.Utility.CompareByOverRall); lst.Reverse(); break;
            case PlayerSortType.LowOverall:
                lst.Sort(Manage.Utility.CompareByOverRall); break;
            case PlayerSortType.NewPlayer:
                lst.Sort(Manage.Utility.CompareByUniqueID); break;
            case PlayerSortType.OldPlayer:
                lst.Sort(Manage.Utility.CompareByUniqueID); lst.Reverse(); break;
            default:
                return true;
        }
        return false;
    }

    /// <summary>
    /// After SelectCard, mirrors the change in the target list and refreshes the overall range, the
    /// offer count and the auto-select buttons. For -1 or 2 nothing else changes.
    /// </summary>
    public void OnClickCard(int nUniqueID)
    {
        int nResult = SelectCard(nUniqueID);
        switch (nResult)
        {
            case 0:
                uiTradeScene.Remove_TargetList(nUniqueID); break;
            case 1:
                uiTradeScene.Add_TargetList(nUniqueID); break;
            default:
                return;
        }

        // 오버롤 계산
        this.CalcOverall();

        // 정보 전달
        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);

    }

    public void OnClick_AutoSelectThree()
    {
        AutoSelect(3);
    }

    public void OnClick_AutoSelectSix()
    {
        AutoSelect(6);
    }

    public void OnClick_AutoSelectNine()
    {
        AutoSelect(9);
    }

    /// <summary>
    /// Empties the selection and resets the target list, the info panel (0 offers, range 0 to 0)
    /// and every roster card's selected mark; AutoSelect starts with this.
    /// </summary>
    public void OnClick_ClearSelectList()
    {
        if (null != m_nTradeSelectInven)
            m_nTradeSelectInven.Clear();

        uiTradeScene.Apply_TargetList(m_nTradeSelectInven);

        minOverall = 0;
        maxOverall = 0;
        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);

        uiTradeScene.SetSelectedAll_RosterList(false);
    }

    /// <summary>
    /// Opens the trade popup only when at least one offer is possible, meaning three or more cards.
    /// The popup's choices come back through OnClick_Trade.
    /// </summary>
    public void OnClick_TradeBtn()
    {
        if (0 < GetSuggestCnt())
        {
            uiTradeScene.OpenPopupUI(m_nTradeSelectInven.Count, GetSuggestCnt(), totalOverallPoint, (int)GetAverageOverall(), OnClick_Trade);
        }
    }

    /// <summary>
    /// Sends the four popup options together with the selected IDs.
    /// </summary>
    void OnClick_Trade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption)
    {
        sceneProtocol.OnSend_R_TEAMCARD_TRADE(offerUp, overallUp, leagueOption, divisionOption, m_nTradeSelectInven);
    }

    /// <summary>
    /// Sends the chosen offer's index narrowed to a byte.
    /// </summary>
    void OnClick_Trade_Select(int idx)
    {
        sceneProtocol.OnSend_R_TEAMCARD_TRADE_SELECT((byte)idx);
    }

    /// <summary>
    /// Cost of the pending re-offer, kept between opening the confirm box and its answer because
    /// the box's callback receives only the MsgID.
    /// </summary>
    int tempCost = 0;
    void OnClick_Trade_ReOffer(int offerCnt)
    {
        // Prices the re-offer at offerCnt - 1 when that is above 0, else at offerCnt: 3 gives the
        // cost for 2, 1 the cost for 1, and 0 the cost for 0.
        tempCost = ManageTradeCountTBL.GetReOfferCost(0 < offerCnt - 1 ? offerCnt - 1 : offerCnt);
        MessageBoxUI.Open(MsgType.OkCancel,
            OnSend_R_TEAMCARD_TRADE_REOFFER,
            NotiType.Notification,
            null,
            Manage.Utility.GetString(925719),
            null,
            null,
            -1,
            tempCost);
    }

    /// <summary>
    /// Runs on the confirm box's answer. On Ok it compares the player's point money with tempCost,
    /// shows a message and stops if it falls short, and otherwise sends the re-offer request.
    /// </summary>
    private void OnSend_R_TEAMCARD_TRADE_REOFFER(MsgID msg)
    {
        if (msg == MsgID.Ok)
        {
            long curPoint = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);

            // 소지금 체크
            if (curPoint < tempCost)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(925733));
                return;
            }

            sceneProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(0);
        }
    }

    /// <summary>
    /// Refetches the roster for the new position filter, keeping the current sort and the selection
    /// marks.
    /// </summary>
    public void OnClick_Filter(int type)
    {
        this.filterType = (PositionFilterType)type;
        uiTradeScene.Apply_RosterList(GetPlayerList(filterType), m_nTradeSelectInven);
    }

    /// <summary>
    /// Re-sorts lstSort without refetching, so the current filter stays in force.
    /// </summary>
    public void OnClick_Sort(int type)
    {
        this.sortType = (PlayerSortType)type;
        SortPlayerList(this.sortType, ref this.lstSort);
        uiTradeScene.Apply_RosterList(this.lstSort, m_nTradeSelectInven);
    }

    /// <summary>
    /// Opens the detail box only for an ID that cardMgr can find.
    /// </summary>
    void OnClickPlayerDetail(int uID)
    {
        PlayerBase pb = this.cardMgr.FindCard(uID);
        if (null != pb)
        {
            PlayerDetailBoxUI ui = PlayerDetailBoxUI.Open(uID, true, (byte)1, PlayerDetailBoxUI.Type.Defalut, 63);
            if (null != ui)
            {
            }
        }
    }

    void OnClickScout()
    {
        AppScene.Load(SceneType.PlayerRecruitScene, true);
    }

    void OnClickShop()
    {
        ShopPopUp.Open(0, 0);
    }

    /// <summary>
    /// Ascending by overall; AutoSelect uses it to pick the lowest cards first.
    /// </summary>
    public class PlayerBaseOverallCompare : IComparer<PlayerBase>
    {
        public int Compare(PlayerBase a, PlayerBase b)
        {
            return a.overall.CompareTo(b.overall);
        }
    }

    /// <summary>
    /// Orders card IDs by their card's overall, highest first, looking both cards up on each
    /// comparison.
    /// </summary>
    public class PlayerOverallCompare : IComparer<int>
    {
        public int Compare(int x, int y)
        {
            PlayerBase a = Manage.Utility.FindPlayerCard(x);
            PlayerBase b = Manage.Utility.FindPlayerCard(y);

            return b.overall.CompareTo(a.overall);
        }
    }
}

/*
 * Gathers the trade screen's child panels (roster list, target list, sort bar, info panel, suggest
 * panel and guide group) behind one surface that the scene calls. Write-only properties route the
 * scene's callbacks straight into those panels. The Apply and Set methods forward data, turning
 * selected card IDs into player cards where a panel needs them. Init copies onDetailRosterList and
 * onDetailTargetList into the lists, so it must run after those two are set.
 */
using UnityEngine;
using TeamManage.PlayerUpgrade;

public class PlayerTradeSceneUI : UIBase
{
    public delegate bool dgOnIsEvent();
    public dgOnIsEvent onBackScene;

    [SerializeField]
    private PlayerTradeRosterListUI rosterLst;
    [SerializeField]
    private PlayerTradeTargetListUI targetLst;
    [SerializeField]
    private PlayerTradeSortUI sort;
    [SerializeField]
    private PlayerTradeInfoUI info;
    [SerializeField]
    private PlayerTradeSuggestUI suggest;
    [SerializeField]
    private GameObject goGuideGroup;

    public dgOnUIEventArg1 onDetailRosterList;
    public dgOnUIEventArg1 onDetailTargetList;

    public dgOnUIEvent onClickAction;

    /// <summary>
    /// Sets up the lists, the sort bar and the info panel and shows them. The suggest panel is only
    /// initialized; its visibility is left to SetActive_SuggestUI.
    /// </summary>
    public override void Init()
    {
        if (null != rosterLst)
        {
            rosterLst.dgOnDetail = onDetailRosterList;
            rosterLst.Init();
        }

        if (null != targetLst)
        {
            targetLst.dgOnDetail = onDetailTargetList;
            targetLst.Init();
            targetLst.Setup();
        }

        if (null != sort)
            sort.Init();

        if (null != info)
            info.Init();

        if (null != rosterLst)
            UIUtil.SetActive(rosterLst, true);

        if (null != targetLst)
            UIUtil.SetActive(targetLst, true);

        if (null != sort)
            UIUtil.SetActive(sort, true);

        if (null != info)
            UIUtil.SetActive(info, true);

        if (null != suggest)
            suggest.Init();
    }

    /// <summary>
    /// Resets the same four panels that Init shows; the suggest panel is not cleared here.
    /// </summary>
    public override void Clear()
    {
        if (null != rosterLst)
            rosterLst.Clear();

        if (null != targetLst)
            targetLst.Clear();

        if (null != sort)
            sort.Clear();

        if (null != info)
            info.Clear();
    }

    public override bool Shuts()
    {
        return false;
    }

    public void OnClick_Back()
    {
        if (null != onBackScene)
        {
            onBackScene();
        }
    }

    /// <summary>
    /// Opens the trade popup with the offer count, total point and average overall; dg receives the
    /// options the player picks.
    /// </summary>
    public void OpenPopupUI(int regCnt, int offerCnt, int totalOverallPoint, int averageOvall, PlayerTradePopupUI.OnClickTrade dg)
    {
        PlayerTradePopupUI.Open(offerCnt, totalOverallPoint, averageOvall, dg);
    }

    /// <summary>
    /// Hiding returns at once; data and handlers reach the suggest panel only when it is being
    /// shown.
    /// </summary>
    public void SetActive_SuggestUI(bool active, System.Collections.Generic.List<TradeSuggestData> lstData = null, PlayerTradeSuggestUI.dgOnClickEventIndex dgselect = null, dgOnUIEventArg1 dgreoffer = null, bool reoffer = false)
    {
        suggest.SetActive(active);
        if (!active)
            return;

        suggest.Apply(lstData, dgselect, dgreoffer, reoffer);
    }

    /// <summary>
    /// Also sizes the auto-select buttons by the number of cards offered in the roster list.
    /// </summary>
    public void Apply_RosterList(System.Collections.Generic.List<PlayerBase> lst, System.Collections.Generic.List<int> lstSelectPlayer)
    {
        rosterLst.Apply(lst, lstSelectPlayer);
        targetLst.SetEnable_AutoSelectGroup(lst.Count);
    }

    /// <summary>
    /// true shows the roster's empty state and disables the sort and filter buttons; false does the
    /// reverse.
    /// </summary>
    public void SetEnableEmptyGroup(bool enable)
    {
        rosterLst.SetEnable(enable);
        sort.SetEnable(!enable);
    }

    public void SetSelected_RosterList(int uid, bool active)
    {
        rosterLst.SetSelected(uid, active);
    }

    public void SetSelectedAll_RosterList(bool active)
    {
        rosterLst.SetSelectedAll(active);
    }

    /// <summary>
    /// Looks up each ID in turn, so the target list keeps the selection's order. Each lookup result
    /// is added as it is.
    /// </summary>
    public void Apply_TargetList(System.Collections.Generic.List<int> lst)
    {
        System.Collections.Generic.List<PlayerBase> lstPlayer = new System.Collections.Generic.List<PlayerBase>();
        for (int i = 0; i < lst.Count; ++i)
        {
            lstPlayer.Add(Manage.Utility.FindPlayerCard(lst[i]));
        }
        targetLst.Apply(lstPlayer);
    }

    public void Add_TargetList(int uid)
    {
        targetLst.Add(Manage.Utility.FindPlayerCard(uid));
    }

    public void Remove_TargetList(int uid)
    {
        targetLst.Remove(uid);
    }

    public void SetActive_AutoSelectGroup(int selectCount)
    {
        targetLst.SetActive_AutoSelectGroup(selectCount);
    }

    public void Apply_Info(int suggestCnt, int minOverall, int maxOverall)
    {
        info.Apply(suggestCnt, minOverall, maxOverall);
    }

    public void Adjust(PlayerBase pb)
    {
        rosterLst.Adjust(pb);
    }
    public void SetActiveGuideGroup(bool isActive)
    {
        UIUtil.SetActive(goGuideGroup, isActive);
    }

    #region property
    /// <summary>
    /// These are setters only. The null-guarded ones drop the callback when their panel is not
    /// assigned.
    /// </summary>
    public CardUI.dgOnClickCard onClickCard_roster
    {
        set
        {
            if (null != rosterLst)
                rosterLst.dgOnClickCard = value;
        }
    }

    public CardUI.dgOnClickCard onClickCard_target
    {
        set
        {
            if (null != targetLst)
                targetLst.dgOnClickCard= value;
        }
    }

    public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectThree
    {
        set
        {
            if (null != targetLst)
                targetLst.onAutoSelect_Three = value;
        }
    }

    public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectSix
    {
        set
        {
            if (null != targetLst)
                targetLst.onAutoSelect_Six = value;
        }
    }

    public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectNine
    {
        set
        {
            if (null != targetLst)
                targetLst.onAutoSelect_Nine = value;
        }
    }

    public PlayerTradeTargetListUI.OnClearSelelctList onClick_ClearSelectList
    {
        set
        {
            if (null != targetLst)
                targetLst.onClearSelelctList = value;
        }
    }

    public PlayerTradeInfoUI.OnClickTradeBtn onClickTradeBtn
    {
        set
        {
            if (null != info)
                info.onClickTradeBtn = value;
        }
    }

    public dgOnUIEventArg1 onClickSort
    {
        set { sort.onClickSort = value; }
    }

    public dgOnUIEventArg1 onClickFilter
    {
        set { sort.onClickFilter = value; }
    }

    public dgOnUIEvent onSout
    {
        set { rosterLst.dgOnScout = value; }
    }

    public dgOnUIEvent onShop
    {
        set { rosterLst.dgOnShop = value; }
    }

    #endregion property
}

/*
 * Shows the player-piece exchange panel: a header with today's exchange count and the remaining
 * time, plus a pooled grid with one list item per entry in the PlayerPieceManager singleton's
 * player list. Apply reads that shared data, updates the header, sorts the list in place, returns
 * old items to the pool and builds a new item for each entry, then resets the scroll and grid
 * layout. Item clicks pass upward through the public delegates, so the owner has to assign them
 * before exchange or detail requests can reach it. Init must run before Apply, because it creates
 * the pool that ClearListItem and AddItem use.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPieceExchangeBoxUI : UIBase
{
    public dgOnUIEvent          onClickCard         = null;
    public dgOnClickExchange    onClickExchange     = null;
    public dgOnUIEvent          onClickExpandPiece  = null;
    public dgOnUIEventArg1      onPlayerDetail      = null;

    [SerializeField]
    UILabel                 label_Title                 = null;
    [SerializeField]
    UILabel                 label_TodayPieceTitle       = null;
    [SerializeField]
    UILabel                 label_TodayPiece            = null;
    [SerializeField]
    UILabel                 label_ExpireTimeTitle       = null;
    [SerializeField]
    UILabel                 label_ExpireTime            = null;
    [SerializeField]
    UILabel                 label_StaticInitTime        = null;
    [SerializeField]
    UILabel                 label_WarningDesc           = null;
    [SerializeField]
    UIScrollView            uiScrollView                = null;
    [SerializeField]
    UIGrid                  uiGrid                      = null;
    [SerializeField]
    UIBase                  prefab_ListItem             = null;
    [SerializeField]
    UIButton                button_ExpandPiece          = null;

    GameObjectPool  pool_ListItem           = null;

    #region Cache
    PlayerPieceManager playerPieceMgr       { get { return Singleton<PlayerPieceManager>.Inst; } }
    #endregion

    public override void Init()
    {
        base.Init();

        // The pool is built only on the first Init, so calling Init again reuses the same pool and
        // its items.
        if (pool_ListItem == null)
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 10, 1);

        SetDefaultUI();
    }
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// clear list item.
    /// </summary>
    private void ClearListItem()
    {
        // The grid is repositioned only when Remove returns true.
        if (pool_ListItem.Remove(uiGrid.gameObject) == true)
        {
            uiGrid.Reposition();
        }
    }

    /// <summary>
    /// set default ui info.
    /// </summary>
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, (int)GameStringTable.DataIndex.MainPR_Menu_Piece);     // 선수조각.
        UIUtil.SetLabel(label_ExpireTimeTitle, (int)GameStringTable.DataIndex.Shop_CardBonus); // 남은기간.
        UIUtil.SetLabel(label_TodayPieceTitle, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_Desc01); // 오늘 교환 가능.
        UIUtil.SetLabel(label_StaticInitTime, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_DescInit);   // 은퇴 선수는 매일 오전 9시에 변경됩니다.
        UIUtil.SetLabel(label_WarningDesc, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_DescWarning); // 오늘 교환 가능 개수는 \n하강랭크에 따라 변경 됩니다.
    }

    /// <summary>
    /// The manager's list only sets how many grid children are checked, starting at index 0. The
    /// first child whose SLOT_NO equals slotNo is returned, and null if none matches. Only slotNo
    /// takes part in the match.
    /// </summary>
    public PlayerPieceListItem FindPlayerPieceItem(byte slotNo, int playerUID, byte enchant)
    {
        int iIndex = 0;

        foreach (PlayerPiece.PiecePlayerInfo pSlot in playerPieceMgr.playerPieceData.pPlayerList)
        {
            PlayerPieceListItem pItem = uiGrid.GetChild(iIndex).GetComponent<PlayerPieceListItem>();
            if (pItem.SLOT_NO == slotNo)
            {
                return pItem;
            }

            ++iIndex;
        }

        return null;
    }

    // apply
    public void Apply()
    {
        PlayerPiece.PlayerPieceData pPlayerPiece = playerPieceMgr.playerPieceData;
        // With no data or no list, the panel keeps whatever it showed before.
        if (pPlayerPiece == null || pPlayerPiece.pPlayerList == null) return;

        SetTopGroupInfo(pPlayerPiece);
        // The sort changes the manager's shared list in place, so the item order and the index
        // passed to each item follow the sorted order.
        pPlayerPiece.SortPiecePlayerInfoList();

        // Old items go back to the pool before new ones are added, so repeated Apply calls do not
        // stack duplicate rows.
        ClearListItem();
        int iIndex = 0;
        foreach (PlayerPiece.PiecePlayerInfo playerInfo in pPlayerPiece.pPlayerList)
        {
            AddItem(playerInfo, iIndex);
            ++iIndex;
        }

        RefreshUI();
    }

    private void AddItem(PlayerPiece.PiecePlayerInfo data, int index)
    {
        GameObject goItem = pool_ListItem.AddChild(uiGrid.gameObject);
        if (goItem != null)
        {
            PlayerPieceListItem uiItem = goItem.GetComponent<PlayerPieceListItem>();
            if (uiItem != null)
            {
                uiItem.Apply(data, index);
                uiItem.onClickExchange = OnClickExchange;
                uiItem.onPlayerDetail = OnPlayerDetail;
                // The name ends in 0 for entries that can be exchanged now and 1 for the rest.
                uiItem.name = string.Format("PlayerPieceListItem_{0}", data.isExchangeActive ? 0 : 1);
            }
        }
    }

    private void RefreshUI()
    {
        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }

        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }

        // Scrolling is enabled only when the grid has more than four items. With four or fewer,
        // the scroll view stays disabled.
        uiScrollView.enabled = uiGrid.transform.childCount <= 4 ? false : true;
    }

    /// <summary>
    /// apply top group info.
    /// </summary>
    /// <param name="data"></param>
    private void SetTopGroupInfo(PlayerPiece.PlayerPieceData data)
    {
        UIUtil.SetLabel(label_TodayPieceTitle, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_Desc01);    // 오늘 교환 가능
        SetExpireTime(data.expireTime.remainTime);
        SetTodayPieceInfo();
    }

    public void SetTodayPieceInfo()
    {
        PlayerPiece.PlayerPieceData data = playerPieceMgr.playerPieceData;
        if (data == null || data.pPlayerList == null) return;

        // Shows "current/limit", where the limit is the base maximum plus the added amount. For
        // example, todayPiece 2, todayMaxPiece 5 and todayMaxAddPiece 3 give "2/8".
        UIUtil.SetLabel(label_TodayPiece, string.Format("{0}/{1}", data.todayPiece, data.todayMaxPiece + data.todayMaxAddPiece));
    }

    public void SetExpireTime(System.TimeSpan dt)
    {
        string strTime = string.Empty;
        // More than 24 total hours shows days, hours and minutes. Otherwise it shows hours,
        // minutes and seconds. For example, 30h15m gives Days 1, Hours 6, Minutes 15.
        if (dt.TotalHours > 24)
        {
            strTime = Manage.Utility.GetStringFormat((int)GameStringTable.DataIndex.Text_00411, dt.Days, dt.Hours, dt.Minutes);	// 00일 00시간 00분
        }
        else
        {
            strTime = Manage.Utility.GetStringFormat((int)GameStringTable.DataIndex.Text_00412, dt.Hours, dt.Minutes, dt.Seconds);	// 00시간 00분 00초
        }

        UIUtil.SetLabel(label_ExpireTime, strTime);
    }

    public void OnClickExchange(byte slotNo)
    {
        // The OK sound plays even when no handler is assigned.
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickExchange != null)
            onClickExchange(slotNo);
    }

    public void OnPlayerDetail(int id)
    {
        if (onPlayerDetail != null)
            onPlayerDetail(id);
    }

    public void OnClickExpandPiece()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickExpandPiece != null)
            onClickExpandPiece();
    }
}

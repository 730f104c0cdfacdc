/*
 * One of the lobby's side buttons. Apply chooses whether it shows the auction, scout or
 * player-piece summary, and each summary is read from its manager singleton. The summaries fill up
 * to four description rows by index. For the scout button, Update recomputes each dispatched
 * scouter's remaining time every frame from the lobby entry time. When any scouter reaches zero,
 * it is removed from the manager and the scout summary is rebuilt. Press and release recolour the
 * button, and each click handler reports its own fixed button type through onClickScene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 메인 사이드 (총3개) 생성.
public class PlayerRecruitLobbyItemUI : UIBase
{
    [SerializeField]
    UILabel         label_Title         = null;
    [SerializeField]
    UISprite        sprite_Background   = null;
    [SerializeField]
    UILabel[]       label_DescTitle     = null;
    [SerializeField]
    UILabel[]       label_Desc          = null;
    [SerializeField]
    GameObject      go_LockGroup        = null;
    [SerializeField]
    GameObject      go_EventGroup       = null;
    [SerializeField]
    NoticeMarkUI    ui_NoticeMark       = null;

    /// <summary>
    /// Max means no type has been applied yet, so Update does nothing until Apply sets a real type.
    /// </summary>
    PlayerRecruitLobbySceneUI.ButtonType btnType = PlayerRecruitLobbySceneUI.ButtonType.Max;

    public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }

    #region Cache
    AuctionManager          auctionMgr          { get { return Singleton<AuctionManager>.Inst; } }
    ScoutManager            scoutMgr            { get { return Singleton<ScoutManager>.Inst; } }
    PlayerPieceManager      PlayerPieceMgr      { get { return Singleton<PlayerPieceManager>.Inst; } }
    #endregion

    // Init
    public override void Init()
    {
        ResetDescInfo();
        SetLock(false);
    }

    // Update
    public void Update()
    {
        UpdateScouterTime();
    }

    // apply
    public void Apply(PlayerRecruitLobbySceneUI.ButtonType type)
    {        
        btnType = type;

        // A type outside the three cases only records btnType and leaves the display unchanged.
        switch (type)
        {
            case PlayerRecruitLobbySceneUI.ButtonType.Auction:
                SetAuction();               
                break;

            case PlayerRecruitLobbySceneUI.ButtonType.Scout:    
                SetScout();
                break;

            case PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece:
                SetPlayerPiece();
                break;
        }               
    }

    /// 경매.
    private void SetAuction()
    {
        SetTitle((int)GameStringTable.DataIndex.MainPR_Menu_Auction);                                                                       // 경매.
        // Row 0 shows the count against its maximum as "a/b".
        SetDescInfo(0, (int)GameStringTable.DataIndex.MainPR_Menu_Auction_ExpireTitle, string.Format("{0}/{1}", auctionMgr.lobbyInfo.btSell, auctionMgr.lobbyInfo.btSellMax));  // 오늘의 매물수.
        SetDescInfo(1, (int)GameStringTable.DataIndex.MainPR_Menu_Auction_OldPlayerTitle, auctionMgr.lobbyInfo.usSold.ToString());         // 신규 은퇴선수.      

        // The event group is shown when either the event percentage or the event sell value is
        // above zero.
        SetEvnetInfo(0 < auctionMgr.lobbyInfo.btEventPer || 0 < auctionMgr.lobbyInfo.btEventSell ? true : false);                          // 이벤트 정보.
    }

    /// 스카우트 영입.
    private void SetScout()
    {
        SetTitle((int)GameStringTable.DataIndex.MainPR_Menu_Span);                                                                      // 스카우트 영입.
        // Rows are hidden first, so rows from an earlier call do not stay visible when fewer
        // scouters are listed.
        ResetDescInfo();

        int iSortIndex = 0;
        // This sorts the manager's shared list in place. Update and RefreshScouterList then walk
        // the same order, so the row indexes stay matched to the same scouters.
        scoutMgr.lstLobbyScouter.Sort(new System.Comparison<Scouter>(scoutMgr.CompareByScoutKind));
        foreach (Scouter pSC in scoutMgr.lstLobbyScouter)   // 스카우터 파견 정보
        {
            if (null == pSC) continue;

            int nDescTitle = 0;
            // Each known kind maps to its own title string. Any other kind keeps title id 0.
            switch (pSC.btScoutKind)
            {
                // desc title
                case (byte)ScoutKind.Light:         nDescTitle = (int)GameStringTable.DataIndex.MainPR_Menu_Span_DescScout04; break;
                case (byte)ScoutKind.Live:          nDescTitle = (int)GameStringTable.DataIndex.MainPR_Menu_Span_DescScout03; break;
                case (byte)ScoutKind.MIC:           nDescTitle = (int)GameStringTable.DataIndex.MainPR_Menu_Span_DescScout02; break;
                case (byte)ScoutKind.Deluxe:        nDescTitle = (int)GameStringTable.DataIndex.MainPR_Menu_Span_DescScout01; break;
            }

            // calc timer
            TimeSpan dtConnect = System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[pSC.btScoutKind - 1];
            // The remaining time is the scouter's expire seconds minus the seconds since the lobby
            // entry time for its kind. The entry-time array is indexed by kind minus one. For
            // example, 600 expire seconds and 125 elapsed seconds give 475.
            int nRemTimer = pSC.nExpireSecond - (int)dtConnect.TotalSeconds;

            // set info
            SetDescInfo(iSortIndex, nDescTitle, string.Empty);
            // The row index counts only non-null scouters, in sorted order.
            SetScouterTimeInfo(iSortIndex, nRemTimer);

            iSortIndex++;
        }

        // With no dispatched scouters, row 2 shows the "no scouter" title.
        if (0 >= scoutMgr.lstLobbyScouter.Count)
        {
            SetDescInfo(2, (int)GameStringTable.DataIndex.MainPR_Menu_Span_DescScout05, string.Empty);	// 파견 스카우터 없음
        }

        bool bActiveEvent = false;
        if (scoutMgr.IsActiveScoutOptionEvent() ||          // 특수 영입 옵션 상승 이벤트.
            scoutMgr.IsActiveFreeEventByAllKind() ||        // 무료 영입 이벤트.
            scoutMgr.IsActiveScoutDispatchSaleByAllKind())  // 영입 파견 세일 이벤트.
        {
            bActiveEvent = true;
        }
        SetEvnetInfo(bActiveEvent);
    }
    
    /// 선수조각.
    private void SetPlayerPiece()
    {
        SetTitle((int)GameStringTable.DataIndex.MainPR_Menu_Piece);

        // An isEvent of 0 shows the lock group and hides the event mark. Otherwise, row 0 shows
        // today's exchange count and the event mark is shown.
        if (PlayerPieceMgr.pieceLobbyInfo.isEvent == 0)
        {
            SetLock(true);
            SetEvnetInfo(false);
        }
        else
        {
            SetDescInfo(0, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_Desc01, PlayerPieceMgr.pieceLobbyInfo.exchangeCount.ToString());
            SetEvnetInfo(true);
        }
    }

    // Title.
    private void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    // Desc.
    private void SetDescInfo(int index, int descTitleID, string desc)
    {
        // The index must be inside both label arrays. This call makes the row visible as well as
        // setting its text.
        UIUtil.SetActive(label_DescTitle[index], true);
        UIUtil.SetLabel(label_DescTitle[index], descTitleID);
        UIUtil.SetActive(label_Desc[index], true);
        UIUtil.SetLabel(label_Desc[index], desc);
    }

    // Desc.
    private void ResetDescInfo()
    {
        // This assumes each label array holds at least four entries.
        for (int i = 0; i < 4; i++)
        {
            UIUtil.SetActive(label_DescTitle[i], false);
            UIUtil.SetActive(label_Desc[i], false);
        }
    }

    // 이벤트 정보 활성화.
    private void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    // lock & unlock.
    private void SetLock(bool isActive)
    {
        UIUtil.SetActive(go_LockGroup, isActive);
    }

    // (스카우트 영입) 파견 스카우터 남은시간 갱신.
    private void UpdateScouterTime()
    {
        // Only the scout button has a timer to refresh.
        if (btnType != PlayerRecruitLobbySceneUI.ButtonType.Scout)
            return;

        int iSortIndex = 0;
        foreach (Scouter pSC in scoutMgr.lstLobbyScouter)   // 스카우터 파견 정보
        {
            if (null == pSC) continue;

            // calc timer
            TimeSpan dtConnect = System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[pSC.btScoutKind - 1];
            int nRemTimer = pSC.nExpireSecond - (int)dtConnect.TotalSeconds;

            // set info
            SetScouterTimeInfo(iSortIndex, nRemTimer);

            iSortIndex++;
        }

        // Runs after the labels are updated, so expired scouters show 00:00 for the frame in which
        // they are removed.
        RefreshScouterList();   // 시간 만료 스카우터는 삭제.
    }

    // (스카우트 영입) 파견 스카우터 남은시간.
    private void SetScouterTimeInfo(int index, int timer)
    {
        // A negative remaining time is clamped to 0, so the label never shows a negative time.
        if (timer <= 0)
            timer = 0;

        // Minutes are timer / 60 and seconds are timer % 60, each padded to two digits. For
        // example, 475 gives "07" and "55".
        UIUtil.SetLabel(label_Desc[index], Manage.Utility.GetStringFormat((int)GameStringTable.DataIndex.Text_00211, (timer / 60).ToString("D2")
                                                                            , (timer % 60).ToString("D2")));   // 남은 시간 00분 00초

    }

    // (스카우트 영입) 파견 스카우터 리스트 갱신.
    private void RefreshScouterList()
    {
        // Kinds are collected during the loop and removed after it, so the list is not changed by
        // the removal calls while it is being enumerated.
        List<byte> listErase = new List<byte>();
        foreach (Scouter pSC in scoutMgr.lstLobbyScouter)   // 스카우터 파견 정보
        {
            if (null != pSC)
            {
                // calc timer
                TimeSpan dtConnect = System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[pSC.btScoutKind - 1];
                int nRemTimer = pSC.nExpireSecond - (int)dtConnect.TotalSeconds;

                // set info
                if (0 >= nRemTimer)
                    listErase.Add(pSC.btScoutKind);
            }
        }

        for (int i = 0; i < listErase.Count; i++)
            scoutMgr.RemoveLobbyScouterInfo(listErase[i]);

        // The scout summary is rebuilt only when something was removed, so the rows close up over
        // the removed scouters.
        if (0 < listErase.Count)
        {
            SetScout();
        }
    }

    /// ui change
    // (Mouse click Event) change ui by mouse event.
    void RefreshUIByMouseClickEvent(bool isPress)
    {
        // The background sprite uses suffix 3 while pressed and 2 when released.
        UIUtil.SetSprite(sprite_Background, string.Format("PATTERN_00{0}", isPress ? 3 : 2));
        label_Title.color = (Color)(isPress ? CustomColor.Color_07 : CustomColor.Color_08);

        // Recolours all four description rows, so both label arrays need at least four entries.
        for (int i = 0; i < 4; ++i)
        {
            label_DescTitle[i].color = (Color)(isPress ? CustomColor.Color_07 : CustomColor.Color_10);
            label_Desc[i].color = (Color)(isPress ? CustomColor.Color_07 : CustomColor.Color_19);
        }
    }

    public void OnPress()   { RefreshUIByMouseClickEvent(true); }
    public void OnRelease() { RefreshUIByMouseClickEvent(false); }

    /// <summary>
    /// Each click handler plays the OK sound and reports its own fixed type, whatever btnType
    /// holds.
    /// </summary>
    public void OnAuction()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickScene != null)
            onClickScene(PlayerRecruitLobbySceneUI.ButtonType.Auction);

    }
    public void OnScout()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickScene != null)
            onClickScene(PlayerRecruitLobbySceneUI.ButtonType.Scout);

    }
    public void OnPlayerPiece()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickScene != null)
            onClickScene(PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece);
    }
}

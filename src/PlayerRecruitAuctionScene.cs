/*
 * Drives the auction screen's three tabs. ChangeState resets the selection and asks the server for
 * data. The server-response methods store results in lstShowGoods, lstShowCards and lstListing and
 * draw them through auctionSceneUI. The click handlers map row indexes back to those same lists to
 * send follow-up requests. Selection state lives in auctionMgr: recruitInfo.selectInfo holds the
 * player being viewed and registUID the card being registered, and both are cleared on every tab
 * change.
 */
using UnityEngine;
using System.Collections.Generic;
using Auction;
using PlayerRecruit;

/// <summary>
/// 거래소: 전체 매물과 관심 선수는 선수별 기준가로 보이고, 선수를 고르면 1주일 시세와 강화 단계별 매물이 와서
/// 매물을 산다. 판매 등록 탭에서는 내 카드를 골라 시세를 보고 등록한다.
/// </summary>
public class PlayerRecruitAuctionScene : PlayerRecruitSubScene
{
    PlayerRecruitAuctionSceneUI auctionSceneUI = null;

    public AuctionState currStat { get; private set; }

    /// <summary>
    /// 목록에 보이는 것: 전체/관심 탭은 기준가, 등록 탭은 내 카드
    /// </summary>
    List<DefaultInfo> lstShowGoods = new List<DefaultInfo>();
    /// <summary>
    /// Indexes match the rows added in Refresh, so a row index reported by the UI picks the same
    /// card.
    /// </summary>
    List<PlayerBase> lstShowCards = new List<PlayerBase>();

    /// <summary>
    /// 고른 선수의 강화 단계별 매물
    /// </summary>
    List<DefaultInfo> lstListing = new List<DefaultInfo>();

    public PlayerRecruitAuctionScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base(root, PlayerRecruitSubScene.Type.Auction, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        // Handlers are wired on every Enter, because Exit drops the UI reference.
        auctionSceneUI = sceneUI.ActivePlayerRecruitAuctionUI();
        if (auctionSceneUI != null)
        {
            auctionSceneUI.onClickTab = OnClickTab;
            auctionSceneUI.onClickGoods = OnClickGoods;
            auctionSceneUI.onClickListing = OnClickListing;
            auctionSceneUI.onClickFavorite = OnClickFavorite;
            auctionSceneUI.onClickRegist = OnClickRegist;
            auctionSceneUI.onClickRecord = OnClickRecord;
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_Menu_Auction));	// 거래소

        ChangeState(AuctionState.Main);
        sceneProtocol.OnSend_R_AUCTION_REGIST_COUNT();
    }

    public override void Exit()
    {
        auctionSceneUI = null;
        sceneUI.InactivePlayerRecruitAuctionUI();
        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        sceneMgr.Change(Type.Lobby, true);
        return true;
    }

    /// <summary>
    /// 탭을 바꾼다 (같은 탭이면 다시 받는다). 다른 화면에서 찾아 온 선수가 있으면 전체 목록 대신 그 선수만 본다.
    /// </summary>
    public void ChangeState(AuctionState stat)
    {
        currStat = stat;
        // Dropping the selected player and the register card means OnClickRegist sends nothing,
        // and no selected-player info is shown until a row is chosen on the new tab.
        lstListing.Clear();
        auctionMgr.recruitInfo.selectInfo = null;
        auctionMgr.registUID = 0;
        if (auctionSceneUI != null)
            auctionSceneUI.ApplyState(stat);

        switch (stat)
        {
        case AuctionState.Main:
            // When recruitInfo already holds player IDs, only their base prices are fetched;
            // otherwise the full initial list is requested.
            if (0 < auctionMgr.recruitInfo.lstPlayerID.Count)
                sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
            else
                sceneProtocol.OnSend_R_AUCTION_INITIAL_LIST();
            break;
        case AuctionState.Favorite:
            if (0 < auctionMgr.favoriteInfo.lstPlayerID.Count)
                sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.favoriteInfo.lstPlayerID);
            else
            {
                // With no favorites there is nothing to ask the server, so the old sorted list is
                // emptied and drawn as empty right away.
                auctionMgr.favoriteInfo.lstSortByPrice.Clear();
                Refresh();
            }
            break;
        case AuctionState.Regist:
            // The register tab lists local cards only and needs no request.
            Refresh();
            break;
        }
    }

    #region 서버 응답

    /// <summary>
    /// 매물이 있는 선수 목록이 왔다: 기준가를 받는다.
    /// </summary>
    public void ApplyValueList()
    {
        // Follows the same rule as the Main tab in ChangeState: base prices are fetched when IDs
        // exist, otherwise an empty list is drawn at once.
        if (0 < auctionMgr.recruitInfo.lstPlayerID.Count)
            sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
        else
        {
            auctionMgr.recruitInfo.lstSortByPrice.Clear();
            Refresh();
        }
    }

    /// <summary>
    /// 지금 탭의 목록을 다시 그린다.
    /// </summary>
    public void Refresh()
    {
        if (auctionSceneUI == null)
            return;

        auctionSceneUI.ClearGoodsList();
        lstShowGoods.Clear();
        lstShowCards.Clear();

        if (currStat == AuctionState.Regist)
        {
            lstShowCards.AddRange(cardMgr.GetNonRosterPlayers());
            for (int i = 0; i < lstShowCards.Count; i++)
            {
                PlayerBase pb = lstShowCards[i];
                // The description reads "+enchant overall"; for example, a card at enchant 3 with
                // overall 85 shows "+3 85".
                auctionSceneUI.AddGoods(i, pb.name, string.Format("+{0} {1}", pb.playerEnchant, pb.overall), pb.price);
            }
            auctionSceneUI.SetEmpty(0 == lstShowCards.Count);
            return;
        }

        // The Favorite tab reads favoriteInfo, and every other non-register tab reads recruitInfo.
        RecruitInfo info = currStat == AuctionState.Favorite ? auctionMgr.favoriteInfo : auctionMgr.recruitInfo;
        lstShowGoods.AddRange(info.lstSortByPrice);
        for (int i = 0; i < lstShowGoods.Count; i++)
        {
            DefaultInfo goods = lstShowGoods[i];
            // A temporary card is built only to get a display name. If that fails, the player ID
            // is shown instead, and "*" marks favorites.
            PlayerBase pb = PlayerFactory.BuildNewCard(goods.playerID, goods.enchant, 0);
            string name = (pb != null) ? pb.name : goods.playerID.ToString();
            string desc = auctionMgr.IsFavorite(goods.playerID) ? "*" : string.Empty;
            auctionSceneUI.AddGoods(i, name, desc, goods.price);
        }
        auctionSceneUI.SetEmpty(0 == lstShowGoods.Count);
    }

    /// <summary>
    /// 고른 선수의 1주일 시세 (전체/관심 탭)
    /// </summary>
    public void ApplyPlayerInfo(DefaultInfo selectInfo, WeeklyPrice weeklyData)
    {
        if (auctionSceneUI == null || selectInfo == null)
            return;
        PlayerBase pb = PlayerFactory.BuildNewCard(selectInfo.playerID, selectInfo.enchant, 0);
        auctionSceneUI.ApplySelectInfo(pb != null ? pb.name : string.Empty, weeklyData);
    }

    /// <summary>
    /// 등록하려고 고른 카드의 1주일 시세: 이제 등록할 수 있다.
    /// </summary>
    public void ApplyRegistPlayerInfo(int uID, WeeklyPrice weeklyData)
    {
        if (auctionSceneUI == null)
            return;
        PlayerBase pb = cardMgr.FindCard(uID);
        auctionSceneUI.ApplySelectInfo(pb != null ? pb.name : string.Empty, weeklyData);
        // Regist is enabled only when the card is still found among the user's cards.
        auctionSceneUI.EnableRegist(pb != null);
    }

    /// <summary>
    /// 고른 선수의 강화 단계별 매물과 시세
    /// </summary>
    public void ApplyGoodsAndPlayerInfo(List<DefaultInfo> lstInfo, WeeklyPrice weeklyInfo)
    {
        lstListing.Clear();
        lstListing.AddRange(lstInfo);

        if (auctionSceneUI == null)
            return;

        auctionSceneUI.ClearListingList();
        for (int i = 0; i < lstListing.Count; i++)
        {
            DefaultInfo info = lstListing[i];
            PlayerBase pb = PlayerFactory.BuildNewCard(info.playerID, info.enchant, 0);
            // The row name is "name +enchant", for example "Name +3"; rows with a count of 0 are
            // added as unselectable by the UI.
            string name = string.Format("{0} +{1}", pb != null ? pb.name : info.playerID.ToString(), info.enchant);
            auctionSceneUI.AddListing(i, name, info.count, info.price);
        }

        // Selection info is shown only while a player is still selected. A reply that arrives
        // after a tab change fills the listing but leaves the name and prices blank.
        DefaultInfo select = auctionMgr.recruitInfo.selectInfo;
        if (select != null)
            ApplyPlayerInfo(select, weeklyInfo);
    }

    /// <summary>
    /// 샀다: 그 선수의 매물을 다시 받는다.
    /// </summary>
    public void RefreshGoodsList(int playerID)
    {
        DefaultInfo select = auctionMgr.recruitInfo.selectInfo;
        // Re-fetches only when the bought player is still the one selected; otherwise this method
        // does nothing with the purchase.
        if (select != null && select.playerID == playerID)
            sceneProtocol.OnSend_R_AUCTION_GOODS_GRAPH(select.playerID, select.enchant);
    }

    public void AdjustRegistCount(int count, int max)
    {
        if (auctionSceneUI != null)
            auctionSceneUI.ApplyRegistCount(count, max);

        // 등록했으면 카드가 빠졌다.
        if (currStat == AuctionState.Regist)
            Refresh();
    }

    #endregion

    #region UI

    void OnClickTab(int stat)
    {
        ChangeState((AuctionState)stat);
    }

    void OnClickGoods(int index)
    {
        // On the register tab the index points into lstShowCards. The chosen card's uniqueID is
        // kept for OnClickRegist, and its weekly price is requested.
        if (currStat == AuctionState.Regist)
        {
            if (index < 0 || lstShowCards.Count <= index)
                return;
            PlayerBase pb = lstShowCards[index];
            auctionMgr.registUID = pb.uniqueID;
            sceneProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(pb.playerID, pb.playerEnchant);
            return;
        }

        if (index < 0 || lstShowGoods.Count <= index)
            return;
        DefaultInfo goods = lstShowGoods[index];
        // Even on the Favorite tab the choice is stored in recruitInfo.selectInfo, which
        // RefreshGoodsList, ApplyGoodsAndPlayerInfo and OnClickFavorite all read.
        auctionMgr.recruitInfo.selectInfo = goods;
        sceneProtocol.OnSend_R_AUCTION_GOODS_GRAPH(goods.playerID, goods.enchant);
    }

    /// <summary>
    /// 매물 하나를 산다 (골드가 모자라면 안내만).
    /// </summary>
    void OnClickListing(int index)
    {
        if (index < 0 || lstListing.Count <= index)
            return;
        DefaultInfo info = lstListing[index];
        // Rows with nothing left to buy are ignored before the money check.
        if (info.count <= 0)
            return;
        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, info.price, null))
            return;
        sceneProtocol.OnSend_R_AUCTION_BUY(info);
    }

    void OnClickFavorite()
    {
        DefaultInfo select = auctionMgr.recruitInfo.selectInfo;
        if (select != null)
            Auction.App.Utility.ApplyFavoritePlayer(select.playerID);
    }

    void OnClickRegist()
    {
        // registUID is 0 after every tab change, so a card must first be picked on the register
        // tab.
        if (0 < auctionMgr.registUID)
            sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(auctionMgr.registUID);
    }

    void OnClickRecord()
    {
        // The popup opens before the register and buy histories are requested.
        AuctionRecruitRegistPopupUI.Open();
        sceneProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
        sceneProtocol.OnSend_R_AUCTION_BUY_HISTORY();
    }

    #endregion
}

/*
 * Shows the auction history popup with two lists: the user's sale registrations with their state
 * and price, and the user's purchases. Open builds both lists from AuctionManager's records, while
 * Refresh and RefreshRecruit redraw one list only while the popup is active. Clicking a
 * registration row stores it in selectInfo, and ApplySelect turns the receive, retrieve,
 * reregister and time sale buttons on or off from that selection. Button handlers send requests
 * through the current PlayerRecruitScene's protocol and do nothing when the scene is not a
 * PlayerRecruitScene.
 */
using UnityEngine;
using System.Collections.Generic;
using Auction;

/// <summary>
/// 거래소 기록 창: 판매 등록 기록 (Regist_번호; 판매 완료는 대금 받기, 유찰은 회수/재등록/타임세일) 과
/// 구매 기록 (Buy_번호).
/// </summary>
public class AuctionRecruitRegistPopupUI : UIBase
{
    [SerializeField]
    PlayerRecruitListUI uiRegistList        = null;
    [SerializeField]
    PlayerRecruitListUI uiBuyList           = null;
    [SerializeField]
    UILabel             label_Select        = null;
    [SerializeField]
    UIButton            button_Receive      = null;
    [SerializeField]
    UIButton            button_Retrieve     = null;
    [SerializeField]
    UIButton            button_Reregist     = null;
    [SerializeField]
    UIButton            button_EventSell    = null;
    [SerializeField]
    UIButton            button_Close        = null;

    /// <summary>
    /// The registration the user picked, or null; it is looked up again by trade number on each
    /// redraw, so it points at the current record object.
    /// </summary>
    DefaultRegistInfo   selectInfo          = null;

    static AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

    /// <summary>
    /// Null unless the active scene is a PlayerRecruitScene, so every send below checks it first.
    /// </summary>
    static PlayerRecruitSceneProtocol sceneProtocol
    {
        get
        {
            PlayerRecruitScene scene = AppScene.scene as PlayerRecruitScene;
            return (scene != null) ? scene.sceneProtocol : null;
        }
    }

    public static AuctionRecruitRegistPopupUI Open()
    {
        AuctionRecruitRegistPopupUI ui = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopupUI"));
        if (ui != null)
        {
            ui.ApplyRegist();
            ui.ApplyRecruit();
        }
        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI);
    }

    /// <summary>
    /// 등록 기록이 바뀌었다 (창이 열려 있을 때만 다시 그린다).
    /// </summary>
    public static void Refresh()
    {
        if (!MainUI.IsActiveUI(UI.AuctionRecruitRegistPopupUI))
            return;
        AuctionRecruitRegistPopupUI ui = MainUI.GetUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI);
        if (ui != null)
            ui.ApplyRegist();
    }

    public static void RefreshRecruit()
    {
        if (!MainUI.IsActiveUI(UI.AuctionRecruitRegistPopupUI))
            return;
        AuctionRecruitRegistPopupUI ui = MainUI.GetUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI);
        if (ui != null)
            ui.ApplyRecruit();
    }

    public override void Init()
    {
        base.Init();

        // Only the registration list reports clicks; the purchase list is display only.
        uiRegistList.Init(gameObject, "Regist");
        uiRegistList.onClickItem = OnClickRegistItem;
        uiBuyList.Init(gameObject, "Buy");

        if (button_Receive != null) EventDelegate.Add(button_Receive.onClick, OnClickReceive);
        if (button_Retrieve != null) EventDelegate.Add(button_Retrieve.onClick, OnClickRetrieve);
        if (button_Reregist != null) EventDelegate.Add(button_Reregist.onClick, OnClickReregist);
        if (button_EventSell != null) EventDelegate.Add(button_EventSell.onClick, OnClickEventSell);
        if (button_Close != null) EventDelegate.Add(button_Close.onClick, OnClickClose);
    }

    static string GetName(DefaultInfo info)
    {
        // Builds a card only to read its name; if that fails the player ID is shown instead, e.g.
        // player 1234 at enchant 3 reads "1234 +3".
        PlayerBase pb = PlayerFactory.BuildNewCard(info.playerID, info.enchant, 0);
        return string.Format("{0} +{1}", pb != null ? pb.name : info.playerID.ToString(), info.enchant);
    }

    static int GetStateStringID(AuctionRegistState stat)
    {
        // Any state other than Sold or Failed shows as on sale.
        switch (stat)
        {
            case AuctionRegistState.Sold: return 933093;    // 판매 완료
            case AuctionRegistState.Failed: return 933094;  // 유찰
        }
        return 933095;                                      // 판매중
    }

    void ApplyRegist()
    {
        uiRegistList.Clear();
        List<DefaultRegistInfo> lst = auctionMgr.registRecord.lstRecordInfo;
        for (int i = 0; i < lst.Count; i++)
            uiRegistList.Add(i, GetName(lst[i].defInfo), Manage.Utility.GetString(GetStateStringID(lst[i].stat)), Manage.Utility.GetMoneyText(lst[i].defInfo.price));

        // The list index is not kept across redraws; the selection is found again by trade number,
        // and becomes null if that trade is gone from the record.
        if (selectInfo != null)
            selectInfo = auctionMgr.registRecord.Find(selectInfo.defInfo.tradeNo);
        ApplySelect();
    }

    void ApplyRecruit()
    {
        uiBuyList.Clear();
        List<DefaultInfo> lst = auctionMgr.recruitRecord.lstRecordInfo;
        for (int i = 0; i < lst.Count; i++)
            uiBuyList.Add(i, GetName(lst[i]), string.Empty, Manage.Utility.GetMoneyText(lst[i].price), false);
    }

    /// <summary>
    /// 판매 완료가 있으면 대금 받기, 고른 기록이 유찰이면 회수/재등록 (타임세일 대상이면 타임세일도) 을 켠다.
    /// </summary>
    void ApplySelect()
    {
        bool isFailed = selectInfo != null && selectInfo.stat == AuctionRegistState.Failed;
        UIUtil.SetLabel(label_Select, selectInfo != null ? GetName(selectInfo.defInfo) : string.Empty);
        // Receive depends only on whether any sold trade exists, not on the selection, so it can
        // be on with nothing selected.
        UIUtil.SetButton(button_Receive, 0 < auctionMgr.GetSoldTradeNoList().Count);
        UIUtil.SetButton(button_Retrieve, isFailed);
        UIUtil.SetButton(button_Reregist, isFailed);
        // Time sale needs both the selected failed record and the auction's registInfo to have a
        // positive btEventSell; selectInfo is not null here because isFailed is checked first.
        UIUtil.SetButton(button_EventSell, isFailed && 0 < selectInfo.btEventSell && 0 < auctionMgr.registInfo.btEventSell);
    }

    void OnClickRegistItem(int index)
    {
        List<DefaultRegistInfo> lst = auctionMgr.registRecord.lstRecordInfo;
        // An out-of-range index clears the selection instead of throwing.
        selectInfo = (0 <= index && index < lst.Count) ? lst[index] : null;
        ApplySelect();
    }

    public void OnClickReceive()
    {
        // Every sold trade goes in one request, whichever row is selected.
        List<long> lstTradeNo = auctionMgr.GetSoldTradeNoList();
        if (0 < lstTradeNo.Count && sceneProtocol != null)
            sceneProtocol.OnSend_R_AUCTION_SOLD_RECV(lstTradeNo);
    }

    public void OnClickRetrieve()
    {
        // Sent only for a failed record, the same rule ApplySelect uses for the button.
        if (selectInfo != null && selectInfo.stat == AuctionRegistState.Failed && sceneProtocol != null)
            sceneProtocol.OnSend_R_AUCTION_SOLD_FAILED_RECV(selectInfo.defInfo.tradeNo);
    }

    public void OnClickReregist()
    {
        if (selectInfo != null && selectInfo.stat == AuctionRegistState.Failed && sceneProtocol != null)
            sceneProtocol.OnSend_R_AUCTION_REREGIST_INFO(selectInfo.defInfo.tradeNo);
    }

    /// <summary>
    /// 타임세일: 거래소가 사 주는 가격을 받아 보고 확인하면 판다.
    /// </summary>
    public void OnClickEventSell()
    {
        if (selectInfo == null || sceneProtocol == null)
            return;
        // The trade number is captured before the popup opens, so the confirm callback sells that
        // trade even if a redraw changes or clears selectInfo meanwhile.
        long tradeNo = selectInfo.defInfo.tradeNo;
        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_EventSell, (id) =>
        {
            if (id == MsgID.Ok && sceneProtocol != null)
                sceneProtocol.OnSend_R_AUCTION_EVENT_SELL(tradeNo);
        });
        // The info request is sent after the popup is opened; the sale itself is sent only when
        // the popup answers Ok.
        sceneProtocol.OnSend_R_AUCTION_EVENT_SELL_INFO(tradeNo);
    }

    public void OnClickClose()
    {
        Close();
    }
}

/*
 * Opens one confirmation popup for two purposes and reports the answer through the dgMsgInvoke
 * given to Open. Apply fills the title, description and price for the chosen Type. The piece
 * exchange reads its data at once from PlayerPieceManager. The event sale starts with OK disabled
 * and waits for Refresh to pass an EventSellInfo to ApplyInfo. type is remembered so that Refresh
 * fills only a popup of the same kind.
 */
using UnityEngine;

/// <summary>
/// 선수영입의 확인 창: 선수조각 교환 확인, 거래소 타임세일 (거래소가 사 주는 가격과 수수료) 확인.
/// 확인/취소는 Open 에 준 콜백으로 간다.
/// </summary>
public class PlayerRecruitCommonPopupUI : UIBase
{
    public enum Type
    {
        PlayerPiece_Exchange,
        Auction_EventSell,
    }

    [SerializeField]
    UILabel     label_Title     = null;
    [SerializeField]
    UILabel     label_Desc      = null;
    [SerializeField]
    UILabel     label_Price     = null;
    [SerializeField]
    UIButton    button_Ok       = null;
    [SerializeField]
    UIButton    button_Cancel   = null;

    Type        type;
    dgMsgInvoke onMsg           = null;

    public static PlayerRecruitCommonPopupUI Open(Type type, dgMsgInvoke onMsg)
    {
        PlayerRecruitCommonPopupUI ui = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc("PlayerRecruit/PlayerRecruitCommonPopupUI"));
        if (ui != null)
            ui.Apply(type, onMsg);
        return ui;
    }

    /// <summary>
    /// 서버 정보가 왔다 (타임세일 가격): 열려 있는 같은 종류의 창을 채운다.
    /// </summary>
    public static void Refresh(Type type, object info)
    {
        // Nothing happens if the popup is closed or open for another Type, so late replies are
        // dropped.
        if (!MainUI.IsActiveUI(UI.PlayerRecruitCommonPopupUI))
            return;
        PlayerRecruitCommonPopupUI ui = MainUI.GetUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI);
        if (ui != null && ui.type == type)
            ui.ApplyInfo(info);
    }

    public static void Close()
    {
        MainUI.InactiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI);
    }

    public override void Init()
    {
        base.Init();
        if (button_Ok != null) EventDelegate.Add(button_Ok.onClick, OnClickOk);
        if (button_Cancel != null) EventDelegate.Add(button_Cancel.onClick, OnClickCancel);
    }

    void Apply(Type type, dgMsgInvoke onMsg)
    {
        this.type = type;
        this.onMsg = onMsg;
        // The price text is cleared before each fill, and only branches that have a price set it
        // again.
        UIUtil.SetLabel(label_Price, string.Empty);

        switch (type)
        {
        case Type.PlayerPiece_Exchange:
            {
                UIUtil.SetLabel(label_Title, (int)GameStringTable.DataIndex.MainPR_Menu_Piece);
                PlayerPieceManager pieceMgr = Singleton<PlayerPieceManager>.Inst;
                // The selected slot number comes from PlayerPieceManager. Missing piece data or a
                // missing slot leaves the description empty and OK disabled.
                PlayerPiece.PiecePlayerInfo info = (pieceMgr.playerPieceData != null) ? pieceMgr.playerPieceData.FindPiecePlayer(pieceMgr.selectedPlayerPieceSlotNo) : null;
                PlayerBase pb = (info != null) ? PlayerFactory.BuildNewCard(info.playerUID, info.enchant, 0) : null;
                UIUtil.SetLabel(label_Desc, pb != null ? pb.name : string.Empty);
                if (info != null)
                    UIUtil.SetLabel(label_Price, string.Format("{0} / {1}", info.pExcInfo.havePiece, info.pExcInfo.needPiece));
                // OK is enabled only when the slot exists and its exchange is active.
                UIUtil.SetButton(button_Ok, info != null && info.isExchangeActive);
            }
            break;
        case Type.Auction_EventSell:
            UIUtil.SetLabel(label_Title, (int)GameStringTable.DataIndex.MainPR_Menu_Auction);
            UIUtil.SetLabel(label_Desc, string.Empty);
            // 가격이 오기 전에는 팔 수 없다.
            UIUtil.SetButton(button_Ok, false);
            break;
        }
    }

    void ApplyInfo(object info)
    {
        Auction.EventSellInfo sellInfo = info as Auction.EventSellInfo;
        // Ignores info for other types, or info of another class.
        if (type != Type.Auction_EventSell || sellInfo == null)
            return;

        PlayerBase pb = PlayerFactory.BuildNewCard(sellInfo.playerInfo.playerID, sellInfo.playerInfo.enchant, 0);
        UIUtil.SetLabel(label_Desc, pb != null ? string.Format("{0} +{1}", pb.name, sellInfo.playerInfo.enchant) : string.Empty);
        // 수수료 = 기본 + 할증
        UIUtil.SetLabel(label_Price, string.Format("{0} ({1}%)", Manage.Utility.GetMoneyText(sellInfo.priceScout), sellInfo.commisionBase + sellInfo.commisiionPer));
        UIUtil.SetButton(button_Ok, true);
    }

    public void OnClickOk()
    {
        // The callback is kept in a local so it survives Close and runs after the popup is gone.
        dgMsgInvoke msg = onMsg;
        Close();
        if (msg != null)
            msg(MsgID.Ok);
    }

    public void OnClickCancel()
    {
        dgMsgInvoke msg = onMsg;
        Close();
        if (msg != null)
            msg(MsgID.Cancel);
    }
}

/*
 * One row of the exchange list. It takes a piece entry, builds a player card from the entry's UID
 * and enchant, and fills the name, expected price, piece count and exchange button. The stored
 * entry is read by SLOT_NO and the exchange click, so Apply must run before either of them is
 * used. An exchange click reports the entry's slot number, and pressing the card reports a player
 * id through onPlayerDetail.
 */
using UnityEngine;

public class PlayerPieceListItem : UIBase
{
    public dgOnUIEvent          onClickCard         = null;
    public dgOnClickExchange    onClickExchange     = null;
    public dgOnUIEventArg1      onPlayerDetail      = null;

    [SerializeField]
    UILabel                 label_PieceName             = null;
    [SerializeField]
    UILabel                 label_AuctionPriceTitle     = null;
    [SerializeField]
    UILabel                 Label_AuctionPriceValue     = null;
    [SerializeField]
    UILabel                 label_PieceTitle            = null;
    [SerializeField]
    UILabel                 label_PieceCount            = null;
    [SerializeField]
    UIButton                button_Exchange             = null;
    [SerializeField]
    UILabel                 label_ExchangeTitle         = null;

    [SerializeField]
    GameObject              go_CardDummy                = null;
    [SerializeField]
    GameObject              prefab_SmallCard            = null;

    /// <summary>
    /// Set by Apply and null until then.
    /// </summary>
    PlayerPiece.PiecePlayerInfo piecePlayerInfo         = null;

    public byte SLOT_NO
    {
        get { return piecePlayerInfo.slotNo; }
    }


    public void Apply(PlayerPiece.PiecePlayerInfo info, int index = 0)
    {
        // A null entry leaves the row as it was.
        if (info == null) { return; }

        piecePlayerInfo = info;
        PlayerBase pb = PlayerFactory.BuildNewCard(piecePlayerInfo.playerUID, (int)piecePlayerInfo.enchant, 0);
        // If the card cannot be built, the row logs a warning, pauses the editor and returns
        // before any label is set. The new entry is still stored at that point.
        if (pb == null)
        {
            Debug.LogWarning("!---PLAYERBASE NULL---!");
            Debug.Break();
            return;
        }

        SetDefaultUI();
        SetPieceName(pb);
        SetPlayerCard(pb);

        // Rental cards show "0" followed by a coloured text instead of the auction price.
        SetPlayerPrice(piecePlayerInfo.auctionPrice, pb.isRentalCard);
        SetExchange();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_AuctionPriceTitle, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_Desc02);  // 오늘 예상가
        UIUtil.SetLabel(label_PieceTitle, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_Desc03);         // 선수 조각
    }

    private void SetPieceName(PlayerBase player)
    {
        string strName = string.Empty;
        if (player != null)
        {
            // Two lines: the card kind name on the first and the player name on the second.
            strName = string.Format("{0}\n{1}", Manage.Utility.GetKindNameKor(player.cardKind), player.name);
        }

        UIUtil.SetLabel(label_PieceName, strName);
    }

    private void SetPlayerCard(PlayerBase player)
    {
        CardUI uiCard = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_SmallCard);
        if (uiCard != null)
        {
            UIUtil.SetActive(uiCard, true);
            uiCard.Apply(player);
            // Card presses go through OnPlayerDetail, which forwards the id to this row's owner.
            uiCard.onPressEvent = OnPlayerDetail;
        }
    }

    private void SetExchange()
    {
        SetPieceCount();
        SetExchangeLabel();
        SetExchangeActive();
    }

    private void SetPieceCount()
    {
        // The count shows "have / need" in Color_07, whatever the exchange state is.
        UIUtil.SetLabel(label_PieceCount, string.Format("{0} / {1}", piecePlayerInfo.pExcInfo.havePiece, piecePlayerInfo.pExcInfo.needPiece), CustomColor.Color_07);
    }

    private UIColor GetColorByExchange()
    {
        return piecePlayerInfo.pExcInfo.IsExchangeActive ?
                CustomColor.Color_07 : CustomColor.Color_10;
    }

    private void SetExchangeActive()
    {
        // The button's enabled state follows IsExchangeActive.
        UIUtil.SetButton(button_Exchange, piecePlayerInfo.pExcInfo.IsExchangeActive);
    }

    private void SetExchangeLabel()
    {
        // The text and colour switch together: the first text in Color_07 when an exchange is
        // possible, the second in Color_10 when it is not.
        if (piecePlayerInfo.pExcInfo.IsExchangeActive)
        {
            UIUtil.SetLabel(label_ExchangeTitle, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_DescCard, CustomColor.Color_07);
        }
        else
        {
            UIUtil.SetLabel(label_ExchangeTitle, (int)GameStringTable.DataIndex.MainPR_Menu_Piece_DescCard2, CustomColor.Color_10);
        }
    }

    private void SetPlayerPrice(long playerPrice, bool bRecharter)
    {
        UIUtil.SetLabel(Label_AuctionPriceValue, bRecharter ? "0 " + CustomColor.Color_14.ToString((int)GameStringTable.DataIndex.Auction_Recharter_1) : Manage.Utility.GetMoneyText(playerPrice) );
    }

    public void OnClickExChange()
    {
        // Reports the stored entry's slot number, so this needs Apply to have run first.
        if (onClickExchange != null)
            onClickExchange(piecePlayerInfo.slotNo);
    }

    public void OnPlayerDetail(int id)
    {
        if (onPlayerDetail != null)
            onPlayerDetail(id);
    }
}

/*
 * Forwards the player-piece screen's events to the scene and redraws the exchange box on request.
 * Clicks from the box (exchange, expand, player detail) and from the screen's own back and expand
 * buttons all go through public handlers, which call the matching delegate when it is set. As a
 * result, both expand buttons reach the same onClickExpandPiece.
 */
using UnityEngine;

/// <summary>
/// 선수조각 화면: 교환 상자(PlayerPieceExchangeBoxUI) 와 뒤로 가기, 오늘 조각 수 늘리기 버튼.
/// </summary>
public class PlayerRecruitPlayerPieceSceneUI : UIBase
{
    [SerializeField]
    PlayerPieceExchangeBoxUI    uiExchangeBox       = null;
    [SerializeField]
    UIButton                    button_Back         = null;
    [SerializeField]
    UIButton                    button_ExpandPiece  = null;

    public dgOnClickEvent       onClickBack         { get; set; }
    public dgOnClickExchange    onClickExchange     { get; set; }
    public dgOnUIEvent          onClickExpandPiece  { get; set; }
    public dgOnUIEventArg1      onPlayerDetail      { get; set; }

    public override void Init()
    {
        base.Init();

        if (uiExchangeBox != null)
        {
            // The box's callbacks are wired after its own Init.
            uiExchangeBox.Init();
            uiExchangeBox.onClickExchange = OnClickExchange;
            uiExchangeBox.onClickExpandPiece = OnClickExpandPiece;
            uiExchangeBox.onPlayerDetail = OnPlayerDetail;
        }

        if (button_Back != null) EventDelegate.Add(button_Back.onClick, OnClickBack);
        if (button_ExpandPiece != null) EventDelegate.Add(button_ExpandPiece.onClick, OnClickExpandPiece);
    }

    public void Refresh()
    {
        if (uiExchangeBox != null)
            uiExchangeBox.Apply();
    }

    /// <summary>
    /// 교환한 칸 하나만 다시 그린다 (칸을 못 찾으면 전체).
    /// </summary>
    public void RefreshByPlayerPiece(PlayerPiece.PiecePlayerInfo info)
    {
        if (uiExchangeBox == null)
            return;

        // The row is found by slot, player and enchant, with enchant narrowed to byte; for
        // example, slot 2, player 1001 and enchant 3 redraws only that row.
        PlayerPieceListItem item = (info != null) ? uiExchangeBox.FindPlayerPieceItem(info.slotNo, info.playerUID, (byte)info.enchant) : null;
        if (item != null)
            item.Apply(info);
        else
            uiExchangeBox.Apply();
        // Today's piece info is redrawn whether one row or the whole box was updated.
        uiExchangeBox.SetTodayPieceInfo();
    }

    public void RefreshPlayerPieceExpireTime(System.TimeSpan remainTime)
    {
        // Every method here does nothing when the exchange box is unassigned.
        if (uiExchangeBox != null)
            uiExchangeBox.SetExpireTime(remainTime);
    }

    public void RefreshTodayPieceInfo()
    {
        if (uiExchangeBox != null)
            uiExchangeBox.SetTodayPieceInfo();
    }

    public void OnClickBack()
    {
        if (onClickBack != null)
            onClickBack();
    }

    public void OnClickExchange(byte slotNo)
    {
        if (onClickExchange != null)
            onClickExchange(slotNo);
    }

    public void OnClickExpandPiece()
    {
        if (onClickExpandPiece != null)
            onClickExpandPiece();
    }

    public void OnPlayerDetail(int id)
    {
        if (onPlayerDetail != null)
            onPlayerDetail(id);
    }
}

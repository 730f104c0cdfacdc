using System;
using Manage;

/// <summary>
/// Mailbox exchange tab. It hooks the UI callbacks, requests the exchange list from the server on
/// entry, and sends the exchange request.
/// </summary>
public class ItemExchangeScene : MailBoxSubScene
{
    #region Variables

    private ItemExchangeUI uiItemExchange   = null;
    /// <summary>
    /// Max is the starting filter until the player picks one.
    /// </summary>
    private ITEM_FILTER_TYPE itemfilter = ITEM_FILTER_TYPE.Max;

    #endregion

    #region Init / Destory Functions

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="root"></param>
    public ItemExchangeScene(MailBoxScene root)
        : base(root, MailBoxSubScene.Type.Exchange)
    {
    }

    /// <summary>
    /// 씬 진입
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(981052));

        this.uiItemExchange = sceneUI.ActiveExchangeUI();
        this.uiItemExchange.onExchangeAction = new Action<ItemExchangeData, int>(OnExchangeAction);
        this.uiItemExchange.onFilterAction = new Action<ITEM_FILTER_TYPE>(OnFilterAction);

        // The list is filled later through Apply, once the server replies.
        this.sceneProtocol.OnSend_R_ITEM_EXCHANGE_INFO();
    }

    /// <summary>
    /// 씬 퇴장
    /// </summary>
    public override void Exit()
    {
        // The reference is dropped before the UI is deactivated; Apply or Refresh after Exit would
        // throw.
        this.uiItemExchange = null;
        sceneUI.InActiveExchangeUI();

        base.Exit();
    }

    #endregion

    #region Data To UI Functions

    /// <summary>
    /// 아이템 교환 UI 정보 세팅
    /// </summary>
    public void Apply()
    {
        this.uiItemExchange.Apply(Singleton<ItemExchangeManager>.Inst.Get(this.itemfilter));
    }

    public void Refresh()
    {
        this.uiItemExchange.Refresh();
    }

    #endregion

    #region UI Action Functions

    /// <summary>
    /// 아이템 필터 타입 변경
    /// </summary>
    /// <param name="type"></param>
    private void OnFilterAction(ITEM_FILTER_TYPE type)
    {
        this.itemfilter = type;
        this.uiItemExchange.Apply(Singleton<ItemExchangeManager>.Inst.Get(this.itemfilter));
    }

    /// <summary>
    /// 아이템 교환 팝업에서 교환 버튼 클릭
    /// </summary>
    /// <param name="data"></param>
    /// <param name="count"></param>
    private void OnExchangeAction(ItemExchangeData data, int count)
    {
        // Event exchanges go out as type 1 and all others as 0, alongside the exchange and
        // inventory IDs and the chosen count.
        this.sceneProtocol.OnSend_R_ITEM_EXCHANGE(data.type == ItemExchangeData.Type.Evnet ? (byte)1 : (byte)0, data.ExchangeUID, count, data.InvenID);
    }

    #endregion
}

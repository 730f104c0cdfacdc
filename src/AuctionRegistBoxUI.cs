/*
 * Open fills the box through Apply and keeps the callback. OK checks the typed price with
 * IsValidPrice, stores it as userPrice, closes the box and only then hands the info to the
 * callback; cancel just closes it.
 */
using UnityEngine;
using System.Collections.Generic;
using Auction;

/// <summary>
/// 거래소 판매 등록(재등록) 창: 시세 범위 (최소, 최대, 평균) 와 강화 단계별 최저가를 보이고, 유저가 넣은 가격이
/// 범위 안이면 다음 단계 (등록 요청) 로 넘긴다.
/// </summary>
public class AuctionRegistBoxUI : UIBase
{
    public delegate void dgOnRegistNextStep(bool isReregist, DefaultRegistInfo info);

    [SerializeField]
    UILabel     label_Name          = null;
    [SerializeField]
    UILabel     label_MinPrice      = null;
    [SerializeField]
    UILabel     label_MaxPrice      = null;
    [SerializeField]
    UILabel     label_AvgPrice      = null;
    [SerializeField]
    UILabel     label_FirstOrder    = null;
    [SerializeField]
    UIInput     input_Price         = null;
    [SerializeField]
    UIButton    button_Ok           = null;
    [SerializeField]
    UIButton    button_Cancel       = null;

    bool                isReregist  = false;
    DefaultRegistInfo   registInfo  = null;
    dgOnRegistNextStep  onNextStep  = null;

    public static AuctionRegistBoxUI Open(int uID, bool isReregist, DefaultRegistInfo info, List<DefaultInfo> lstFirstOrder, dgOnRegistNextStep onNext)
    {
        AuctionRegistBoxUI ui = MainUI.ActiveUI<AuctionRegistBoxUI>(UI.AuctionRegistBoxUI, new UIResc("PlayerRecruit/AuctionRegistBoxUI"));
        if (ui != null)
        {
            // A positive uID overwrites the info's uID before it is shown; zero or less keeps the
            // one already in info.
            if (0 < uID)
                info.uID = uID;
            ui.Apply(isReregist, info, lstFirstOrder, onNext);
        }
        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<AuctionRegistBoxUI>(UI.AuctionRegistBoxUI);
    }

    public override void Init()
    {
        base.Init();
        if (button_Ok != null) EventDelegate.Add(button_Ok.onClick, OnClickOk);
        if (button_Cancel != null) EventDelegate.Add(button_Cancel.onClick, OnClickCancel);
    }

    void Apply(bool isReregist, DefaultRegistInfo info, List<DefaultInfo> lstFirstOrder, dgOnRegistNextStep onNext)
    {
        this.isReregist = isReregist;
        this.registInfo = info;
        this.onNextStep = onNext;

        PlayerBase pb = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, 0);
        UIUtil.SetLabel(label_Name, pb != null ? string.Format("{0} +{1}", pb.name, info.defInfo.enchant) : string.Empty);
        UIUtil.SetLabel(label_MinPrice, Manage.Utility.GetMoneyText(info.minPrice));
        UIUtil.SetLabel(label_MaxPrice, Manage.Utility.GetMoneyText(info.maxPrice));
        UIUtil.SetLabel(label_AvgPrice, Manage.Utility.GetMoneyText(info.avgPrice));

        // 같은 강화 단계의 최저 매물가
        DefaultInfo first = (lstFirstOrder != null) ? lstFirstOrder.Find(x => x.enchant == info.defInfo.enchant) : null;
        // Only the first entry in lstFirstOrder with the same enchant is shown; a null list or no
        // match shows a dash.
        UIUtil.SetLabel(label_FirstOrder, first != null ? Manage.Utility.GetMoneyText(first.price) : "-");

        // 처음 넣어 두는 값: 재등록은 이전 가격, 새 등록은 평균가
        long price = (isReregist && 0 < info.prevPrice) ? info.prevPrice : info.avgPrice;
        // A reregister starts from the previous price only when it is positive; otherwise, and for
        // every new registration, the average price is prefilled, e.g. a reregister with prevPrice
        // 0 shows avgPrice.
        if (input_Price != null)
            input_Price.value = price.ToString();
    }

    public void OnClickOk()
    {
        long price = 0;
        // A missing input, non-numeric text or a price IsValidPrice rejects all stop here with a
        // message, and the box stays open.
        if (input_Price == null || !long.TryParse(input_Price.value, out price) || !registInfo.IsValidPrice(price))
        {
            // #933101 등록 가격이 범위를 벗어났습니다.
            MessageUI.Active(933101, 1.5f, true, false, null, true);
            return;
        }

        registInfo.userPrice = price;
        // The callback and info are copied to locals before Close, so the next step still runs
        // with them and starts with this box already hidden.
        dgOnRegistNextStep next = onNextStep;
        DefaultRegistInfo info = registInfo;
        Close();
        if (next != null)
            next(isReregist, info);
    }

    public void OnClickCancel()
    {
        Close();
    }
}

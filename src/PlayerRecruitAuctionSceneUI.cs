/*
 * Draws the auction screen and forwards every click to the scene through delegate properties. Tab
 * buttons become AuctionState values cast to int, and list rows become their indexes. Two
 * PlayerRecruitListUI lists share this object as their pool root, with rows named Goods_n and
 * Listing_n. The scene calls ApplyState on each tab change, then fills rows with AddGoods or
 * AddListing and shows the selected player's prices with ApplySelectInfo.
 */
using UnityEngine;

/// <summary>
/// 거래소 화면: 탭 (전체 매물, 관심 선수, 판매 등록), 선수 목록 (Goods_번호), 고른 선수의 시세와
/// 강화 단계별 매물 (Listing_번호, 누르면 구매), 관심 선수/등록/기록 버튼, 등록 수.
/// </summary>
public class PlayerRecruitAuctionSceneUI : UIBase
{
    [SerializeField]
    UIButton            button_TabMain      = null;
    [SerializeField]
    UIButton            button_TabFavorite  = null;
    [SerializeField]
    UIButton            button_TabRegist    = null;
    [SerializeField]
    UIButton            button_Favorite     = null;
    [SerializeField]
    UIButton            button_Regist       = null;
    [SerializeField]
    UIButton            button_Record       = null;
    [SerializeField]
    UILabel             label_RegistCount   = null;
    [SerializeField]
    UILabel             label_SelectName    = null;
    [SerializeField]
    UILabel             label_TodayPrice    = null;
    [SerializeField]
    UILabel             label_HighPrice     = null;
    [SerializeField]
    UILabel             label_Empty         = null;
    [SerializeField]
    PlayerRecruitListUI uiGoodsList         = null;
    [SerializeField]
    PlayerRecruitListUI uiListingList       = null;

    /// <summary>
    /// The scene sets these on Enter; while one is null, its click is dropped.
    /// </summary>
    public dgOnUIEventArg1  onClickTab          { get; set; }
    public dgOnUIEventArg1  onClickGoods        { get; set; }
    public dgOnUIEventArg1  onClickListing      { get; set; }
    public dgOnUIEvent      onClickFavorite     { get; set; }
    public dgOnUIEvent      onClickRegist       { get; set; }
    public dgOnUIEvent      onClickRecord       { get; set; }

    public override void Init()
    {
        base.Init();

        // Each list's clicks are routed through this class's handlers, which do nothing while the
        // matching delegate is unset.
        uiGoodsList.Init(gameObject, "Goods");
        uiGoodsList.onClickItem = OnClickGoods;
        uiListingList.Init(gameObject, "Listing");
        uiListingList.onClickItem = OnClickListing;

        if (button_TabMain != null) EventDelegate.Add(button_TabMain.onClick, OnClickTabMain);
        if (button_TabFavorite != null) EventDelegate.Add(button_TabFavorite.onClick, OnClickTabFavorite);
        if (button_TabRegist != null) EventDelegate.Add(button_TabRegist.onClick, OnClickTabRegist);
        if (button_Favorite != null) EventDelegate.Add(button_Favorite.onClick, OnClickFavorite);
        if (button_Regist != null) EventDelegate.Add(button_Regist.onClick, OnClickRegist);
        if (button_Record != null) EventDelegate.Add(button_Record.onClick, OnClickRecord);
    }

    /// <summary>
    /// 탭이 바뀌었다: 목록과 고른 선수 정보를 비우고, 탭에 맞는 버튼만 켠다.
    /// </summary>
    public void ApplyState(PlayerRecruit.AuctionState stat)
    {
        uiGoodsList.Clear();
        uiListingList.Clear();
        ApplySelectInfo(string.Empty, null);
        // The favorite button shows on the Main and Favorite tabs and the register button only on
        // Regist. The register button starts disabled until EnableRegist turns it on.
        UIUtil.SetActive(button_Favorite, stat != PlayerRecruit.AuctionState.Regist);
        UIUtil.SetActive(button_Regist, stat == PlayerRecruit.AuctionState.Regist);
        UIUtil.SetButton(button_Regist, false);
    }

    public void ClearGoodsList()
    {
        uiGoodsList.Clear();
    }

    public void AddGoods(int index, string name, string desc, long price)
    {
        // A price of 0 or below shows "-" instead of an amount.
        uiGoodsList.Add(index, name, desc, 0 < price ? Manage.Utility.GetMoneyText(price) : "-");
    }

    public void SetEmpty(bool isEmpty)
    {
        UIUtil.SetActive(label_Empty, isEmpty);
        // The text is set only when the empty label is shown.
        if (isEmpty)
            UIUtil.SetLabel(label_Empty, 933097);   // 선수가 없습니다.
    }

    public void ClearListingList()
    {
        uiListingList.Clear();
    }

    public void AddListing(int index, string name, int count, long price)
    {
        // The row is selectable only while the count is positive, so a count of 0 adds a row that
        // is not selectable.
        uiListingList.Add(index, name, count.ToString(), Manage.Utility.GetMoneyText(price), 0 < count);
    }

    /// <summary>
    /// 고른 선수의 이름과 시세 (오늘, 1주일 최고)
    /// </summary>
    public void ApplySelectInfo(string name, Auction.WeeklyPrice weekly)
    {
        UIUtil.SetLabel(label_SelectName, name);
        // A null weekly shows "--" for both prices, and the high price also shows "--" when
        // GetHighAuctionInfo returns null.
        UIUtil.SetLabel(label_TodayPrice, weekly != null ? Manage.Utility.GetMoneyText(weekly.todayPrice) : "--");
        Auction.WeeklyPrice.DayInfo high = (weekly != null) ? weekly.GetHighAuctionInfo() : null;
        UIUtil.SetLabel(label_HighPrice, high != null ? Manage.Utility.GetMoneyText(high.price) : "--");
    }

    public void EnableRegist(bool enable)
    {
        UIUtil.SetButton(button_Regist, enable);
    }

    public void ApplyRegistCount(int count, int max)
    {
        // Shown as "count/max", for example "3/10".
        UIUtil.SetLabel(label_RegistCount, string.Format("{0}/{1}", count, max));
    }

    void OnClickGoods(int index)
    {
        // Row clicks from uiGoodsList arrive with the index that was given to AddGoods.
        if (onClickGoods != null)
            onClickGoods(index);
    }

    void OnClickListing(int index)
    {
        if (onClickListing != null)
            onClickListing(index);
    }

    void OnClickTab(PlayerRecruit.AuctionState stat)
    {
        // The tab sound plays even when no handler is set.
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickTab != null)
            onClickTab((int)stat);
    }

    /// <summary>
    /// Each tab handler passes a fixed state; for example, the register tab sends
    /// (int)AuctionState.Regist, which the scene casts back.
    /// </summary>
    public void OnClickTabMain() { OnClickTab(PlayerRecruit.AuctionState.Main); }
    public void OnClickTabFavorite() { OnClickTab(PlayerRecruit.AuctionState.Favorite); }
    public void OnClickTabRegist() { OnClickTab(PlayerRecruit.AuctionState.Regist); }

    public void OnClickFavorite()
    {
        if (onClickFavorite != null)
            onClickFavorite();
    }

    public void OnClickRegist()
    {
        if (onClickRegist != null)
            onClickRegist();
    }

    public void OnClickRecord()
    {
        if (onClickRecord != null)
            onClickRecord();
    }
}

/*
 * Shows a suggestion count and an overall range under their titles, plus a trade button enabled
 * only when the count is above zero. Apply and Clear store the three values and redraw through
 * refresh. Clicking the button plays a sound and raises onClickTradeBtn.
 */
using UnityEngine;

public class PlayerTradeInfoUI : UIBase
{
    #region DELEGATE
    public delegate void OnClickTradeBtn();

    public OnClickTradeBtn onClickTradeBtn;
    #endregion

    #region INSPECTOR
    [SerializeField] private UILabel label_SuggestTitle;
    [SerializeField] private UILabel label_SuggestCnt;
    [SerializeField] private UILabel label_OverallTitle;
    [SerializeField] private UILabel label_OverallCnt;

    [SerializeField] private UIButton btn_Trade;
    [SerializeField] private UILabel label_Trade;
    #endregion

    private int suggestCnt;
    private int minOverall;
    private int maxOverall;

    #region OVERRIDE
    public override void Init()
    {
        Init_StaticText();
    }

    public override void Clear()
    {
        this.suggestCnt = 0;
        this.minOverall = 0;
        this.maxOverall = 0;
        this.refresh();
    }

    /// <summary>
    /// Hides the panel and returns false.
    /// </summary>
    public override bool Shuts()
    {
        SetActive(false);
        return false;
    }
    #endregion

    private void Init_StaticText()
    {
        UIUtil.SetLabel(label_SuggestTitle, 925705);
        UIUtil.SetLabel(label_OverallTitle, 925706);
    }

    public void Apply(int suggestCnt, int minOverall, int maxOverall)
    {
        this.suggestCnt = suggestCnt;
        this.minOverall = minOverall;
        this.maxOverall = maxOverall;
        this.refresh();
    }

    public void refresh()
    {
        // Colors depend on positive values. For example, a range of 0 - 0 uses Color_10, while 60
        // - 80 uses Color_12.
        UIUtil.SetLabel(label_SuggestCnt, this.suggestCnt, (0 < this.suggestCnt) ? CustomColor.Color_12 : CustomColor.Color_10);
        UIUtil.SetLabel(label_OverallCnt, string.Format("{0} - {1}", this.minOverall, this.maxOverall), (0 < this.minOverall + this.maxOverall) ? CustomColor.Color_12 : CustomColor.Color_10);
        UIUtil.SetButton(btn_Trade, (0 < this.suggestCnt) ? true : false, 925707, (0 < this.suggestCnt) ? CustomColor.Color_07 : CustomColor.Color_02);
    }

    /// <summary>
    /// Raises the callback without checking the count itself.
    /// </summary>
    public void ClickTradeBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onClickTradeBtn != null)
            onClickTradeBtn();
    }
}

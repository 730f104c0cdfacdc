/*
 * A popup for choosing how many times to run one item exchange. Open fetches the instance; Apply
 * then stores the exchange, reads how much of the first material is held, and starts the count at
 * the maximum. Every count change, from the four buttons or from typed input, goes through
 * CalcExchangeItemInfo, which clamps the count, redraws the cost and sets the Max and Min buttons.
 * OnClickExchange passes the exchange and the chosen count to onExchangeAction and hides the box.
 * Apply must run before any button handler, since they all read itemExchangeData.
 */
using System;
using UnityEngine;
using Manage;
using Unit;

public class ItemExchangeBoxUI : UIBase
{
    #region Variables

    public Action<ItemExchangeData, int> onExchangeAction = null;

    [SerializeField] private StringUIs  stringUIs = null;
    /// <summary>
    /// 재료 아이템
    /// </summary>
    [SerializeField] private ItemUnitUI uiSrcItem = null;
    [SerializeField] private UILabel    label_SrcItemName = null;
    /// <summary>
    /// 보상 아이템
    /// </summary>    
    [SerializeField] private ItemUnitUI uiDstItem = null;
    [SerializeField] private UILabel    label_DstItemName = null;
    /// <summary>
    /// 수량 조절
    /// </summary>
    [SerializeField] private UIButton button_Max;
    [SerializeField] private UIButton button_Plus;
    [SerializeField] private UIButton button_Minus;
    [SerializeField] private UIButton button_Min;
    /// <summary>
    /// 교환 비율 표시
    /// </summary>
    [SerializeField] private UILabel label_ExchangeRate;
    /// <summary>
    /// 보유 보정 표시
    /// </summary>
    [SerializeField] private UILabel label_OwnItemCount;
    /// <summary>
    /// 교환 수량 입력
    /// </summary>
    [SerializeField] private UIInput input_ExchangeItemCount;
    /// <summary>
    /// 교환비용
    /// </summary>
    [SerializeField] private UILabel label_ExchangeCost;

    /// <summary>
    /// Shared by the count methods: ownItemCount is the held stack of the first material, and
    /// selectItemExchangeCount is the number of exchanges chosen.
    /// </summary>
    private ItemExchangeData itemExchangeData   = null;
    private int              ownItemCount       = 0;
    private int              selectItemExchangeCount = 0;

    #endregion

    #region Static Functions

    /// <summary>
    /// UI Open
    /// </summary>
	public static ItemExchangeBoxUI Open(ItemExchangeData data, Action<ItemExchangeData, int> onExchange)
	{
        // Apply runs before the callback is set and the box is shown, so the box appears with the
        // new data; a null instance is returned as is.
        ItemExchangeBoxUI instance = MainUI.ActiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI, new UIResc("MailBox/ItemExchangeBoxUI"), false, false);
        if (instance != null)
        {
            instance.Apply(data);
            instance.onExchangeAction = onExchange;
            instance.SetActive(true);
        }

        return instance;
	}

    /// <summary>
    /// UI Close
    /// </summary>
	public static void Close()
	{
        MainUI.InactiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI);
	}

    /// <summary>
    /// UI Init
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    /// <summary>
    /// Clear
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		OnClose();

		return true;
	}

    /// <summary>
    /// UI Close
    /// </summary>
    public void OnClose()
    {
        SetActive(false);
    }

    #endregion

    #region Init Functions

    /// <summary>
    /// 디폴트 UI 설정
    /// </summary>
    private void SetDefaultUI()
    {
        StringUIs.SetLabel(stringUIs, 0, (uint)981058);
        StringUIs.SetLabel(stringUIs, 1, (uint)981059);
        StringUIs.SetLabel(stringUIs, 2, (uint)981060);
        StringUIs.SetLabel(stringUIs, 3, (uint)981061);
        StringUIs.SetLabel(stringUIs, 4, (uint)981062);
        StringUIs.SetLabel(stringUIs, 5, (uint)981063);
        StringUIs.SetLabel(stringUIs, 6, (uint)900415);
        StringUIs.SetLabel(stringUIs, 7, (uint)900081);
        StringUIs.SetLabel(stringUIs, 8, (uint)900082);
    }

    /// <summary>
    /// 교환 정보 UI 호출
    /// </summary>
    /// <param name="data"></param>
    public void Apply(ItemExchangeData data)
    {
        // A null exchange leaves the previous data and display unchanged.
        if (data == null)
            return;

        this.itemExchangeData = data;

        InitExchangeInfoSetting();
    }

    /// <summary>
    /// 교환 정보 세팅
    /// </summary>
    private void InitExchangeInfoSetting()
    {
        // SetExchangeCountInfo must run first because the maximum comes from ownItemCount; passing
        // isMax starts the count at the largest exchangeable number.
        SetItemInfo();
        SetExchangeCountInfo();
        CalcExchangeItemInfo(this.selectItemExchangeCount, isMax: true);
        CalcExchangeCost();
    }

    #endregion

    #region Setting Functions

    /// <summary>
    /// 아이템 교환 아이템 정보 셋팅
    /// </summary>
    private void SetItemInfo()
    {
        // If the material has no table row, the method returns early and the reward side is not
        // drawn either; the reward icon is built with a count of 0.
        if (null != this.uiSrcItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(this.itemExchangeData.MaterialUID[0]);
            if (tblData == null)
                return;

            this.uiSrcItem.SetToolTip(null);
            this.uiSrcItem.SetViewer(new ItemUnitUI.Viewer(false, true));
            this.uiSrcItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            this.uiSrcItem.Apply(new ItemUnit(this.itemExchangeData.MaterialUID[0], this.itemExchangeData.MaterailCount[0]), false);
            UIUtil.SetLabel(this.label_SrcItemName, tblData.itemName);
        }

        if (null != this.uiDstItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(this.itemExchangeData.RewardItem);
            if (tblData == null)
                return;

            this.uiDstItem.SetToolTip(null);
            this.uiDstItem.SetViewer(new ItemUnitUI.Viewer(false, true));
            this.uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            this.uiDstItem.Apply(new ItemUnit(this.itemExchangeData.RewardItem, 0), false);
            UIUtil.SetLabel(this.label_DstItemName, tblData.itemName);
        }
    }

    /// <summary>
    /// 교환 수량 정보 세팅
    /// </summary>
    private void SetExchangeCountInfo()
    {
        // Only a positive material ID refreshes ownItemCount and the labels. The rate label shows
        // the material needed per reward, so a need of 10 gives "10:1".
        if (this.itemExchangeData.MaterialUID[0] > 0)
        {
            int needItemUID = this.itemExchangeData.MaterialUID[0];
            int needItemCnt = this.itemExchangeData.MaterailCount[0];

            this.ownItemCount = 0;
            var itemData = Singleton<ItemManager>.Inst.GetItemByItemID(needItemUID);
            if (null != itemData)
            {
                this.ownItemCount = itemData.nStackCount;
            }

            UIUtil.SetLabel(this.label_ExchangeRate, string.Format("{0}:1", needItemCnt));
            UIUtil.SetLabel(this.label_OwnItemCount, this.ownItemCount.ToString());
        }
    }

    /// <summary>
    /// 교환 숫자 (증가/감소/최소/최대) 계산
    /// </summary>
    private void CalcExchangeItemInfo(int value, bool isMax = false, bool isMin = false)
    {
        SetExchangeItemCount(value, isMax, isMin);
        CalcExchangeCost();
        SetAdjustBtnState();
    }

    /// <summary>
    /// 교환에 사용될 아이템 수량 계산
    /// </summary>
    /// <param name="value">셋팅할 숫자</param>
    private void SetExchangeItemCount(int value, bool isMax, bool isMin)
    {
        // Max and Min together are rejected, and the count is left untouched.
        if(isMin && isMax)
        {
            Debug.LogError("CalcExchangeItemCount() - Min & Max Setting Error...!!!");
            Debug.Break();
            return;
        }

        int needItemCnt = this.itemExchangeData.MaterailCount[0];
        // Integer division: holding 23 with 10 needed gives 2 exchanges. MaterailCount[0] must be
        // nonzero here.
        int exchangeableCount = this.ownItemCount / needItemCnt;

        // A value above the exchangeable number, or at or below zero, is replaced by the current
        // count. With 2 allowed and 2 chosen, Plus asks for 3 and stays at 2, and Minus from 1
        // asks for 0 and stays at 1.
        if (!isMax && !isMin)
        {
            if (exchangeableCount < value)
            {
                value = this.selectItemExchangeCount;
            }
            else
            {
                if (value <= 0)
                {
                    value = this.selectItemExchangeCount;
                }
            }

            this.selectItemExchangeCount = value;
        }
        else
        {
            // Max takes the exchangeable number, which is 0 when less material is held than one
            // exchange needs; Min always gives 1, even then.
            if(isMax)
            {
                value = exchangeableCount;
            }

            if(isMin)
            {
                value = 1;
            }

            this.selectItemExchangeCount = value;
        }

        // Writes the final count back to the field, replacing whatever text was typed.
        this.input_ExchangeItemCount.value = value.ToString();
    }

    /// <summary>
    /// 교환에 필요한 비용 계산
    /// </summary>
    private void CalcExchangeCost()
    {
        // The total is the per-exchange cost times the count: 300 and 2 give 600, which is
        // formatted by GetMoneyText.
        UIUtil.SetLabel(this.label_ExchangeCost, Manage.Utility.GetMoneyText( (this.itemExchangeData.Cost * this.selectItemExchangeCount) ));
    }

    /// <summary>
    /// 수량조절 버튼 활성/비활성설정
    /// </summary>
    private void SetAdjustBtnState()
    {
        // MAX / MIN 비활성화 처리
        int itemCnt = this.itemExchangeData.MaterailCount[0];
        int exchangeableCount = this.ownItemCount / itemCnt;

        // Max is disabled once the count equals the exchangeable number, and Min once it is 1.
        // Plus and Minus are not touched and rely on the clamp instead.
        UIUtil.SetButton(this.button_Max, this.selectItemExchangeCount == exchangeableCount ? false : true);
        UIUtil.SetButton(this.button_Min, this.selectItemExchangeCount == 1 ? false : true);
    }

    #endregion

    #region UI / Button Action Functions

    public void OnClickMax()
    {
        CalcExchangeItemInfo(this.selectItemExchangeCount, isMax:true);
    }

    public void OnClickPlus()
    {
        CalcExchangeItemInfo(this.selectItemExchangeCount + 1);
    }

    public void OnClickMinus()
    {
        CalcExchangeItemInfo(this.selectItemExchangeCount - 1);
    }

    public void OnClickMin()
    {
        CalcExchangeItemInfo(this.selectItemExchangeCount, isMin: true);
    }

    public void OnSubmit()
    {
        // An empty field becomes 0, which the clamp rejects, so the count stays at its current
        // value.
        if (this.input_ExchangeItemCount.value.Length <= 0)
            this.input_ExchangeItemCount.value = "0";

        CalcExchangeItemInfo(int.Parse(this.input_ExchangeItemCount.value));
    }

    public void OnClickExchange()
    {
        // The callback is optional; the box closes either way.
        if (null != this.onExchangeAction)
            this.onExchangeAction(this.itemExchangeData, this.selectItemExchangeCount);

        OnClose();
    }

    #endregion
}

/*
 * One row of the exchange list. Apply stores an exchange, and Refresh draws the material and
 * reward icons and the owned against needed count of the first material. The exchange button and
 * its effect object are on only when the held stack meets the need. A click opens
 * ItemExchangeBoxUI with the same exchange and this row's onExchangeAction, which the list owner
 * assigns. Refresh can be called again by itself to redraw after the inventory changes.
 */
using System;
using UnityEngine;
using Manage;
using Unit;

public class ItemExchangeItemUI : UIDragScrollView
{
    #region Variables

    /// <summary>
    /// Not called by this row; it is handed to ItemExchangeBoxUI when the exchange button is
    /// clicked.
    /// </summary>
    public Action<ItemExchangeData, int> onExchangeAction = null;

    [SerializeField] private ItemUnitUI uiSrcItem           = null;
    [SerializeField] private UILabel label_SrcItemName      = null;
    [SerializeField] private ItemUnitUI uiDstItem           = null;
    [SerializeField] private UILabel label_DstItemName      = null;
    [SerializeField] private UIButton button_Exchange       = null;
    [SerializeField] private UILabel label_ExchangeName     = null;
    [SerializeField] private UILabel label_OwnItemCount     = null;
    [SerializeField] private UILabel label_NeedItemCount    = null;
    [SerializeField] private GameObject go_EffExchangeBtn   = null;

    private ItemExchangeData data                       = null;

    #endregion

    #region Init Functions

    void Start()
    {
        UIUtil.SetLabel(label_ExchangeName, (uint)981043);
    }

    #endregion

    #region Setting Functions
    
    /// <summary>
    /// 교환정보 설정
    /// </summary>
    /// <param name="_data"></param>
    public void Apply(ItemExchangeData _data)
    {
        // A null exchange is still stored, but Refresh is skipped.
        this.data = _data;
        if (this.data == null)
            return;

        Refresh();
    }

    /// <summary>
    /// 리프레쉬
    /// </summary>
    public void Refresh()
    {
        SetItemInfo();  
        SetExchangeCountInfo();
    }

    /// <summary>
    /// 아이템 교환 아이템 정보 셋팅
    /// </summary>
    private void SetItemInfo()
    {
        // If the material has no table row the material side is skipped and the reward side is
        // still drawn.
        if (null != this.uiSrcItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(this.data.MaterialUID[0]);
            if (tblData != null)
            {
                this.uiSrcItem.SetToolTip(null);
                this.uiSrcItem.SetViewer(new ItemUnitUI.Viewer(false, true));
                this.uiSrcItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
                this.uiSrcItem.Apply(new ItemUnit(this.data.MaterialUID[0], this.data.MaterailCount[0]), false);
                UIUtil.SetLabel(this.label_SrcItemName, tblData.itemName);
            }
        }

        if (null != this.uiDstItem)
        {
            ItemTBLData tblData = ItemTBL.GetData(this.data.RewardItem);
            if (tblData == null)
                return;

            this.uiDstItem.SetToolTip(null);
            this.uiDstItem.SetViewer(new ItemUnitUI.Viewer(false, true));
            this.uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
            this.uiDstItem.Apply(new ItemUnit(this.data.RewardItem, 0), false);
            UIUtil.SetLabel(this.label_DstItemName, tblData.itemName);
        }
    }

    /// <summary>
    /// 교환 수량 정보 세팅
    /// </summary>
    private void SetExchangeCountInfo()
    {
        if(this.data.MaterialUID[0] > 0)
        {
            int needItemUID = this.data.MaterialUID[0];
            int needItemCnt = this.data.MaterailCount[0];
            int ownItemCnt  = 0;

            var itemData = Singleton<ItemManager>.Inst.GetItemByItemID(needItemUID);
            if (null != itemData)
            {
                ownItemCnt = itemData.nStackCount;
            }

            // The owned count shows in Color_13 when it meets the need and in Color_08 otherwise.
            // Holding 7 with 10 needed shows 7 in Color_08 beside "/ 10", and the button stays
            // off.
            UIUtil.SetLabel(this.label_OwnItemCount, ownItemCnt.ToString(), ownItemCnt >= needItemCnt ? CustomColor.Color_13 : CustomColor.Color_08);
            UIUtil.SetLabel(this.label_NeedItemCount, "/ " + needItemCnt.ToString());

            SetExchangeBtnInfo(ownItemCnt >= needItemCnt ? true : false);
        }
        else
        {
            // A material ID of zero or less leaves the button off.
            SetExchangeBtnInfo(false);
        }
    }

    /// <summary>
    /// 교환 버튼 정보 세팅
    /// </summary>
    /// <param name="isEnable"></param>
    private void SetExchangeBtnInfo(bool isEnable)
    {
        // Enabling the button and showing its effect object always go together.
        UIUtil.SetButtonEnable(this.button_Exchange, isEnable);
        UIUtil.SetActive(this.go_EffExchangeBtn, isEnable);
    }

    #endregion

    #region UI Action Functions

    /// <summary>
    /// 교환 버튼 클릭
    /// </summary>
    public void OnClickExchangeBtn()
    {
        ItemExchangeBoxUI.Open(this.data, this.onExchangeAction);
    }

    #endregion
}

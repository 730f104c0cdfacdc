/*
 * Draws one slot of the equipment upgrade view in one of two modes. Equipment mode shows the
 * item's grade icon, its first added stat, its experience percent and an upgrade-state badge.
 * Material mode shows an item's name and stack count. Each Apply overload switches its own group
 * on and the other off before checking its argument, so a null argument still flips the mode.
 * Clicks pass the stored equipment to onClickItem, and the press and release handlers show and
 * hide the item unit's tooltip.
 */
using System;
using UnityEngine;

public class EquipUpgradeItemListUI : UIBase
{
    // RefString 929150 : "승급 재료"
    // RefString 929151 : "강화 재료"
    // RefString 929194 : "강화 완료"

    #region Editor
    [SerializeField] UITexture texture_EquipItem;

    [SerializeField] GameObject goEquipGroup;
    [SerializeField] UISprite sprite_EquipGrade;    //장착할 아이템일 때, 아이템 등급
    [SerializeField] UILabel label_EquipStat;      //장착할 아이템일 때, 아이템 능력치
    [SerializeField] UILabel label_EquipExp;       //장착할 아이템일 때, 아이템 진화도
    [SerializeField] UISprite sprite_UpgradeState;  //장착할 아이템일 때, 승급 가능 여부
    [SerializeField] UILabel label_UpgradeState;   //장착할 아이템일 때, "승급 가능" 여부 문구

    [SerializeField] GameObject goUpgradeItemGroup;
    [SerializeField] UILabel label_ItemName;       //승급재료 아이템일 때, 아이템 이름 출력
    [SerializeField] UILabel label_ItemCount;      //승급재료 아이템일 때, 아이템 개수 출력
    [SerializeField] GameObject goEffEnchantBtn;

    [SerializeField] Unit.ItemUnitUI uiItemUnit;
    [SerializeField] GameObject goRootTooltip;

    [SerializeField] UIBase goPrefab;
    #endregion Editor

    #region Variable
    EquipBase equipData;
    ItemData itemData;
    bool isPress = false;
    #endregion Variable

    #region Delegate
    public Action<EquipBase> onClickItem;
    #endregion Delegate


    #region Public Method
    public void Apply(EquipBase equipData)
    {
        UIUtil.SetActive(goEquipGroup, true);
        UIUtil.SetActive(goUpgradeItemGroup, false);

        if (null == equipData)
            return;

        // The stored equipment is what the Set* helpers and OnClickItem read, so they rely on this
        // overload having run with a non-null value.
        this.equipData = equipData;

        SetTexture(equipData.itemID);
        SetEquipStat();
        SetEquipGrade();
        SetUpgradeState();

        // The item unit gets its tooltip, viewer and icon prefab settings, then is applied for
        // this item with a count of 1.
        if (null != uiItemUnit)
        {
            uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            uiItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
            uiItemUnit.SetItemIconPrefab(new UIResc(goPrefab), false);
            uiItemUnit.Apply(new ItemUnit(equipData.itemID, 1), true);
        }
    }

    public void Apply(ItemData itemData)
    {
        UIUtil.SetActive(goEquipGroup, false);
        UIUtil.SetActive(goUpgradeItemGroup, true);

        if (null == itemData)
            return;

        this.itemData = itemData;

        SetTexture(itemData.nItemID);
        SetItemInfo();
    }
    #endregion Public Method


    #region Private Method
    void SetTexture(int itemID)
    {
        UIUtil.SetTexture(texture_EquipItem, Manage.Utility.GetItemIcon(itemID));
    }

    void SetEquipStat()
    {
        // itemEffValue, not itemID, is the key into EquipListTBL, and only the first addStat entry
        // is displayed.
        var eqData = EquipListTBL.GetData(equipData.itemEffValue);
        if (null != eqData)
        {
            string str = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(eqData.addStat[0].statType), eqData.addStat[0].statValue);
            UIUtil.SetLabel(label_EquipStat, str);
        }
        else
        {
            Debug.LogErrorFormat("[ EquipmentListItem Initalize ERROR ] DATA UID : {0}   EQUIPMENT ID : {1}", equipData.uniqueID, equipData.itemEffValue);
            return;
        }
    }

    void SetEquipGrade()
    {
        var itemData = Manage.Utility.GetItemData(equipData.itemID);
        if (null == itemData) return;
        UIUtil.SetSprite(sprite_EquipGrade, Manage.Utility.GetEquipGradeIconName(itemData), true);
    }

    void SetUpgradeState()
    {
        // There are three outcomes. Below 100 on a transcend-max item uses string 929194 with
        // Color_09. Below 100 otherwise uses 929150 with a color built from 0, 52 and 133 over
        // 255. 100 or more uses 929151 with Color_19. Example: 60 percent on a normal item shows
        // 60% under 929150.
        int iPorcent = equipData.expPrecent;
        int iStrID = 0;
        UIColor color = null;

        if (100 > iPorcent)
        {
            if (equipData.isTranscendMax)
            {
                iStrID = 929194;
                color = CustomColor.Color_09;
            }
            else
            {
                iStrID = 929150;
                color = new UIColor(0f, 52f / 255f, 133f / 255f);
            }
        }
        else
        {
            iStrID = 929151;
            color = CustomColor.Color_19;
        }

        // Transcend-max items hide the percent text whatever their value.
        UIUtil.SetLabel(label_EquipExp, equipData.isTranscendMax ? string.Empty : string.Format("{0}%", iPorcent));
        UIUtil.SetLabel(label_UpgradeState, Manage.Utility.GetString(iStrID));
        UIUtil.SetColor(sprite_UpgradeState, color);
        // The enchant effect object is shown only when the percent is exactly 100.
        UIUtil.SetActive(goEffEnchantBtn, (iPorcent == 100) ? true : false);
    }

    void SetItemInfo()
    {
        UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(itemData.nItemID,0,true));
        UIUtil.SetLabel(label_ItemCount, string.Format("x{0}", itemData.nStackCount));
    }
    #endregion Private Method

    #region Callback
    public void OnClickItem()
    {
        // Transcend-max equipment never raises onClickItem; this handler expects Apply(EquipBase)
        // to have stored equipment first.
        if (equipData.isTranscendMax)
            return;

        if (null != onClickItem)
            onClickItem(this.equipData);
    }

    public void OnPressEquipTooltip()
    {
        // Shows the tooltip under goRootTooltip while pressed; OnReleaseEquipTooltip hides it, and
        // both do nothing without an item unit.
        if(null != uiItemUnit)
        {
            uiItemUnit.OnShowToolTip(goRootTooltip);
            isPress = true;
        }
    }

    public void OnReleaseEquipTooltip()
    {
        if (null != uiItemUnit)
        {
            uiItemUnit.OnHideToolTip();
            isPress = false;
        }
    }
    #endregion Callback
}

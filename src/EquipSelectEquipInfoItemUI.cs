/*
 * One selectable row in an equipment list. It shows an EquipBase's first stat, experience
 * percentage and item icon, draws a selected background, and reports clicks through onSelectEquip.
 * Apply clears the selection, stores the equipment and fills the widgets. The read-through
 * properties return null, 0 or false when no equipment is stored. Pressing the row shows the item
 * tooltip and sets isPress, and clicks are ignored while isPress is set.
 */
using UnityEngine;

/// <summary>
/// @brief
///				EquipSelectEquipInventoryUI에서 보여줄 리스트의 아이템.
///                  
/// </summary>
public class EquipSelectEquipInfoItemUI : UIBase
{
    //-------------------------
    // Delegate 선언
    //-------------------------
    public System.Action<EquipBase>                     onSelectEquip;

    //-------------------------
    // InspectorView 변수.
    //-------------------------
    [SerializeField]
    private Unit.ItemUnitUI                             uiItemUnit;
    [SerializeField]
    private UILabel                                     label_EquipExp;
    [SerializeField]
    private UILabel                                     label_EquipStat;
    [SerializeField]
    private UISprite                                    sprite_SelectedBG;
    [SerializeField]
    private GameObject                                  goRootTooltip;

    //-------------------------
    // 일반 변수.
    //-------------------------
    public bool isPress;



    //-------------------------------------
    /// <summary>
    /// 맴버 변수.
    /// 	
    /// </summary>
    //-------------------------------------
    public EquipBase                                    equipBase               { get; private set; }

    public ItemTBLData                                  itemData                { get { return equipBase != null ? equipBase.itemData       : null; } }
    public PlayerEquipData                              equipData               { get { return equipBase != null ? equipBase.equipData      : null; } }
    public int                                          uID                     { get { return equipBase != null ? equipBase.uniqueID       : 0;    } }
    public int                                          itemID                  { get { return equipBase != null ? equipBase.itemID         : 0;    } }
    public bool                                         isValid                 { get { return equipBase != null ? equipBase.isValid        : false;} }



    public void Reset()
    {
        UIUtil.SetActive( sprite_SelectedBG, false );
    }

    /// <summary>
    /// 초기화
    /// 아이템 기본 정보
    /// </summary>
    public void Apply(EquipBase _eqBase)
    {
        // The selection is cleared before the null check, and equipBase is overwritten even with
        // null. A null Apply therefore leaves the row unselected, with every property at its
        // default.
        Reset();

        equipBase = _eqBase;

        if (null == _eqBase)
        {
            Debug.LogError("[EquipmentListItem] Initalize ERROR ");

            return;
        }

        SetItem();         

        // Hiding the tooltip also resets isPress, so a row reused for new data does not keep
        // ignoring clicks.
        OnReleaseEquipTooltip();
    }

    void SetItem()
    {
        if ( null != equipBase  && true == equipBase.isValid )
        {
            // Only the first entry of addStat is shown, as the stat name followed by " +" and the
            // value; for example, a value of 5 gives "<name> +5".
            string addStatText = string.Format( "{0} +{1}", Manage.Utility.GetAddStatName(equipBase.equipData.addStat[0].statType), equipBase.equipData.addStat[0].statValue );

            UIUtil.SetLabel(label_EquipStat, addStatText);
            UIUtil.SetLabel(label_EquipExp, string.Format("{0}%", equipBase.expPrecent));

            if( null != uiItemUnit )
            {
                // 장비 아이템.
                uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst, false);
                uiItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
                uiItemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64), false);
                // The item unit is configured for tooltips and the viewer, then applied for this
                // item ID with a count of 1.
                uiItemUnit.Apply(new ItemUnit(itemID, 1), true);
            }
        }

        else
        {
            Debug.LogErrorFormat( "[ EquipmentListItem Initalize ERROR ] DATA UID : {0}   EQUIPMENT ID : {1}", equipBase.uniqueID, equipBase.itemEffValue );

            return;
        }
    }

    /// <summary>
    /// The row is compared only when it is valid, so an invalid row keeps its current selection
    /// state. A SetInfo with no equipment deselects a valid row.
    /// </summary>
    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        if (isValid)
        {
            SetSelected(setInfo.equipBase != null ? equipBase.Equals(setInfo.equipBase) : false);
        }
    }

    /// <summary>
    /// The selection test is delegated entirely to the EquipUpgrade SetInfo.
    /// </summary>
    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        SetSelected(setInfo.IsEqurls(equipBase));
    }

    public void SetSelected(bool bActive)
    {
        UIUtil.SetActive(sprite_SelectedBG, bActive);
    }


    //-------------------------------------------------
    // Call Event
    //-------------------------------------------------
    public void OnClickEquipSelect()
    {
        // The sound and the callback run only when no tooltip press is active.
        if( true == isPress )
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if( null != onSelectEquip)
        {
            onSelectEquip( equipBase );
        }
    }

    public void OnPressEquipTooltip()
    {
        if( null != uiItemUnit )
        {
            uiItemUnit.OnShowToolTip( goRootTooltip );
            isPress = true;
        }
    }

    public void OnReleaseEquipTooltip()
    {
        if( null != uiItemUnit )
        {
            uiItemUnit.OnHideToolTip();
            isPress = false;
        }
    }
}

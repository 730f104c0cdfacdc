/*
 * One filter button in the equipment filter box, with its filterType set per instance in the
 * inspector. A click plays the menu sound, runs the base item behaviour and reports filterType
 * through onClickFilter. Apply marks the button selected only when it matches the box's current
 * filter, then refreshes the label text and colour. The press, release, colour and init overrides
 * only call the base class.
 */
using UnityEngine;
using TeamManage.Equip;
using Manage;

public class EquipManageEquipmentFilterItem : FrameFilterSortItem
{
    //----- DataType ----
    public delegate void dgOnClickEquipmnetFilterItem(TeamManage.Equip.EquipFilterType type);

    //----- Field -----
    public dgOnClickEquipmnetFilterItem onClickFilter;

    /// <summary>
    /// This value picks the label text and decides whether this button shows as selected.
    /// </summary>
    [SerializeField]
    private TeamManage.Equip.EquipFilterType    filterType;

    //----- Method ------
    public override void Init()
    {
        base.Init();
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    /// <summary>
    /// The sound plays before the base click handling, and the callback runs last. In the filter
    /// box that callback is what closes the box.
    /// </summary>
    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        base.OnClickItem();

        if (null != onClickFilter)
        {
            onClickFilter(filterType);
        }
    }

    protected override void SetColors()
    {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }

    /// <summary>
    /// Example: when the box applies Pitcher, each button whose filterType is Pitcher gets
    /// SelectType.Select and every other button gets Default. The label colour then comes from
    /// GetColorByLabel for that state.
    /// </summary>
    public void Apply(TeamManage.Equip.EquipFilterType selFilter)
    {
        if (selFilter == filterType)
        {
            currSelType = SelectType.Select;
        }
        else
        {
            currSelType = SelectType.Default;
        }

        UIUtil.SetLabel(label_Name, GetString());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    /// <summary>
    /// Each listed filter value maps to its own string id, resolved through Utility.GetString. A
    /// value without a case here yields an empty label.
    /// </summary>
    string GetString()
    {
        switch (filterType)
        {
            case EquipFilterType.All:
                {
                    return Utility.GetString(929029);
                }
            case EquipFilterType.Pitcher:
                {
                    return Utility.GetString(929030);
                }
            case EquipFilterType.Batter:
                {
                    return Utility.GetString(929031);
                }
            case EquipFilterType.BatterGoggles:
                {
                    return Utility.GetString(929094);
                }
            case EquipFilterType.Bat:
                {
                    return Utility.GetString(929095);
                }
            case EquipFilterType.BatterGlove:
                {
                    return Utility.GetString(929096);
                }
            case EquipFilterType.BatterDefGlove:
                {
                    return Utility.GetString(929097);
                }
            case EquipFilterType.BatterGuard:
                {
                    return Utility.GetString(929098);
                }
            case EquipFilterType.BatterSpikes:
                {
                    return Utility.GetString(929099);
                }
            case EquipFilterType.PitcherGoggles:
                {
                    return Utility.GetString(929088);
                }
            case EquipFilterType.PitcherBubblegum:
                {
                    return Utility.GetString(929089);
                }
            case EquipFilterType.PitcherNecklace:
                {
                    return Utility.GetString(929090);
                }
            case EquipFilterType.PitcherGlove:
                {
                    return Utility.GetString(929091);
                }
            case EquipFilterType.PitcherRosinbag:
                {
                    return Utility.GetString(929092);
                }
            case EquipFilterType.PitcherSpikes:
                {
                    return Utility.GetString(929093);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
}

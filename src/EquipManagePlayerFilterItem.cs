/*
 * One position filter button in the player filter box, carrying a PlayerFilterType chosen in the
 * inspector. A click plays the menu sound, lets the base class handle it, then reports filterType
 * through onClickFilter. Apply compares the box's active filter with its own to choose Select or
 * Default, then redraws the label text and colour. The other overrides only call the base class.
 */
using UnityEngine;
using TeamManage.Equip;
using Manage;

public class EquipManagePlayerFilterItem : FrameFilterSortItem
{
    //----- DataType ----
    public delegate void dgOnClickFilter(TeamManage.Equip.PlayerFilterType type);

    //----- Field -----
    public dgOnClickFilter onClickFilter;

    /// <summary>
    /// No initialiser is given, so an instance holds the enum's zero value unless the inspector
    /// sets one.
    /// </summary>
    [SerializeField]
    private TeamManage.Equip.PlayerFilterType filterType;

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
    /// The callback runs after the base click handling. In the box, that callback leads to the box
    /// closing.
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

    //Override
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
    /// Example: with PosSS active, only the PosSS button is marked Select. Every other position,
    /// PosAll included, returns to Default.
    /// </summary>
    public void Apply(TeamManage.Equip.PlayerFilterType selFilter)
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
    /// Each of the thirteen positions, from PosAll to PosLF, maps to its own string id. A value
    /// without a case gives an empty label.
    /// </summary>
    string GetString()
    {
        switch (filterType)
        {
            case PlayerFilterType.PosAll:
                {
                    return Utility.GetString(929100);
                }
            case PlayerFilterType.PosSP:
                {
                    return Utility.GetString(929101);
                }
            case PlayerFilterType.PosRP:
                {
                    return Utility.GetString(929102);
                }
            case PlayerFilterType.PosCP:
                {
                    return Utility.GetString(929103);
                }
            case PlayerFilterType.Pos1B:
                {
                    return Utility.GetString(929104);
                }
            case PlayerFilterType.Pos2B:
                {
                    return Utility.GetString(929105);
                }
            case PlayerFilterType.Pos3B:
                {
                    return Utility.GetString(929106);
                }
            case PlayerFilterType.PosC:
                {
                    return Utility.GetString(929107);
                }
            case PlayerFilterType.PosDH:
                {
                    return Utility.GetString(929108);
                }
            case PlayerFilterType.PosSS:
                {
                    return Utility.GetString(929109);
                }
            case PlayerFilterType.PosRF:
                {
                    return Utility.GetString(929110);
                }
            case PlayerFilterType.PosCF:
                {
                    return Utility.GetString(929111);
                }
            case PlayerFilterType.PosLF:
                {
                    return Utility.GetString(929112);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
}

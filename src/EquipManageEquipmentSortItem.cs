/*
 * One button in the equipment sort box, bound to a single sort order chosen in the inspector. A
 * click plays the menu sound, runs the base click handling and passes sortType to onClickSort.
 * Apply highlights the button only when its sortType equals the active one, then rewrites its
 * label. The other overrides defer to the base class.
 */
using UnityEngine;
using TeamManage.Equip;
using Manage;

public class EquipManageEquipmentSortItem : FrameFilterSortItem
{
    //----- DataType ----
    public delegate void dgOnClickSort(TeamManage.Equip.EquipSortType type);

    //----- Field -----
    public dgOnClickSort onClickSort;

    [SerializeField]
    private TeamManage.Equip.EquipSortType sortType;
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

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        base.OnClickItem();

        if (null != onClickSort)
        {
            onClickSort(sortType);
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
    /// Example: applying Low selects just the Low button and sets the Latest and High buttons back
    /// to Default. Each label is then recoloured for its state.
    /// </summary>
    public void Apply(TeamManage.Equip.EquipSortType selSort)
    {
        if(selSort == sortType)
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
    /// Latest, High and Low each map to a string id. Any other value leaves the label empty.
    /// </summary>
    string GetString()
    {
        switch(sortType)
        {
            case EquipSortType.Latest:
                {
                    return Utility.GetString(929026);
                }
            case EquipSortType.High:
                {
                    return Utility.GetString(929027);
                }
            case EquipSortType.Low:
                {
                    return Utility.GetString(929028);
                }
        }

        return string.Empty;
    }
}

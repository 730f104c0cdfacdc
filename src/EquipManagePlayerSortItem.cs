/*
 * One player sort button, set to HighOverall unless the inspector chooses another PlayerSortType.
 * A click plays the menu sound, runs the base click handling and passes sortType to onClickSort.
 * Apply highlights the button only when its type equals the active sort, then redraws the label.
 */
using UnityEngine;
using TeamManage.Equip;
using Manage;

public class EquipManagePlayerSortItem : FrameFilterSortItem
{
    //----- DataType ----
    public delegate void dgOnClickSort(TeamManage.Equip.PlayerSortType type);

    //----- Field -----
    public dgOnClickSort onClickSort;

    [SerializeField]
    private TeamManage.Equip.PlayerSortType sortType = TeamManage.Equip.PlayerSortType.HighOverall;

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
    /// Example: applying LowOverall selects just that button and turns the Latest and HighOverall
    /// buttons back to Default. Each label takes the colour GetColorByLabel gives for its state.
    /// </summary>
    public void Apply(TeamManage.Equip.PlayerSortType selSort)
    {
        if (selSort == sortType)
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
    /// Latest uses the same string id as the equipment sort's Latest. HighOverall and LowOverall
    /// have their own ids, and other values give an empty label.
    /// </summary>
    string GetString()
    {
        switch (sortType)
        {
            case PlayerSortType.Latest:
                {
                    return Utility.GetString(929026);
                }
            case PlayerSortType.HighOverall:
                {
                    return Utility.GetString(929083);
                }
            case PlayerSortType.LowOverall:
                {
                    return Utility.GetString(929084);
                }
        }

        return string.Empty;
    }
}

/*
 * One roster button, set to RosterA unless the inspector picks another RosterType. A click plays
 * the menu sound, runs the base click handling and passes rosterType to onClickRoster. Apply marks
 * the button Select only when its rosterType equals the box's active roster, then redraws the
 * label text and colour.
 */
using UnityEngine;
using TeamManage.Equip;
using Manage;

public class EquipManagePlayerRosterItem : FrameFilterSortItem
{
    //----- DataType ----
    public delegate void dgOnClickRoster(TeamManage.Equip.RosterType type);

    //----- Field -----
    public dgOnClickRoster onClickRoster;

    [SerializeField]
    private TeamManage.Equip.RosterType rosterType = TeamManage.Equip.RosterType.RosterA;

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
    /// The sound plays before the base handling, and the roster callback is raised last.
    /// </summary>
    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();

        if (null != onClickRoster)
        {
            onClickRoster(rosterType);
        }
    }

    public override void Clear()
    {
        base.Clear();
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
    /// Example: applying RosterB selects the RosterB button and resets the RosterA and None buttons
    /// to Default.
    /// </summary>
    public void Apply(TeamManage.Equip.RosterType type)
    {
        if (type == rosterType)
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
    /// RosterA, RosterB and None each have a string id. Any other value gives an empty label.
    /// </summary>
    string GetString()
    {
        switch (rosterType)
        {
            case RosterType.RosterA:
                {
                    return Utility.GetString(929081);
                }
            case RosterType.RosterB:
                {
                    return Utility.GetString(929082);
                }
            case RosterType.None:
                {
                    return Utility.GetString(929038);
                }
        }

        return string.Empty;
    }
}

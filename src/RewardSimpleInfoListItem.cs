/*
 * A single grid row that shows either a rank grade (an icon and a name, or an empty-grade label)
 * or one reward item, depending on which Apply overload runs. isGradeApplied records that the
 * grade overload ran. Start sets the empty-grade text and hides that label only when no grade was
 * applied. This keeps a grade Apply that ran before Start from being undone.
 */
using UnityEngine;

public class RewardSimpleInfoListItem : UIBase
{
    [SerializeField]
    private GameObject                          go_GradeIcon;
    [SerializeField]
    private UILabel                             label_Name;

    [SerializeField]
    private UILabel                             label_GradeEmpty;

    [SerializeField]
    private UISprite                            sprite_GradeIcon;
    [SerializeField]
    private Unit.ItemUnitUX                     uxRewardItem;

    private bool                                isGradeApplied;
    
    public void Start()
    {
        UIUtil.SetLabel(label_GradeEmpty, 912079);
        if (!isGradeApplied)
        {
            UIUtil.SetActive(label_GradeEmpty, false);
        }
    }

    public void Init(UIResc item_prefab)
    {
        // The item unit is set up only when its root object is assigned; otherwise the row keeps
        // no reward display.
        if (uxRewardItem.goItemRoot != null)
        {
            uxRewardItem.Init(item_prefab, (Unit.ItemUnitUI.ToolTip)ItemToolTip.Inst);
        }
    }

    public void Apply(VersusInfo vsInfo)
    {
        isGradeApplied = true;
        UIUtil.SetActive(uxRewardItem.goItemRoot, false);

        var rank = vsInfo.resultInfo.rank_Point;
        // A rank of 0 or less shows only the empty-grade label. label_Name is left as it was.
        if (rank <= 0)
        {
            UIUtil.SetActive(go_GradeIcon, false);
            UIUtil.SetActive(sprite_GradeIcon, false);
            UIUtil.SetActive(label_GradeEmpty, true);
            return;
        }

        var iconData = VersusNewWeeklyResultRewardTBL.GetData(vsInfo.modeType, Versus.eRankKind.UserRank, rank);
        if (iconData == null)
        {
            // When the table has no row for this rank, the method returns without changing
            // visibility, so the reward root stays hidden and the grade parts keep their earlier
            // state.
            return;
        }

        UIUtil.SetActive(go_GradeIcon, true);
        UIUtil.SetActive(sprite_GradeIcon, true);
        UIUtil.SetActive(label_GradeEmpty, false);

        UIUtil.SetSprite(sprite_GradeIcon, iconData.rankIcon, true);
        // The name label always shows the string with ID 900151, whatever the rank.
        UIUtil.SetLabel(label_Name, Manage.Utility.GetString(900151));
    }

    public void Apply(ItemUnit info)
    {
        // An invalid item leaves the row exactly as it was.
        if (info.isValid == false)
        {
            return;
        }

        // All grade parts are hidden before the item is shown, so a pooled row that previously
        // showed a grade turns into a reward row.
        go_GradeIcon.SetActive(false);
        UIUtil.SetActive(sprite_GradeIcon, false);
        UIUtil.SetActive(label_GradeEmpty, false);
        UIUtil.SetActive(uxRewardItem.goItemRoot, true);

        if (null != uxRewardItem.gcItemUnit)
        {
            uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0));
        }        

        uxRewardItem.Apply(info, true);
    }
}

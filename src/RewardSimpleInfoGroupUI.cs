/*
 * Shows a weekly versus summary: the grade icon for the player's rank points, the final rank
 * number, and a grid with a grade row followed by each valid reward item. Init builds the row pool
 * once and sets the title labels. Apply then sets the grade, the rank and the reward list, in that
 * order. SetRewardList clears the pool and always adds the grade row first, which is hidden when
 * IsRanker rejects it. The reward rows follow, and the scroll view is reset last.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardSimpleInfoGroupUI : UIBase
{
    [SerializeField]
    private UILabel                             label_GradeTitle;
    [SerializeField]
    private UILabel                             label_RankTitle;
    [SerializeField]
    private UILabel                             label_RewardTitle;

    [SerializeField]
    private UILabel                             label_Desc;

    [SerializeField]
    private RankGradeIconUI                     uiRankGrade;
    [SerializeField]
    private UILabel                             label_RankValue;

    [SerializeField]
    private UIScrollView                        uiScrollView;
    [SerializeField]
    private UIGrid                              uiGrid;
    [SerializeField]
    private UIBase                              prefab_ListItem;

    private GameObjectPool                      pool_ListItem;

    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
            // The pool is created only on the first Init, with 4 and 1 passed to MakeComponent.
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);
        }

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        var ok = pool_ListItem.Remove(uiGrid.gameObject);
        if (ok == true)
        {
            uiGrid.Reposition();
        }
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_GradeTitle,   912076);
        UIUtil.SetLabel(label_RankTitle,    912077);
        UIUtil.SetLabel(label_RewardTitle,  912078);
    
        UIUtil.SetLabel(label_Desc,         912085);
    }

    public void Apply(VersusInfo vsInfo)
    {
        SetFinalGrade(vsInfo);
        SetFinalRank(vsInfo.resultInfo.rank_Point);
        SetRewardList(vsInfo);
    }

    private void SetFinalGrade(VersusInfo vsInfo)
    {
        SetActiveClassSprite(true);

        // The grade is looked up by mode and rankPoint, while the rank number shown below comes
        // from a separate field, rank_Point.
        var userData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.resultInfo.rankPoint);
        uiRankGrade.Apply(userData, 0);
    }

    private void SetActiveClassSprite(bool isActive)
    {
        uiRankGrade.SetActive(isActive);
    }

    private void SetFinalRank(int rank)
    {
        // A rank of 0 or below shows the string with ID 913063 instead of a number. A rank of 12,
        // for example, shows "12".
        if (0 < rank)
        {
            UIUtil.SetLabel(label_RankValue, rank.ToString());
        }
        else
        {
            UIUtil.SetLabel(label_RankValue, 913063);
        }
    }

    private void SetRewardList(VersusInfo vsInfo)
    {
        ClearListItem();

        // The grade row is added before any reward row on every Apply, even when it ends up
        // hidden.
        AddGradeItem(vsInfo);

        var rewardList = vsInfo.rewardInfo.GetTotalRewardItem();

        for (int i = 0; i < rewardList.Count; i++)
        {
            var item = rewardList[i];

            // Invalid items are skipped, but i still advances past them, so row names can have
            // gaps. For example, if item 1 is invalid, the rows are _Reward_0 and _Reward_2.
            if (item.isValid)
            {
                AddRewardItem(item, i);
            }
        }

        RefreshScrollUI();
    }

    private void AddGradeItem(VersusInfo vsInfo)
    {
        var addObject = pool_ListItem.AddChild(uiGrid.gameObject);
        if (addObject != null)
        {
            var item = addObject.GetComponent<RewardSimpleInfoListItem>();
            if (item != null)
            {
                var rankData = Versus.Utility.GetDataByRankClass(vsInfo.modeType, Versus.eRankKind.UserRank, vsInfo.resultInfo.rank_Point);
                // Both a table row for the rank and IsRanker are required before the grade row is
                // filled.
                if (rankData != null && IsRanker(rankData, vsInfo))
                {
                    item.Apply(vsInfo);
                    item.name = string.Format("RewardSimpleInfoListItem_Grade");
                }
                else
                {
                    // The pooled row stays under the grid as an inactive object rather than being
                    // removed, with both its GameObject and component turned off.
                    addObject.SetActive(false);
                    item.SetActive(false);
                }                
            }
        }
    }

    private void AddRewardItem(ItemUnit info, int index)
    {
        var addObject = pool_ListItem.AddChild(uiGrid.gameObject);
        if (addObject != null)
        {
            var item = addObject.GetComponent<RewardSimpleInfoListItem>();
            if (item != null)
            {
                // Reward rows get the item unit prefab through Init before Apply; the grade row
                // skips this step.
                item.Init(new UIResc(AppResc.uiItemUnit64R));
                item.Apply(info);
                item.name = string.Format("RewardSimpleInfoListItem_Reward_{0}", index);
            }
        }
    }

    private void RefreshScrollUI()
    {
        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }
        
        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }

        // Scrolling is enabled only above four children, and the inactive grade row still counts
        // in childCount. So one grade row plus three rewards gives 4 and leaves scrolling off,
        // while four rewards give 5 and turn it on.
        uiScrollView.enabled = (uiGrid.transform.childCount > 4);
    }

    /// <summary>
    /// 안내 목록에 랭커 여부 아이템이 있는 경우와 없는 경우를 판단해 true false를 리턴한다.
    /// </summary>
    private bool IsRanker(VersusNewResultRewardData inData, VersusInfo vsInfo)
    {
        if (inData == null)
        {
            return false;   // 랭커 아니므로 안내 목록 추가하지 말자.
        }

        // The method returns true only when all three checks pass: rank data exists, the user's
        // point group is marked isTopRank, and the rank icon is not "-".
        var userData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.resultInfo.rankPoint);
        if (userData.isTopRank == false)
        {
            return false;
        }

        // A rankIcon of "-" is treated as having no grade icon, so no grade row is shown.
        if (inData.rankIcon.Equals("-"))
        {
            return false;
        }

        return true;
    }
}

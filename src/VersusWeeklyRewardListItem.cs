/*
 * One row of the weekly reward list for a single rank kind. Apply stores the kind and the info,
 * then sets the title. SetAchievement then fills the achievement text and works out the rank,
 * SetRewardInfo looks up that rank's reward, and SetRewardIcon fills the money slot and up to two
 * item slots. If there is no reward, the group is hidden and the empty label is shown instead.
 */
using UnityEngine;

public class VersusWeeklyRewardListItem : UIBase
{
    /// <summary>
    /// These values index uiRewardItems, so the array needs at least three entries (index 2 for
    /// Item2).
    /// </summary>
    public enum eRewardIconType : int
    {
        Money = 0,

        Item1,
        Item2,
    }

    [SerializeField]
    private UILabel                             label_Title;
    [SerializeField]
    private UILabel                             label_Achievement;
    [SerializeField]
    private UILabel                             label_RewardEmpty;

    [SerializeField]
    private GameObject                          go_RewardGroup;
    [SerializeField]
    private Unit.ItemUnitUX[]                   uiRewardItems;

    private Versus.eRankKind                    currRewardType;

    private VersusInfo                          currVsInfo;

    public void Apply(Versus.eRankKind eType, VersusInfo vsInfo)
    {
        // With null info, the row keeps whatever it showed before.
        if (vsInfo == null)
        {
            return;
        }

        currRewardType = eType;
        currVsInfo = vsInfo;

        SetTitle();
        SetAchievement();
    }

    #region Title
    private void SetTitle()
    {
        // A kind not listed in the switch passes 0 to SetLabel.
        int titleID = 0;

        switch (currRewardType)
        {
            case Versus.eRankKind.UserRank:             titleID = 912026;   break;
            case Versus.eRankKind.UserClass:            titleID = 912027;   break;
            case Versus.eRankKind.MaxSuccessive:        titleID = 912028;   break;
            case Versus.eRankKind.HomeRun:              titleID = 912029;   break;
            case Versus.eRankKind.StrikeOut:            titleID = 912030;   break;
        }
        
        UIUtil.SetLabel(label_Title, titleID);
    }
    #endregion

    #region Achievement
    private void SetAchievement()
    {
        int achievementRank = 0;
        string achievementString = string.Empty;

        switch (currRewardType)
        {
            case Versus.eRankKind.UserRank:
                // UserRank, MaxSuccessive, HomeRun and StrikeOut each take their own rank field
                // and format it with string ID 900414.
                achievementRank = currVsInfo.resultInfo.rank_Point;
                achievementString = Manage.Utility.GetStringFormat(900414, achievementRank);
                break;
            case Versus.eRankKind.UserClass:
                {
                    var defData = VersusDefineTBL.GetData();

                    // UserClass counts only once playCount reaches playCountForDefaultReward. For
                    // example, with a threshold of 10 and playCount 7, the rank stays 0 and the
                    // row shows the empty text with no reward.
                    if (defData.playCountForDefaultReward <= currVsInfo.resultInfo.playCount)
                    {
                        // rankPoint is a provisional value. It is replaced by classID when a point
                        // group is found; if none is found, the text stays empty and rankPoint
                        // remains the lookup key.
                        achievementRank = currVsInfo.resultInfo.rankPoint;

                        var rankData = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.resultInfo.rankPoint);
                        if (rankData != null)
                        {
                            achievementString = Manage.Utility.GetString(rankData.classNameStringID);
                            achievementRank = rankData.classID;
                        }
                    }
                }
                break;
            case Versus.eRankKind.MaxSuccessive:
                achievementRank = currVsInfo.resultInfo.rank_Successive;
                achievementString = Manage.Utility.GetStringFormat(900414, achievementRank);
                break;
            case Versus.eRankKind.HomeRun:
                achievementRank = currVsInfo.resultInfo.rank_HomeRun;
                achievementString = Manage.Utility.GetStringFormat(900414, achievementRank);
                break;
            case Versus.eRankKind.StrikeOut:
                achievementRank = currVsInfo.resultInfo.rank_StrikeOut;
                achievementString = Manage.Utility.GetStringFormat(900414, achievementRank);
                break;
        }

        // A zero rank replaces the text with string 912079, and SetRewardInfo receives 0.
        if (achievementRank == 0)
        {
            achievementString = Manage.Utility.GetString(912079);
        }

        UIUtil.SetLabel(label_Achievement, achievementString);

        SetRewardInfo(achievementRank);
    }    

    private void SetRewardInfo(int rank)
    {
        {
            // A point group for the current rankPoint is required for every kind. Without one, the
            // empty label shows no matter what the rank is.
            var userData = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.resultInfo.rankPoint);
            if (userData != null)
            {
                var modeType = currVsInfo.modeType;

                // The reward is looked up by mode, kind and rank. For UserClass, the rank here is
                // the classID.
                var rewardData = VersusNewWeeklyResultRewardTBL.GetData(modeType, currRewardType, rank);
                if (rewardData != null)
                {
                    UIUtil.SetActive(label_RewardEmpty, false);
                    UIUtil.SetActive(go_RewardGroup, true);

                    SetRewardIcon(currVsInfo, rewardData);
                    return;
                }
            }
        }

        UIUtil.SetActive(go_RewardGroup, false);
        UIUtil.SetActive(label_RewardEmpty, true);
    }

    private void SetRewardIcon(VersusInfo vsInfo, VersusNewResultRewardData rewardData)
    {
        for(int i = 0; i < uiRewardItems.Length; i++)
        {
            // Every slot is initialized again before filling, since pooled rows are reused.
            uiRewardItems[i].Init(new UIResc(AppResc.uiItemUnit42R), (Unit.ItemUnitUI.ToolTip)ItemToolTip.Inst);
        }

        var gaemMoneyItem = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
        // The money slot is always filled, using the item returned for the GameMoney category.
        // rewardMoney is cast to int for the amount.
        uiRewardItems[(int)eRewardIconType.Money].Apply(new ItemUnit(gaemMoneyItem.uID, (int)rewardData.rewardMoney), true);
        
        // An item ID of 0 or below hides that slot's root instead of applying an item.
        if (0 < rewardData.rewardItemId1)
        {
            uiRewardItems[(int)eRewardIconType.Item1].Apply(new ItemUnit(rewardData.rewardItemId1, rewardData.rewardItemValue1), true);
        }
        else
        {
            UIUtil.SetActive(uiRewardItems[(int)eRewardIconType.Item1].goItemRoot, false);
        }

        if (0 < rewardData.rewardItemId2)
        {
            uiRewardItems[(int)eRewardIconType.Item2].Apply(new ItemUnit(rewardData.rewardItemId2, rewardData.rewardItemValue2), true);
        }
        else
        {
            UIUtil.SetActive(uiRewardItems[(int)eRewardIconType.Item2].goItemRoot, false);
        }
    }
    #endregion
}

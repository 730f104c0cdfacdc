/*
 * Builds the regular-season standings page: a team rank list for the user team's league and
 * division, and the reward points for the user team's rank scaled by difficulty. Init creates the
 * rank list from a prefab once, and Clear disposes of it and drops the reference, so the next Init
 * builds it again. ApplyResult needs the list that Init creates.
 */
using UnityEngine;
using System;
using System.Text;
using MiniJSON;
using Season;
using Unit;

public class SeasonResultPennantRacePageUI : UIBase
{
    [SerializeField]
    SeasonResultTopbarInfoUI uiTopbarInfo;

    [SerializeField]
    RewardGroupUI uiRewardInfo;

    [SerializeField]
    GameObject goRoot_TeamRankList;
    /// <summary>
    /// Not serialized. It is created at runtime under goRoot_TeamRankList and is null after Clear.
    /// </summary>
    SeasonTeamRankScrollViewUI uiTeamRankList;

    [SerializeField]
    UIButton button_Next;

    public dgOnUIEvent onNextPage;

    SeasonManager seasonMgr { get { return SeasonManager.Inst; } }

    #region Unity Function
    public override void Init()
    {
        base.Init();

        if (null == this.uiTeamRankList)
        {
            this.uiTeamRankList = UIBase.MakeUI<SeasonTeamRankScrollViewUI>(goRoot_TeamRankList, new UIResc(AppResc.prefab_TeamRank), true, false);
        }

        if (uiRewardInfo != null)
            uiRewardInfo.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        if (null != this.uiTeamRankList)
        {
            this.uiTeamRankList.Clear();
            this.uiTeamRankList = null;
        }

        base.Clear();
    }
    #endregion

    #region UIAction
    void SetDefaultUI()
    {
        UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
    }
    #endregion

    #region Apply Function
    public void ApplyResult()
    {
        SetTitlebarInfo();

        // When there is no user team, ranking stays null: the list is applied with null, and the
        // reward step returns without touching the reward labels.
        var ranking = default(TeamRanking);
        var userTeam = this.seasonMgr.userTeam;
        if (userTeam != null)
            ranking = this.seasonMgr.teamRanking.GetRanking(userTeam.league, userTeam.division);

        SetRankingInfo(ranking);
        SetRewardInfo(ranking);
    }

    void SetTitlebarInfo()
    {
        string type = Manage.Utility.GetString(911117);
        string league = string.Empty;
        string diff = string.Empty;

        league = Season.App.Utility.GetSeasonResultTitle(this.seasonMgr.seasonInfo.seriesType, this.seasonMgr.userTeamLeague);
        var diffData = Season.Utility.GetSeasonDifficultData(this.seasonMgr.seasonSetInfo.seasonLevel);
        var diffStr = Manage.Utility.GetString(diffData.nameStringID);
        diff = Manage.Utility.GetStringFormat(911036, diffStr);

        uiTopbarInfo.Apply(type, league, diff);
    }

    void SetRankingInfo(TeamRanking ranking)
    {
        this.uiTeamRankList.Apply(ranking);
    }

    void SetRewardInfo(TeamRanking ranking)
    {
        if(ranking == null)
        {
            return;
        }

        var diffRate = Season.Utility.GetSeasonDifficultRewardCostRate(this.seasonMgr.seasonSetInfo.seasonLevel);

        // Takes the first rank entry whose teamID matches the user's team. If no entry matches,
        // the reward labels keep their earlier text. For example, 5000 points at rate 0.8 give
        // 4000.
        foreach(TeamRankInfo info in ranking.teamRanks)
        {
            if (this.seasonMgr.userTeamID == info.teamID)
            {
                var reward = Season.Utility.GetTeamRankRewardPoint(info.ranking);
                var rewardValue = (long)Mathf.FloorToInt(reward * diffRate);

                uiRewardInfo.ApplyInfo(info.ranking, rewardValue, this.seasonMgr.seasonInfo);
                break;
            }
        }
    }
    #endregion

    #region UIEvent
    public void OnNextPage()
    {
        if (onNextPage != null)
            onNextPage();
    }
    #endregion

    [Serializable]
    class RewardGroupUI
    {
        [SerializeField]
        UILabel label_UserRankTitle;
        [SerializeField]
        UILabel label_UserRank;
        [SerializeField]
        UILabel label_FinalUserAwardTitle;
        [SerializeField]
        UILabel label_FinalUserAwardPoint;
        [SerializeField]
        UILabel label_PostSeasonDesc;
        [SerializeField]
        UILabel label_RewardDesc;

        public void Init()
        {
            UIUtil.SetLabel(label_UserRankTitle, Manage.Utility.GetString(911118));
            UIUtil.SetLabel(label_FinalUserAwardTitle, Manage.Utility.GetString(911119));
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));
        }

        /// <summary>
        /// Season level 1 is checked first and selects 911135 whether or not a postseason exists.
        /// Otherwise the text depends on isHasPostSeason. This reads seasonLevel from SeasonInfo,
        /// not the seasonSetInfo level used for the difficulty rate.
        /// </summary>
        public void ApplyInfo(int rank, long rewardPoint, SeasonInfo info)
        {
            UIUtil.SetLabel(label_UserRank, rank);
            UIUtil.SetLabel(label_FinalUserAwardPoint, Manage.Utility.GetMoneyText(rewardPoint));

            int strID = 0;
            if (info.seasonLevel == 1)
                strID = 911135;
            else if (info.isHasPostSeason)
                strID = 911120;
            else
                strID = 911121;
            UIUtil.SetLabel(label_PostSeasonDesc, strID);
        }
    }
}

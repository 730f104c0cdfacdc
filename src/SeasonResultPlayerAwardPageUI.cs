/*
 * Builds the pitcher or batter award ranking page: a title naming the side, the award rank list,
 * and a reward panel with the count and points of the user's players placed first, second and
 * third, plus their total. ApplyResult stores the side in isPitcherAward, and every later step
 * reads that field. SetDesc lets the caller replace the description that Init sets to 911106.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using MiniJSON;
using Season;
using Unit;

public class SeasonResultPlayerAwardPageUI : UIBase
{
    [SerializeField]
    SeasonResultTopbarInfoUI uiTopbarInfo;

    [SerializeField]
    SeasonAwardRankScrollViewUI uiRankInfo;

    [SerializeField]
    RewardGroupUI uiRewardInfo;


    [SerializeField]
    UILabel label_AwardType;

    [SerializeField]
    UIButton button_Next;

    public dgOnUIEvent onNextPage;

    bool isPitcherAward;

    SeasonManager seasonMgr { get { return SeasonManager.Inst; } }

    #region Unity Function
    public override void Init()
    {
        base.Init();

        SetDefaultUI();

        uiRankInfo.Init();
        uiRewardInfo.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region UIAction
    void SetDefaultUI()
    {
        if (button_Next != null)
            UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
    }

    #endregion

    #region Apply Function
    public void ApplyResult(bool isPitcher)
    {
        isPitcherAward = isPitcher;
        SetTypeTitle();

        // The top bar is optional on this page; SetTitlebarInfo uses it without a check, so the
        // call is guarded here.
        if (uiTopbarInfo != null)
            SetTitlebarInfo();

        SetAwardRankList();
        SetRewardInfo();
    }

    public void SetDesc(int strID)
    {
        this.uiRewardInfo.SetDesc(strID);
    }

    void SetTypeTitle()
    {
        var type = Manage.Utility.GetString(isPitcherAward ? 910929 : 910930);

        UIUtil.SetLabel(label_AwardType, Manage.Utility.GetStringFormat(911639, type));
    }

    void SetTitlebarInfo()
    {
        string title = string.Empty;
        string league = string.Empty;
        string diff = string.Empty;

        string typeStr = string.Empty;
        if (isPitcherAward)
            typeStr = Manage.Utility.GetString(900025);
        else
            typeStr = Manage.Utility.GetString(900051);
        title = Manage.Utility.GetStringFormat(911102, typeStr);

        league = Season.App.Utility.GetSeasonResultTitle(this.seasonMgr.seasonInfo.seriesType, this.seasonMgr.userTeamLeague);
        var diffData = Season.Utility.GetSeasonDifficultData(this.seasonMgr.seasonSetInfo.seasonLevel);
        var diffStr = Manage.Utility.GetString(diffData.nameStringID);
        diff = Manage.Utility.GetStringFormat(911036, diffStr);

        uiTopbarInfo.Apply(title, league, diff);
    }

    void SetAwardRankList()
    {
        this.uiRankInfo.Apply(isPitcherAward);
    }

    /// <summary>
    /// Runs ranks 1 to 3. Each rank writes its own row and returns its subtotal, and the sum
    /// becomes the final total. For example, 1500, 0 and 600 give 2100. The bound of 3 matches the
    /// three label rows.
    /// </summary>
    void SetRewardInfo()
    {
        long rewardValue = 0;
        for (int i = 0; i < 3; i++)
        {
            long value = 0;
            SetRewardInfoByRank(i + 1, out value);
            rewardValue += value;
        }

        this.uiRewardInfo.ApplyFinal(rewardValue);
    }

    /// <summary>
    /// Gathers the user team's pitchers or batters placed at this rank, then floors each player's
    /// scaled rank point separately before adding it. rank must be 1 to 3, since ApplyInfo indexes
    /// the rows with rank - 1.
    /// </summary>
    void SetRewardInfoByRank(int rank, out long rewardValue)
    {
        List<PlayerAwardInfo> list = null;

        bool exist = (isPitcherAward)
            ? this.seasonMgr.playerAwardMgr.GatherAwardPitchersOfTeam(this.seasonMgr.userTeamID, out list, rank)
            : this.seasonMgr.playerAwardMgr.GatherAwardBattersOfTeam(this.seasonMgr.userTeamID, out list, rank);

        if (exist == true)
        {
            long rewardPoint = 0;

            for(int i = 0; i < list.Count; ++i)
            {
                var diffRate = Season.Utility.GetSeasonDifficultRewardCostRate(this.seasonMgr.seasonSetInfo.seasonLevel);
                rewardPoint += (long)Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(list[i].type, rank) * diffRate);
            }

            uiRewardInfo.ApplyInfo(rank, list.Count, rewardPoint);
            rewardValue = rewardPoint;
        }
        else
        {
            // No winners at this rank shows 0 players and 0 points, and a 0 subtotal is passed
            // back to the sum.
            this.uiRewardInfo.ApplyInfo(rank, 0, 0);
            rewardValue = 0;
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
        UILabel[] label_MyAwardRankTitle;
        [SerializeField]
        UILabel[] label_MyAwardRankCount;
        [SerializeField]
        UILabel[] label_MyAwardRankPoint;
        [SerializeField]
        UILabel label_FinalMyAwardTitle;
        [SerializeField]
        UILabel label_FinalMyAwardPoint;
        [SerializeField]
        UILabel label_RewardDesc;

        /// <summary>
        /// The three rank title arrays must each hold at least three labels, with index 0 for rank
        /// 1. The final title label is optional.
        /// </summary>
        public void Init()
        {
            UIUtil.SetLabel(label_MyAwardRankTitle[0], Manage.Utility.GetStringFormat(911104, 1));
            UIUtil.SetLabel(label_MyAwardRankTitle[1], Manage.Utility.GetStringFormat(911104, 2));
            UIUtil.SetLabel(label_MyAwardRankTitle[2], Manage.Utility.GetStringFormat(911104, 3));

            if (label_FinalMyAwardTitle != null)
                UIUtil.SetLabel(label_FinalMyAwardTitle, Manage.Utility.GetString(911105));

            SetDesc(911106);
        }

        /// <summary>
        /// rank is 1-based: rank 1 writes to index 0 of the count and point arrays.
        /// </summary>
        public void ApplyInfo(int rank, int playerCount, long rewardValue)
        {
            UIUtil.SetLabel(label_MyAwardRankCount[rank - 1], playerCount);
            UIUtil.SetLabel(label_MyAwardRankPoint[rank - 1], Manage.Utility.GetMoneyText(rewardValue));
        }

        public void ApplyFinal(long rewardValue)
        {
            if (label_FinalMyAwardPoint != null)
                UIUtil.SetLabel(label_FinalMyAwardPoint, Manage.Utility.GetMoneyText(rewardValue));
        }

        public void SetDesc(int strid)
        {
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(strid));
        }
    }
}

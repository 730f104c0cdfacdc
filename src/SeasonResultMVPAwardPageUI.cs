/*
 * Builds the result page for one individual award: best pitcher, best batter, season MVP or series
 * MVP. It shows a top bar titled by the award type, the rank-1 winner's record and card, and a
 * reward panel that shows either the points and item or a failure message. ApplyResult stores the
 * type in currType for the title, then fetches the winner once and passes it to both the record
 * step and the reward step. Init must run first, because it hides both result groups and prepares
 * the item widget.
 */
using UnityEngine;
using System;
using System.Text;
using MiniJSON;
using Season;
using Unit;

public class SeasonResultMVPAwardPageUI : UIBase
{
    [SerializeField]
    SeasonResultTopbarInfoUI uiTopbarInfo;
    [SerializeField]
    PlayerRecordGroupUI uiPlayerRecordInfo;
    [SerializeField]
    RewardGroupUI uiRewardInfo;

    [SerializeField]
    UIButton button_Next;
    public dgOnUIEvent onNextPage;

    /// <summary>
    /// Assigned by ApplyResult before SetTitlebarInfo runs, since the title switch reads it rather
    /// than taking a parameter.
    /// </summary>
    PlayerAwardType currType;

    SeasonManager seasonMgr { get { return SeasonManager.Inst; } }

    #region Unity Function
    public override void Init()
    {
        base.Init();
        
        uiPlayerRecordInfo.Init();
        uiRewardInfo.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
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
    public void ApplyResult(PlayerAwardType type)
    {
        currType = type;
        SetTitlebarInfo();

        // Null when the award has no rank-1 winner. The record view is then left as it was, and
        // the reward panel shows the failure message.
        var awarded = seasonMgr.playerAwardMgr.GetPlayerAwardInfo(type, 1);
        SetPlayerRecordInfo(awarded);
        SetRewardInfo(type, awarded);
    }

    void SetTitlebarInfo()
    {
        string title = string.Empty;
        string league = string.Empty;
        string diff = string.Empty;

        int titleStrID = 0;

        // Both MVP types share title 911111. Any other type leaves titleStrID at 0, so string 0 is
        // requested.
        switch(currType)
        {
            case PlayerAwardType.Best_Pitcher:  titleStrID = 911133; break;
            case PlayerAwardType.Best_Batter:   titleStrID = 911134; break;
            case PlayerAwardType.Season_MVP:
            case PlayerAwardType.Series_MVP:    titleStrID = 911111; break;
        }

        title = Manage.Utility.GetString(titleStrID);
        league = Season.App.Utility.GetSeasonResultTitle(this.seasonMgr.seasonInfo.seriesType, this.seasonMgr.userTeamLeague);
        var diffData = Season.Utility.GetSeasonDifficultData(this.seasonMgr.seasonSetInfo.seasonLevel);
        var diffStr = Manage.Utility.GetString(diffData.nameStringID);
        diff = Manage.Utility.GetStringFormat(911036, diffStr);

        uiTopbarInfo.Apply(title, league, diff);
    }

    void SetPlayerRecordInfo(PlayerAwardInfo awardInfo)
    {
        // On a null award the record view is not cleared; it keeps whatever a previous call
        // showed.
        if (awardInfo == null) return;

        uiPlayerRecordInfo.ApplyInfo(awardInfo.record);
    }

    /// <summary>
    /// Success is shown only when the winner's team is the user's team. Points and item are still
    /// computed for other teams' winners, but ApplyRewardInfo ignores them in its failure branch.
    /// For example, 2000 points at rate 1.2 give 2400.
    /// </summary>
    void SetRewardInfo(PlayerAwardType type, PlayerAwardInfo awardInfo)
    {
        if (awardInfo == null)
        {
            uiRewardInfo.ApplyRewardInfo(type, false);
        }
        else
        {
            var isGetItem = (awardInfo.teamID == seasonMgr.userTeamID) ? true : false;
            var diffRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);

            var reward = Season.Utility.GetPlayerRewardPoint(awardInfo.type, 1);
            // Mathf.FloorToInt returns an int, so the scaled value is floored and must fit in an
            // int before it is widened to long.
            var rewardValue = (long)Mathf.FloorToInt(reward * diffRate);
            var itemInfo = Season.Utility.GetPlayerRewardItem(awardInfo.type, 1);
            uiRewardInfo.ApplyRewardInfo(type, isGetItem, rewardValue, itemInfo);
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
    class PlayerRecordGroupUI
    {
        [SerializeField]
        PlayerBaseUI uiPlayerBase;
        [SerializeField]
        PlayerRecordUI uiPlayerRec;

        [SerializeField]
        GameObject go_CardDummy;
        [SerializeField]
        GameObject prefab_SmallCard;

        public void Init()
        {
        }

        /// <summary>
        /// Stops early when no PlayerBase can be built from the record. The stat type of every
        /// record slot is set before the record, base info and card are applied.
        /// </summary>
        public void ApplyInfo(IRecord record)
        {
            PlayerBase player = Season.Utility.GetPlayerBase(record);
            if (player == null) return;

            // 스탯 타입 설정
            for (int i = 0; i < uiPlayerRec.records.Length; i++)
                SetPlayerRecordInfo(i, player.isPitcher);

            uiPlayerRec.Apply(record);
            uiPlayerBase.Apply(player);
            SetPlayerCard(player);
        }

        /// <summary>
        /// Index 0 to 5 maps to a pitcher or batter stat type; any higher index falls through the
        /// switch and gets PlayerRecord.None.
        /// </summary>
        void SetPlayerRecordInfo(int index, bool isPitcher)
        {
            UnitEnum.PlayerRecord type = UnitEnum.PlayerRecord.None;
            switch (index)
            {                                       //                          pitcher, batter
                case 0: type = isPitcher ? UnitEnum.PlayerRecord.Wobpa : UnitEnum.PlayerRecord.Wobba; break;
                case 1: type = isPitcher ? UnitEnum.PlayerRecord.Bao : UnitEnum.PlayerRecord.Bat; break;
                case 2: type = isPitcher ? UnitEnum.PlayerRecord.Hr_A : UnitEnum.PlayerRecord.Run; break;
                case 3: type = isPitcher ? UnitEnum.PlayerRecord.Inn : UnitEnum.PlayerRecord.Hr; break;
                case 4: type = isPitcher ? UnitEnum.PlayerRecord.Whip : UnitEnum.PlayerRecord.Bo; break;
                case 5: type = isPitcher ? UnitEnum.PlayerRecord.P_ERA : UnitEnum.PlayerRecord.Slg; break;
            }
            uiPlayerRec.SetType(index, type);
        }

        /// <summary>
        /// Debug.Break pauses the Editor's play mode so that a null player is noticed. Otherwise a
        /// small card is made under go_CardDummy and filled with the player.
        /// </summary>
        void SetPlayerCard(PlayerBase player)
        {
            if (player == null)
            {
                Debug.LogWarning("!---PLAYERBASE NULL---!");
                Debug.Break();
                return;
            }

            var uiCard = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_SmallCard, false);
            if (uiCard != null)
            {
                UIUtil.SetActive(uiCard, true);
                uiCard.Apply(player);
            }
        }
    }

    [Serializable]
    class RewardGroupUI
    {
        [SerializeField]
        UILabel label_AwardSuccessTitle;
        [SerializeField]
        UILabel label_AwardSuccessDesc;
        [SerializeField]
        UILabel label_RewardTitle;
        [SerializeField]
        UILabel label_RewardPoint;
        [SerializeField]
        GameObject go_MVPRewardInfoGroup;
        [SerializeField]
        UILabel label_SpecialRewardTitle;
        [SerializeField]
        ItemUnitUX uxRewardItem;
        [SerializeField]
        GameObject go_MVPAwardFailedGroup;
        [SerializeField]
        UILabel Label_MVPFailedDesc;
        [SerializeField]
        UILabel label_RewardDesc;

        public void Init()
        {
            UIUtil.SetLabel(label_AwardSuccessTitle, Manage.Utility.GetString(911112));
            UIUtil.SetLabel(label_AwardSuccessDesc, Manage.Utility.GetString(911113));
            UIUtil.SetLabel(label_RewardTitle, Manage.Utility.GetString(911114));
            UIUtil.SetLabel(label_SpecialRewardTitle, Manage.Utility.GetString(911115));
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));

            // Both groups start hidden. ApplyRewardInfo activates one of them and never hides the
            // other.
            UIUtil.SetActive(go_MVPRewardInfoGroup, false);
            UIUtil.SetActive(go_MVPAwardFailedGroup, false);

            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);
        }

        /// <summary>
        /// The default points and item are only used on the success path; the failure path shows
        /// only the description.
        /// </summary>
        public void ApplyRewardInfo(PlayerAwardType type, bool isAwardSuccess, long rewardValue = 0, ItemUnit itemInfo = new ItemUnit())
        {
            if (isAwardSuccess)
            {
                UIUtil.SetActive(go_MVPRewardInfoGroup, true);
                UIUtil.SetLabel(label_RewardPoint, Manage.Utility.GetMoneyText(rewardValue));
                this.uxRewardItem.Apply(itemInfo, true, false);
            }
            else
            {
                UIUtil.SetActive(this.uxRewardItem.gcItemUnit, false);
                UIUtil.SetActive(go_MVPAwardFailedGroup, true);

                SetMVPEmptyDesc(type);
            }
        }

        /// <summary>
        /// Pitcher and batter awards share description 911147, and the two MVP awards share 911116,
        /// each formatted with that award's own title string. Any other type formats string 0 with
        /// an empty title.
        /// </summary>
        void SetMVPEmptyDesc(PlayerAwardType type)
        {
            int descStrID = 0;
            var awardTitle = string.Empty;

            switch (type)
            {
                case PlayerAwardType.Best_Pitcher:
                    descStrID = 911147;
                    awardTitle = Manage.Utility.GetString(911133);
                    break;
                case PlayerAwardType.Best_Batter:
                    descStrID = 911147;
                    awardTitle = Manage.Utility.GetString(911134);
                    break;
                case PlayerAwardType.Season_MVP:
                    descStrID = 911116;
                    awardTitle = Manage.Utility.GetString(911038);
                    break;
                case PlayerAwardType.Series_MVP:
                    descStrID = 911116;
                    awardTitle = Manage.Utility.GetString(911041);
                    break;
            }
            UIUtil.SetLabel(Label_MVPFailedDesc, Manage.Utility.GetStringFormat(descStrID, awardTitle));
        }
    }
}

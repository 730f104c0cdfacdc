/*
 * Builds the golden glove result page: a top bar with title, league and difficulty text, a grid of
 * award slots showing each glove's winner, and a reward panel totalling what the user's team
 * earned. Init must run before ApplyResult, because it creates the card in each slot and sets the
 * fixed reward labels. ApplyResult reads all data from SeasonManager.Inst in one pass. Slots show
 * winners from every team, while the reward panel counts only gloves won by the user's team.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using MiniJSON;
using Season;
using Unit;

public class SeasonResultGoldenGlovePageUI : UIBase
{
    [SerializeField]
    SeasonResultTopbarInfoUI uiTopbarInfo;
    [SerializeField]
    GoldenGloveCardInfoUI uiPlayerCardInfo;
    [SerializeField]
    RewardGroupUI uiRewardInfo;

    [SerializeField]
    UIButton button_Next;
    public dgOnUIEvent onNextPage;

    /// <summary>
    /// Resolves the singleton on every access, so each Apply step reads the manager's current state
    /// rather than a cached copy.
    /// </summary>
    SeasonManager seasonMgr { get { return SeasonManager.Inst; } }

    #region Unity Function
    public override void Init()
    {
        base.Init();

        SetDefaultUI();

        // Creates the slot cards that ApplyPlayer later fills; a slot whose card was never created
        // keeps its old picture.
        uiPlayerCardInfo.Init();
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
        UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
    }
    #endregion

    #region Apply Function
    /// <summary>
    /// Call after Init. The three steps do not depend on each other, and each one reads the season
    /// manager directly.
    /// </summary>
    public void ApplyResult()
    {
        SetTitlebarInfo();
        SetPlayerCardInfo();
        SetRewardInfo();
    }

    void SetTitlebarInfo()
    {
        string type = Manage.Utility.GetString(911109);
        string league = string.Empty;
        string diff = string.Empty;

        league = Season.App.Utility.GetSeasonResultTitle(this.seasonMgr.seasonInfo.seriesType, this.seasonMgr.userTeamLeague);
        // The difficulty name comes from the season level's data entry and is then wrapped in
        // format string 911036.
        var diffData = Season.Utility.GetSeasonDifficultData(this.seasonMgr.seasonSetInfo.seasonLevel);
        var diffStr = Manage.Utility.GetString(diffData.nameStringID);
        diff = Manage.Utility.GetStringFormat(911036, diffStr);

        uiTopbarInfo.Apply(type, league, diff);
    }

    void SetPlayerCardInfo()
    {
        uiPlayerCardInfo.ApplyCardInfo(seasonMgr.seasonInfo, seasonMgr.playerAwardMgr, seasonMgr.userTeamLeague);
    }

    /// <summary>
    /// Sums the rank-1 reward points of every glove won by the user's team, scaled by the
    /// difficulty rate, and collects each glove's rank-1 reward item. For example, two gloves worth
    /// 1000 points each at rate 1.5 give 1500 + 1500 = 3000.
    /// </summary>
    void SetRewardInfo()
    {
        long rewardValue = 0;
        ItemUnits itemUnits = new ItemUnits(10);

        var diffRate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);

        int count = 0;
        List<PlayerAwardInfo> listOfTeam = null;
        // When nothing is gathered, the rank row shows 0 and 0, rewardValue stays 0 and itemUnits
        // stays empty, so ApplyItemInfo later shows the empty group.
        bool exist = this.seasonMgr.playerAwardMgr.GatherGoldenGloveOfTeam(seasonMgr.userTeamID, out listOfTeam);
        if (exist == true)
        {
            for (int i = 0; i < listOfTeam.Count; ++i)
            {
                // When Config.isCYVERA is set and the league is 2, the DH glove is skipped, the same
                // rule that hides its slot in GoldenGloveCardInfoUI.
                if (listOfTeam[i].type == PlayerAwardType.Golden_DH && Config.isCYVERA && seasonMgr.userTeamLeague == 2)
                    continue;

                // Flooring happens per glove, so the loss adds up per award: two gloves of 333
                // points at rate 1.5 give 499 + 499 = 998, not 999.
                rewardValue += Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(listOfTeam[i].type, 1) * diffRate);
                itemUnits.Add(Season.Utility.GetPlayerRewardItem(listOfTeam[i].type, 1));
                count++;
            }

            uiRewardInfo.ApplyRank(count, rewardValue);
        }
        else
        {
            uiRewardInfo.ApplyRank(0, 0);
        }

        // The final total equals the rank total here, because gloves are the only source of points
        // on this page.
        uiRewardInfo.ApplyFinal(rewardValue);
        uiRewardInfo.ApplyItemInfo(itemUnits);
    }
    #endregion

    #region UIEvent
    public void OnNextPage()
    {
        if (onNextPage != null)
            onNextPage();
    }
    #endregion

    /// <summary>
    /// Holds a fixed set of slots, each bound in the inspector to one award type through its
    /// awardType field.
    /// </summary>
    [Serializable]
    class GoldenGloveCardInfoUI
    {
        [SerializeField]
        UIBase cardPrefab;

        [SerializeField]
        AwardSlotUI[] awardSlots = new AwardSlotUI[10];

        public void Init()
        {
            foreach (var slot in awardSlots)
            {
                slot.Init(cardPrefab);
            }
        }

        /// <summary>
        /// For each slot, looks up the rank-1 award of the slot's type. The slot is hidden when no
        /// valid award exists, or when it is the DH glove under the isCYVERA league-2 rule.
        /// Otherwise it is shown with the winner's card, and the team mark is set when the winner
        /// plays for the user's team.
        /// </summary>
        public void ApplyCardInfo(SeasonInfo sInfo, PlayerAwardManager aMgr, int league)
        {
            foreach (var slot in awardSlots)
            {
                var awardInfo = aMgr.GetPlayerAwardInfo(slot.awardType, 1);
                if (awardInfo != null && awardInfo.isValid == true)
                {
                    if (awardInfo.type == PlayerAwardType.Golden_DH && Config.isCYVERA && league == 2)
                    {
                        slot.SetActive(false);
                    }
                    else
                    {
                        var isMyPlayer = sInfo.IsUserTeam(awardInfo.teamID);

                        slot.SetActive(true);
                        slot.ApplyPlayer(awardInfo, isMyPlayer);
                    }
                }
                else
                {
                    slot.SetActive(false);
                }
            }
        }
    }

    [Serializable]
    class AwardSlotUI
    {
        public PlayerAwardType awardType;

        public GameObject slotRoot;
        public CardUI cardItem;
        public GameObject myTeamMark;

        /// <summary>
        /// Instantiates the card only when none exists yet, so calling Init again does not add a
        /// second card. cardPrefab must be assigned.
        /// </summary>
        public void Init(UIBase cardPrefab)
        {
            if (this.cardItem == null)
            {
                this.cardItem = UIUtil.GetPrefab<CardUI>(slotRoot, cardPrefab.gameObject, false);
            }
        }

        public void SetActive(bool value)
        {
            if (this.slotRoot != null)
                this.slotRoot.SetActive(value);
        }

        /// <summary>
        /// The card is updated only if it was created. The team mark is switched on its own, even
        /// when the card is missing.
        /// </summary>
        public void ApplyPlayer(PlayerAwardInfo awardInfo, bool isMyPlayer)
        {
            if (null != this.cardItem)
            {
                if (this.slotRoot != null)
                    this.slotRoot.SetActive(true);
                cardItem.Apply(Season.Utility.GetPlayerBase(awardInfo.record));
            }

            if (null != this.myTeamMark)
                this.myTeamMark.SetActive(isMyPlayer);
        }

        bool IsPitcher(PlayerAwardType type)
        {
            return (type == PlayerAwardType.Golden_P) ? true : false;
        }
    }

    /// <summary>
    /// Shows the gloves count and points for the user's team, the final total, and a single reward
    /// item, or an empty notice when there is none.
    /// </summary>
    [Serializable]
    class RewardGroupUI
    {
        [SerializeField]
        UILabel label_MyAwardRankTitle;
        [SerializeField]
        UILabel label_MyAwardRankCount;
        [SerializeField]
        UILabel label_MyAwardRankPoint;
        [SerializeField]
        UILabel label_FinalMyAwardTitle;
        [SerializeField]
        UILabel label_FinalMyAwardPoint;
        [SerializeField]
        UILabel label_SpecialRewardTitle;
        [SerializeField]
        ItemUnitUX uxRewardItem;
        [SerializeField]
        GameObject go_RewardEmptyGroup;
        [SerializeField]
        UILabel label_RewardEmptyDesc;
        [SerializeField]
        UILabel label_RewardDesc;

        public void Init()
        {
            UIUtil.SetLabel(label_MyAwardRankTitle, Manage.Utility.GetString(911110));
            UIUtil.SetLabel(label_FinalMyAwardTitle, Manage.Utility.GetString(911105));
            UIUtil.SetLabel(label_SpecialRewardTitle, Manage.Utility.GetString(911115));
            UIUtil.SetLabel(label_RewardEmptyDesc, Manage.Utility.GetString(911146));
            UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));

            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);
        }

        public void ApplyRank(int playerCount, long rewardValue)
        {
            UIUtil.SetLabel(label_MyAwardRankCount, playerCount);
            UIUtil.SetLabel(label_MyAwardRankPoint, Manage.Utility.GetMoneyText(rewardValue));
        }

        public void ApplyFinal(long rewardValue)
        {
            UIUtil.SetLabel(label_FinalMyAwardPoint, Manage.Utility.GetMoneyText(rewardValue));
        }

        /// <summary>
        /// Merges all entries into one displayed unit: the counts are summed, and the item ID is
        /// taken from the last entry. For example, entries (A,1) and (A,2) are shown as (A,3).
        /// </summary>
        public void ApplyItemInfo(ItemUnits itemUnits)
        {
            int itemID = 0;
            int itemCnt = 0;

            // A null or empty set shows the empty group and hides the item widget.
            if (itemUnits == null || itemUnits.items.Count == 0)
            {
                UIUtil.SetActive(go_RewardEmptyGroup, true);
                UIUtil.SetActive(this.uxRewardItem.gcItemUnit, false);
            }
            else
            {
                for (int i = 0; i < itemUnits.items.Count; i++)
                {
                    itemID = itemUnits.items[i].itemID;
                    itemCnt += itemUnits.items[i].itemCount;
                }

                var realUnit = new ItemUnit(itemID, itemCnt);
                this.uxRewardItem.Apply(realUnit, true, false);
                UIUtil.SetActive(go_RewardEmptyGroup, false);
            }
        }
    }
}

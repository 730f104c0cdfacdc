/*
 * Builds the season progress panels: an action-point reward track, the pennant-race standings with
 * the user's rank reward, and the postseason bracket with its reward list. SeasonActionPointInfoUI
 * maps the user's points onto a slider whose step markers sit in proportion to each step's point
 * target. It also lists the rewards reached and the point sources from the table.
 * SeasonPennantRaceProgressRankUI opens on the user's own division, and its toggles switch the
 * ranking list among six league/division pairs. SeasonPostSeasonProgressRankUI fills rewards, then
 * labels the bracket rounds in one of three layouts chosen by config flags, highlighting the
 * user's series.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonActionPointInfoUI : MonoBehaviour
{
    /// <summary>
    /// One marker on the reward track, made of a point label, a tinted sprite and a reward icon.
    /// Init must run before Apply, because Apply pushes the item into uxRewardItem.
    /// </summary>
    [System.Serializable]
    public class RewardStepSlotUI
    {
        [SerializeField] private GameObject slot_root;
        [SerializeField] private UILabel    label_point;
        [SerializeField] private UISprite   sprite_point;
        [SerializeField] private Unit.ItemUnitUX uxRewardItem;

        public void Init()
        {
            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);
        }

        public void Apply(int aPoint, ItemUnit rewardItem, bool isGoal)
        {
            // Reached steps (isGoal) tint both the label and the sprite with Color_20; unreached
            // steps use Color_12.
            UIColor color = (isGoal == true) ? CustomColor.Color_20 : CustomColor.Color_12;

            UIUtil.SetActive(slot_root, true);

            UIUtil.SetLabel(label_point, Manage.Utility.GetMoneyText(aPoint), color);
            UIUtil.SetColor(sprite_point, color);

            uxRewardItem.Apply(rewardItem);
        }

        public void Break()
        {
            UIUtil.SetActive(slot_root, false);
        }

		/// <summary>
		/// Places the marker along the slider by the step's share of the maximum. For example,
		/// stepPoint 300 of maxPoint 1200 on a 400-wide background starting at x -200 gives -200 +
		/// 100 = -100. The y position is kept and z becomes 0.
		/// </summary>
		public void SetPosition(int stepPoint, int maxPoint, int initPos, int maxWidth)
		{
            int index = Season.Utility.GetSeasonHomerunDerbyRoundIndex();
            float value = maxWidth * ((float)stepPoint / (float)maxPoint);
            slot_root.transform.localPosition = new Vector3(initPos + value, slot_root.transform.localPosition.y);
		}
    }

    /// <summary>
    /// One row of the point-source list. Rows whose point value is not positive are hidden rather
    /// than shown with zero.
    /// </summary>
    [System.Serializable]
    public class PointInfoSlotUI
    {
        [SerializeField] private GameObject slot_root;
        [SerializeField] private UILabel label_type;
        [SerializeField] private UILabel label_value;

        public void Apply(SeasonActionPointData data)
        {
            if (0 < data.actionPoint)
            {
                UIUtil.SetActive(slot_root, true);
                UIUtil.SetLabel(label_type, data.actionStringID);
                UIUtil.SetLabel(label_value, data.actionPoint);
            }
            else
            {
                UIUtil.SetActive(slot_root, false);
            }
        }
    }

    [SerializeField] private UILabel[]                  label;
    [SerializeField] private UILabel                    label_point;
    [SerializeField] private Unit.ItemUnitUX[]          uxRewardItems;
    [SerializeField] private UISlider                   slider_point;
    [SerializeField] private UILabel                    label_zero_point;
    [SerializeField] private RewardStepSlotUI[]         uxRewardStepSlots;
    [SerializeField] private PointInfoSlotUI[]          uxActionPointInfo;

    void Awake()
    {
        // label needs at least six entries. label[5] is set here and later shown or hidden by
        // SetActionPointStep.
        UIUtil.SetLabel(label[0], 911016);
        UIUtil.SetLabel(label[1], 911640);
        UIUtil.SetLabel(label[2], 915047);
        UIUtil.SetLabel(label[3], 915048);
        UIUtil.SetLabel(label[4], 915049);
        UIUtil.SetLabel(label[5], 911163);
        // label_zero_point is cleared to an empty string in Color_20 here and is not written again
        // in this class.
        UIUtil.SetLabel(label_zero_point, string.Empty, CustomColor.Color_20);

        for (int i = 0; i < uxRewardItems.Length; ++i)
        {
            uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);
        }
        for (int i = 0; i < uxRewardStepSlots.Length; ++i)
        {
            uxRewardStepSlots[i].Init();
        }
    }

    public void Apply(SeasonInfo sInfo)
    {
        UIUtil.SetLabel(this.label_point, Manage.Utility.GetMoneyText(sInfo.actionPoint));

        // ACTIVITY POINT REWARD
        SetActionPointStep(sInfo.seasonLevel, sInfo.actionPoint);

        // ACTIVITY POINT DETAIL INFO
        SetActionPointDesc();
    }

    private void SetActionPointStep(int level, int userActionPiont)
    {
        // This empty ItemUnit is what every reward icon shows when the level has no reward table.
        ItemUnit    rewardItem  = new ItemUnit();

        SeasonActionPointRewardData rewardTable = SeasonActionPointRewardTBL.GetData(level);
        // With no reward table for the level, every step marker is hidden, the slider empties and
        // label[5] is shown.
        if (null == rewardTable)
        {
            for (int i = 0; i < uxRewardItems.Length; ++i)
            {
                uxRewardItems[i].Apply(rewardItem, true);
            }
            for (int i = 0; i < uxRewardStepSlots.Length; ++i)
            {
                uxRewardStepSlots[i].Break();
            }
            slider_point.value = 0f;

            UIUtil.SetActive(label[5], true);
        }
        else
        {
            // Each marker's colour compares its target with the user's points, e.g. with 500
            // points, targets up to and including 500 count as reached.
            for (int i = 0; i < uxRewardStepSlots.Length; ++i)
            {
                SeasonActionPointRewardData.Step rewardStep = rewardTable.GetRewardStep(i);
                uxRewardStepSlots[i].Apply(rewardStep.actionPoint, rewardStep.rewardItem, (rewardStep.actionPoint <= userActionPiont) ? true : false);
                uxRewardStepSlots[i].SetPosition(rewardStep.actionPoint, rewardTable.GetMaxActionPoint(), (int)slider_point.transform.localPosition.x, slider_point.backgroundWidget.width);
            }

            // The reward icons use the two-argument GetRewardStep, which takes the user's points.
            // itemCount counts the valid items it returns, so label[5] shows only when none are
            // valid.
            int itemCount = 0;
            for (int i = 0; i < uxRewardItems.Length; ++i)
            {
                SeasonActionPointRewardData.Step rewardStep = rewardTable.GetRewardStep(i, userActionPiont);
                if (rewardStep.rewardItem.isValid)
                {
                    ++itemCount;
                }
                uxRewardItems[i].Apply(rewardStep.rewardItem, true);
            }

            // The slider fill is the user's points over the table maximum, e.g. 600 of 1200 gives
            // 0.5.
            slider_point.value = (float)userActionPiont / (float)rewardTable.GetMaxActionPoint();

            UIUtil.SetActive(label[5], (itemCount == 0) ? true : false);
        }
    }

    private void SetActionPointDesc()
    {
        List<SeasonActionPointData> actionPointList = SeasonActionPointTBL.GetDataList();

        // Null slots are skipped. Slots past the end of the table get a newly constructed
        // SeasonActionPointData instead of indexing beyond the list.
        for (int i = 0; i < uxActionPointInfo.Length; ++i)
        {
            if (uxActionPointInfo[i] != null)
            {
                SeasonActionPointData data = (i < actionPointList.Count) ? actionPointList[i] : (new SeasonActionPointData());
                uxActionPointInfo[i].Apply(data);
            }
        }
    }
}


public class SeasonPennantRaceProgressRankUI : UIBase
{
    [SerializeField] UILabel[]                  label;
    [SerializeField] UILabel                    label_myRank;
    [SerializeField] SeasonTeamRankUI           TeamRankUI;
    [SerializeField] UIToggleEx[]               toggle_division;
    [SerializeField] Unit.ItemUnitUX            uxRewardItem;

    // INITIALIZE	=======================================================================
    void Awake()
    {
        // label[0] to label[9] get fixed string IDs, so the array needs at least ten entries.
        UIUtil.SetLabel(label[0], 954017);
        UIUtil.SetLabel(label[1], 911503);
        UIUtil.SetLabel(label[2], 911504);
        UIUtil.SetLabel(label[3], 911505);
        UIUtil.SetLabel(label[4], 911506);
        UIUtil.SetLabel(label[5], 911507);
        UIUtil.SetLabel(label[6], 911508);
        UIUtil.SetLabel(label[7], 911509);
        UIUtil.SetLabel(label[8], 911510);
        UIUtil.SetLabel(label[9], 911511);

        uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);
    }
    // ==================================================================================

    // Progress에서 확인 할 때
    public void Apply()
    {
        Season.Team team = Singleton<SeasonManager>.Inst.userTeam;

        int myRank = team.ranking;
        UIUtil.SetLabel(label_myRank, myRank.ToString());

        ItemUnit    rewardItem  = new ItemUnit();

        // The gold reward scales the table's money by the season level's difficulty rate and
        // floors the result. For example, 1000 at a rate of 1.25 gives 1250, and at 0.75 gives
        // 750. With no table row for the rank, the icon shows an empty ItemUnit.
        SeasonPennantRaceRewardData rewardData = SeasonPennantRaceRewardTBL.GetData(myRank);
        if (null != rewardData)
        {
            float rewardRate = Season.Utility.GetSeasonDifficultRewardCostRate(Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel);
            rewardItem  = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), Mathf.FloorToInt(rewardData.rewardMoney * rewardRate));
        }

        uxRewardItem.Apply(rewardItem);

        // toggle_division holds league 1's divisions at indexes 0 to 2 and any other league's at 3
        // to 5, e.g. league 2, division 1 maps to index 3.
        if (team.league == 1)
        {
            UIUtil.SetToggle(toggle_division[team.division - 1], true, true);
        }
        else
        {
            UIUtil.SetToggle(toggle_division[team.division + 2], true, true);
        }

        RefreshRankList(team.league, team.division);
    }

    private void RefreshRankList(int league, int division)
    {
        // If the lookup returns null, the list already on screen is left unchanged.
        Season.TeamRanking teamRanking = Singleton<SeasonManager>.Inst.teamRanking.GetRanking(league, division);
        if (null != teamRanking)
        {
            TeamRankUI.Apply(teamRanking);
        }
    }

    // EVENT =============================================================================
    public void OnToggle_AL_EAST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(1, 1);
    }

    public void OnToggle_AL_CENTER()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(1, 2);
    }

    public void OnToggle_AL_WEST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(1, 3);
    }

    public void OnToggle_NL_EAST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(2, 1);
    }

    public void OnToggle_NL_CENTER()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(2, 2);
    }

    public void OnToggle_NL_WEST()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        RefreshRankList(2, 3);
    }
    // ==================================================================================
}


public class SeasonPostSeasonProgressRankUI : UIBase
{
    [SerializeField] UILabel[]                  label;
    [SerializeField] UILabel                    label_mySeries;
    [SerializeField] Unit.ItemUnitUX[]          uxRewardItems;
    [SerializeField] SeasonPostSeasonTournamentUI tournamentUI;

    void Awake()
    {
        // Only label[0] to label[3] are fixed here. label[4] onward are filled per layout by the
        // Apply helpers.
        UIUtil.SetLabel(label[0], 911612);
        UIUtil.SetLabel(label[1], 911613);
        UIUtil.SetLabel(label[2], 911614);
        UIUtil.SetLabel(label[3], 911615);

        for (int i = 0; i < uxRewardItems.Length; ++i)
        {
            uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);
        }
    }

    /// <summary>
    /// Rewards are filled first, then the bracket. The config flags are checked in the order
    /// CYVERA, SYVIZO, CPBL, so the first one set wins; with none set, the bracket and labels are
    /// left as they were.
    /// </summary>
    public void Apply(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
    {
        // Rewards always come from the PostSeason_S series at the given level, whatever series the
        // user is in. If that data is missing or has no rewards, the icons keep what they showed
        // before.
        SeasonPostSeasonRewardData rewardData = Season.Utility.GetPostSeasonRewardData(SeasonSeries.PostSeason_S, true, level);
        if (null != rewardData && 0 < rewardData.GetRewardCount())
        {
            for (int i = 0; i < uxRewardItems.Length; ++i)
            {
                uxRewardItems[i].Apply(rewardData.GetRewardItem(i));
            }
        }

        // 플레이오프, KLB, CYVERA 중에서 하나만 on 된다는 전제하에
        if (Config.isCYVERA)
        {
            ApplyCYVERATournamentInfo(postSeason, series, level, league);
        }
        else if (Config.isSYVIZO)
        {
            ApplySYVIZOTournamentInfo(postSeason, series, level, league);
        }
        else if (Config.isCPBL)
        {
            ApplyCPBLTournamentInfo(postSeason, series, level, league);
        }
    }

    /// <summary>
    /// Seven bracket labels: for leagues 1 and 2, the C, B and A rounds go to label[4..6] and
    /// label[7..9], and PostSeason_S goes to label[10]. A round matching the user's series is
    /// Color_20 and the rest are Color_10, so a user in the C round sees both leagues' C labels
    /// highlighted.
    /// </summary>
    private void ApplyCYVERATournamentInfo(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
    {
        tournamentUI.Apply(postSeason);

        // Only the CYVERA layout passes the league to the series name, giving separate labels for
        // each league's three rounds.
        UIUtil.SetLabel(label_mySeries, Season.App.Utility.GetPostSeasonSeriseTypeNameID(series, league));

        UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, 1),
            (series == SeasonSeries.PostSeason_C) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[5], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, 1),
            (series == SeasonSeries.PostSeason_B) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[6], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, 1),
            (series == SeasonSeries.PostSeason_A) ? CustomColor.Color_20 : CustomColor.Color_10);

        UIUtil.SetLabel(label[7], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, 2),
            (series == SeasonSeries.PostSeason_C) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[8], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, 2),
            (series == SeasonSeries.PostSeason_B) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[9], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, 2),
            (series == SeasonSeries.PostSeason_A) ? CustomColor.Color_20 : CustomColor.Color_10);

        UIUtil.SetLabel(label[10], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false),
            (series == SeasonSeries.PostSeason_S) ? CustomColor.Color_20 : CustomColor.Color_10);
    }

    /// <summary>
    /// Four labels, one per round (C, B, A and S) in label[4..7], with no league split.
    /// label_mySeries uses the same league-less name.
    /// </summary>
    private void ApplySYVIZOTournamentInfo(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
    {
        tournamentUI.Apply(postSeason);

        UIUtil.SetLabel(label_mySeries, Season.App.Utility.GetPostSeasonSeriseTypeNameID(series, false));

        UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_C, false),
            (series == SeasonSeries.PostSeason_C) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[5], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, false),
            (series == SeasonSeries.PostSeason_B) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[6], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_A, false),
            (series == SeasonSeries.PostSeason_A) ? CustomColor.Color_20 : CustomColor.Color_10);
        UIUtil.SetLabel(label[7], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false),
            (series == SeasonSeries.PostSeason_S) ? CustomColor.Color_20 : CustomColor.Color_10);
    }

    /// <summary>
    /// Only the S round is labelled, in label[4]. This layout does not write label[5] onward.
    /// </summary>
    private void ApplyCPBLTournamentInfo(Season.PostSeason postSeason, SeasonSeries series, int level, int league)
    {
        tournamentUI.Apply(postSeason);

        UIUtil.SetLabel(label_mySeries, Season.App.Utility.GetPostSeasonSeriseTypeNameID(series, false));

        UIUtil.SetLabel(label[4], Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false),
            (series == SeasonSeries.PostSeason_S) ? CustomColor.Color_20 : CustomColor.Color_10);
    }
}

/*
 * Builds the final page of a season result. It has a top bar with the chosen difficulty, a record
 * block for difficulty, pennant race and post-season, and a reward block for action points. Init
 * must run first, since it sets the fixed titles and prepares every reward item slot. ApplyResult
 * then reads the SeasonManager singleton and fills the three blocks. The two nested groups are
 * serialized so their labels are wired in the inspector, and each receives the manager in Apply
 * rather than holding it.
 */
using System;
using UnityEngine;

public class SeasonResultFinalPageUI : UIBase
{
	[Serializable]
	private class FinalRecordGroupUI
	{
		[SerializeField] private UILabel label_RecordTitle;   // "최종 성적" UI 내부 타이틀
		[SerializeField] private UILabel label_LevelTitle;    // 도전 레벨 타이틀
		[SerializeField] private UILabel label_LevelMainValue;// 도전 레벨 값(명예의 전당, 레전드 등등)
		[SerializeField] private UILabel label_LevelSubValue; // 도전 레벨 부연설명

        [SerializeField] private UILabel label_PennantRaceTitle;    // 페넌트레이스 타이틀
        [SerializeField] private UILabel label_PennantRaceMainValue;// 페넌트레이스 결과
        [SerializeField] private UILabel label_PennantRaceSubValue; // 페넌트레이스 결과에 따른 부연 설명

		[SerializeField] private UILabel label_PostSeasonTitle; // 포스트시즌 타이틀
		[SerializeField] private UILabel label_PostSeasonMainValue; // 포스트시즌 성공여부
		[SerializeField] private UILabel label_PostSeasonSubValue;//	포스트시즌 결과

		/// <summary>
		/// Titles are fixed strings, so this runs once from the page's Init rather than on each
		/// Apply.
		/// </summary>
		public void Init()
		{
			UIUtil.SetLabel(label_RecordTitle, Manage.Utility.GetString(911126));
			UIUtil.SetLabel(label_LevelTitle, Manage.Utility.GetString(911008));
            UIUtil.SetLabel(label_PennantRaceTitle, Manage.Utility.GetString(911127));
			UIUtil.SetLabel(label_PostSeasonTitle, Manage.Utility.GetString(911128));
		}

		/// <summary>
		/// Fills only the value labels; the titles stay as Init set them.
		/// </summary>
		public void Apply(SeasonManager seasonMgr)
		{
			SeasonInfo sInfo = seasonMgr.seasonInfo;
			// Difficulty is looked up here from seasonInfo.seasonLevel, while the top bar looks it
			// up from seasonSetInfo.seasonLevel.
			SeasonSettingDifficult seasonDifficult = Season.Utility.GetSeasonDifficultData(sInfo.seasonLevel);

			UIUtil.SetLabel(label_LevelMainValue, GetSeasonLevelType(seasonDifficult.nameStringID));
			UIUtil.SetLabel(label_LevelSubValue, GetSeasonLevelMatchCount(seasonDifficult.gameCount));

			UIUtil.SetLabel(label_PennantRaceMainValue, GetPennatRaceRank(sInfo.pennatRaceRank));
			// Sub line shows the user team's overall win, loss and draw counts taken from its rank
			// info.
			UIUtil.SetLabel(label_PennantRaceSubValue, GetPennatRaceResult(seasonMgr.userTeam.rankInfo));

			UIUtil.SetLabel(label_PostSeasonMainValue, GetPostSeasonRank(sInfo.seriesRank, sInfo.isHasPostSeason, seasonMgr.userTeamLeague));
			UIUtil.SetLabel(label_PostSeasonSubValue, GetPostSeasonResult(sInfo, seasonMgr.postSeason));
		}

		private string GetSeasonLevelType(int seasonNameID)
		{
			return (seasonNameID == 0) ? "-" : Manage.Utility.GetString(seasonNameID);
		}

		private string GetSeasonLevelMatchCount(int gameCount)
		{
			return Manage.Utility.GetStringFormat(911034, gameCount);
		}

		private string GetPennatRaceRank(int ranking)
		{
			return Manage.Utility.GetStringFormat(900414, ranking);
		}

		// 페넌트레이스 경기 결과
		private string GetPennatRaceResult(Season.TeamRankInfo rankInfo)
		{
			return Manage.Utility.GetStringFormat(913011, rankInfo.winCount, rankInfo.loseCount, rankInfo.drawCount);
		}

		// 포스트시즌 진출여부
		private string GetPostSeasonRank(int ranking, bool isHasPostSeason, int userTeamLeague)
		{
			return isHasPostSeason ? Season.App.Utility.GetPostSeasonSeriseResultName(ranking, userTeamLeague) : "-";
		}

		// 포스트시즌 경기 결과
		private string GetPostSeasonResult(SeasonInfo sInfo, Season.PostSeason postSeason)
		{
			// A missing post-season object or a season without a post-season both give "-" before
			// any schedule is searched.
			if (postSeason == null) { return "-"; }
			if (!sInfo.isHasPostSeason) { return "-"; }

			Season.PostSeasonSchedule userPostSeasonSchedule = null;
			// SeriesResult reads the PostSeason_S schedule, the same as PostSeason_S itself; any
			// other series value leaves the schedule null, and the method ends with "-".
			switch ((SeasonSeries)sInfo.seriesRank)
			{
			case SeasonSeries.SeriesResult: userPostSeasonSchedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_S); break;
			case SeasonSeries.PostSeason_S: userPostSeasonSchedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_S); break;
			case SeasonSeries.PostSeason_A: userPostSeasonSchedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_A); break;
			case SeasonSeries.PostSeason_B: userPostSeasonSchedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_B); break;
			case SeasonSeries.PostSeason_C: userPostSeasonSchedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_C); break;
			}

			Season.PostSeasonSchedule.TEAM userTeam = null;
			// The record comes from whichever side of the user's series is flagged as the user's
			// team; if both sides were flagged, the second team would be used. A missing, non-user
			// or disabled series gives "-".
			if (userPostSeasonSchedule != null && userPostSeasonSchedule.isUserMatch && userPostSeasonSchedule.isSeriesEnable)
			{
				if (userPostSeasonSchedule.firstTeam.isUserTeam) { userTeam = userPostSeasonSchedule.firstTeam; }
				if (userPostSeasonSchedule.secondTeam.isUserTeam) { userTeam = userPostSeasonSchedule.secondTeam; }
			}

			if (userTeam != null)
			{
				return Manage.Utility.GetStringFormat(912090, userTeam.winCount, userTeam.loseCount, userTeam.drawCount);
			}
			return "-";
		}
	}

	[Serializable]
	private class RewardGroupUI
	{
		[SerializeField] private UILabel label_UserActionPointTitle;
		[SerializeField] private UILabel label_UserActionPointValue;

		[SerializeField] private UILabel label_ActionPointRewardTitle;
		[SerializeField] private Unit.ItemUnitUX[] uxRewardItems;

		[SerializeField] private GameObject go_RewardEmptyGroup;
		[SerializeField] private UILabel label_RewardEmptyDesc;

		[SerializeField] private UILabel label_ResultDesc;
		[SerializeField] private UILabel label_RewardDesc;

		public void Init()
		{
			UIUtil.SetLabel(label_UserActionPointTitle, Manage.Utility.GetString(911129));
			UIUtil.SetLabel(label_ActionPointRewardTitle, Manage.Utility.GetString(911130));
			UIUtil.SetLabel(label_RewardEmptyDesc, Manage.Utility.GetString(911163));
			UIUtil.SetLabel(label_ResultDesc, Manage.Utility.GetString(911131));
			UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));

			// Slots must be initialised here before SetRewardItem applies items to them.
			for (int i = 0; i < uxRewardItems.Length; i++)
			{
				uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
			}
		}

		public void Apply(SeasonManager seasonMgr)
		{
			SetActionPointInfo(seasonMgr.seasonInfo.actionPoint);
			SetRewardItem(seasonMgr.seasonInfo);
		}

		private void SetActionPointInfo(int actionPoint)
		{
			UIUtil.SetLabel(label_UserActionPointValue, Manage.Utility.GetMoneyText(actionPoint));
		}

		private void SetRewardItem(SeasonInfo sInfo)
		{
			// Reward table is keyed by season level; with no row for that level, every slot gets
			// an empty ItemUnit and the empty-reward notice is shown.
			SeasonActionPointRewardData data = SeasonActionPointRewardTBL.GetData(sInfo.seasonLevel);
			if (data == null)
			{
				ItemUnit tmpItemUnit = new ItemUnit();
				for (int i = 0; i < uxRewardItems.Length; i++)
				{
					uxRewardItems[i].Apply(tmpItemUnit, true, false);
				}
				UIUtil.SetActive(go_RewardEmptyGroup, true);
				return;
			}

			int rewardItemCount = 0;
			// Slot i shows the reward for step i at the current action point total; every slot is
			// filled, but only valid items are counted.
			for (int i = 0; i < uxRewardItems.Length; i++)
			{
				SeasonActionPointRewardData.Step rewardStep = data.GetRewardStep(i, sInfo.actionPoint);
				if (rewardStep.rewardItem.isValid == true)
				{
					rewardItemCount++;
				}
				uxRewardItems[i].Apply(rewardStep.rewardItem, true, false);
			}

			// Notice shows only when no slot got a valid item, e.g. three slots with two valid
			// items give a count of 2 and hide it.
			UIUtil.SetActive(go_RewardEmptyGroup, (rewardItemCount == 0 ? true : false));
		}
	}

	[SerializeField]
	private SeasonResultTopbarInfoUI uiTopbarInfo;

	[SerializeField]
	private FinalRecordGroupUI uiFinalRecordInfo;

	[SerializeField]
	private RewardGroupUI uiRewardInfo;

	[SerializeField]
	private UIButton button_Next;
	
	public dgOnUIEvent onNextPage;
	
	/// <summary>
	/// Read on every use, so each Apply sees the current singleton.
	/// </summary>
	private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

	public override void Init()
	{
		base.Init();
		uiFinalRecordInfo.Init();
		uiRewardInfo.Init();
		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	void SetDefaultUI()
	{
		UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(900951)); //확인
	}

	/// <summary>
	/// Expects Init to have run; fills the top bar, then the record block, then the rewards, all
	/// from SeasonManager.
	/// </summary>
	public void ApplyResult()
	{
		SetTitlebarInfo();
		SetFinalRecordInfo();
		SetResultInfo();
	}

	void SetTitlebarInfo()
	{
		string seasonCaption = Manage.Utility.GetString(911125); // "시즌 종료"
		string subTitleInfo = string.Empty;
		string mainTitleInfo = string.Empty;

		SeasonSettingDifficult selectSeasonInfo = Season.Utility.GetSeasonDifficultData(seasonMgr.seasonSetInfo.seasonLevel);
		// With no difficulty data the top bar is left as it was.
		if (selectSeasonInfo == null) { return; }

		string seasonDifficultyName = Manage.Utility.GetString(selectSeasonInfo.nameStringID);
		mainTitleInfo = Manage.Utility.GetStringFormat(911036, seasonDifficultyName);

		subTitleInfo = Manage.Utility.GetStringFormat(911142, selectSeasonInfo.gameCount);
		uiTopbarInfo.Apply(seasonCaption, subTitleInfo, mainTitleInfo);
	}

	void SetFinalRecordInfo()
	{
		uiFinalRecordInfo.Apply(seasonMgr);
	}

	void SetResultInfo()
	{
		uiRewardInfo.Apply(seasonMgr);
	}

	public void OnNextPage()
	{
		if (onNextPage != null)
		{
			onNextPage();
		}
	}
}

using UnityEngine;

/// <summary>
/// 시즌 메인 화면: 시즌/라운드/우리 팀 성적, 일정표와 순위표, 그리고 메뉴 버튼들.
/// </summary>
public class SeasonMainUI : UIBase
{
	[SerializeField] private UILabel label_Season;		// 연도와 난이도
	[SerializeField] private UILabel label_Round;		// 현재 라운드
	[SerializeField] private UILabel label_Record;		// 우리 팀 순위와 전적
	[SerializeField] private UILabel label_Mission;		// 시즌 미션
	[SerializeField] private SeasonScheduleUI uiSchedule;
	[SerializeField] private SeasonTeamRankUI uiTeamRank;
	[SerializeField] private UIButton button_Play;
	[SerializeField] private UIButton button_Auto;
	[SerializeField] private UIButton button_Progress;
	[SerializeField] private UIButton button_Award;

	public dgOnUIEvent onPlay;
	public dgOnUIEvent onAuto;
	public dgOnUIEvent onProgress;
	public dgOnUIEvent onAward;

	public override void Init()
	{
		base.Init();

		if (null != button_Play) EventDelegate.Add(button_Play.onClick, OnClickPlay);
		if (null != button_Auto) EventDelegate.Add(button_Auto.onClick, OnClickAuto);
		if (null != button_Progress) EventDelegate.Add(button_Progress.onClick, OnClickProgress);
		if (null != button_Award) EventDelegate.Add(button_Award.onClick, OnClickAward);

		UIUtil.SetButton(button_Play, true, 911620);
		UIUtil.SetButton(button_Auto, true, 911176);
		UIUtil.SetButton(button_Progress, true, 954007);
		UIUtil.SetButton(button_Award, true, 911501);
	}

	public override void Clear()
	{
		onPlay = null;
		onAuto = null;
		onProgress = null;
		onAward = null;
		base.Clear();
	}

	public void Apply(SeasonManager sMgr)
	{
		if (null == sMgr || !sMgr.isValid)
			return;

		UIUtil.SetLabel(label_Season, string.Format("{0} Lv.{1}", sMgr.seasonYear, sMgr.seasonLevel));
		UIUtil.SetLabel(label_Round, Season.App.Utility.GetSeasonRoundName(sMgr.roundNumber));

		Season.Team team = sMgr.userTeam;
		if (null != team)
		{
			UIUtil.SetLabel(label_Record, string.Format("{0} : {1}-{2}-{3}", team.ranking,
				team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount));
		}

		if (null != uiSchedule && sMgr.pennantRace.isValid)
			uiSchedule.Apply();

		if (null != uiTeamRank)
		{
			Season.TeamRanking ranking = sMgr.teamRanking.GetRanking(sMgr.userTeamLeague);
			if (null != ranking)
				uiTeamRank.Apply(ranking);
		}
	}

	public void ApplyMission(SeasonManager sMgr)
	{
		if (null == sMgr.missionMgr || !sMgr.missionMgr.isValid)
			return;
		UIUtil.SetLabel(label_Mission, Manage.Utility.GetString(911640));
	}

	void OnClickPlay()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onPlay) onPlay();
	}

	void OnClickAuto()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onAuto) onAuto();
	}

	void OnClickProgress()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != onProgress) onProgress();
	}

	void OnClickAward()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != onAward) onAward();
	}
}

/*
 * Draws the season main screen from SeasonManager: season and level, round name, the user team's
 * rank and record, its schedule, its league standings, mission progress and, during the all-star
 * break, the two all-star teams. Init wires every button to a handler that plays a sound and calls
 * the matching public callback if one is set, so the owning scene decides what each button does.
 * Apply refreshes everything except the mission text, which ApplyMission sets separately. The
 * all-star widgets share allStarTeamID, the team currently on display.
 */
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
	[SerializeField] private UILabel label_Schedule;	// 우리 팀 일정과 결과
	[SerializeField] private UILabel label_Standings;	// 순위표
	[SerializeField] private UIButton button_Play;
	[SerializeField] private UIButton button_Simul;
	[SerializeField] private UIButton button_Auto;
	[SerializeField] private UIButton button_Progress;
	[SerializeField] private UIButton button_Award;
	[SerializeField] private SeasonAllStarTeamSelectUI uiAllStarSelect;	// 올스타 휴식기: 두 올스타 팀
	[SerializeField] private SeasonAllStarTeamRosterUI uiAllStarRoster;	// 보고 있는 올스타 팀의 선발 명단
	[SerializeField] private UIButton button_AllStarTeam;				// 보고 있는 올스타 팀의 투수와 타자 모두

	/// <summary>
	/// Set by ApplyAllStarTeam, and read when toggling teams or opening the full team preview.
	/// </summary>
	int allStarTeamID;	// 보고 있는 올스타 팀

	public dgOnUIEvent onPlay;
	public dgOnUIEvent onSimul;
	public dgOnUIEvent onAuto;
	public dgOnUIEvent onProgress;
	public dgOnUIEvent onAward;

	public override void Init()
	{
		base.Init();

		if (null != button_Play) EventDelegate.Add(button_Play.onClick, OnClickPlay);
		if (null != button_Simul) EventDelegate.Add(button_Simul.onClick, OnClickSimul);
		if (null != button_Auto) EventDelegate.Add(button_Auto.onClick, OnClickAuto);
		if (null != button_Progress) EventDelegate.Add(button_Progress.onClick, OnClickProgress);
		if (null != button_Award) EventDelegate.Add(button_Award.onClick, OnClickAward);
		if (null != button_AllStarTeam) EventDelegate.Add(button_AllStarTeam.onClick, OnClickAllStarTeam);
		if (null != uiAllStarSelect) uiAllStarSelect.onChangeTeam = OnChangeAllStarTeam;
		if (null != uiAllStarRoster) uiAllStarRoster.Init();

		UIUtil.SetButton(button_Play, true, 911620);
		UIUtil.SetButton(button_Simul, true, 900423);
		UIUtil.SetButton(button_Auto, true, 911176);
		UIUtil.SetButton(button_Progress, true, 954007);
		UIUtil.SetButton(button_Award, true, 911501);
	}

	public override void Clear()
	{
		onPlay = null;
		onSimul = null;
		onAuto = null;
		onProgress = null;
		onAward = null;
		base.Clear();
	}

	public void Apply(SeasonManager sMgr)
	{
		// Nothing is redrawn for a missing or invalid manager, so the labels keep their old text.
		if (null == sMgr || !sMgr.isValid)
			return;

		UIUtil.SetLabel(label_Season, string.Format("{0} Lv.{1}", sMgr.seasonYear, sMgr.seasonLevel));
		UIUtil.SetLabel(label_Round, Season.App.Utility.GetSeasonRoundName(sMgr.roundNumber));

		Season.Team team = sMgr.userTeam;
		if (null != team)
		{
			// Rank first, then wins-losses-draws, e.g. "3 : 10-5-1".
			UIUtil.SetLabel(label_Record, string.Format("{0} : {1}-{2}-{3}", team.ranking,
				team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount));
		}

		// The schedule label is refreshed only while the pennant race is valid.
		if (sMgr.pennantRace.isValid)
			UIUtil.SetLabel(label_Schedule, GetScheduleText(sMgr));

		Season.TeamRanking ranking = sMgr.teamRanking.GetRanking(sMgr.userTeamLeague);
		if (null != ranking)
			UIUtil.SetLabel(label_Standings, GetStandingsText(ranking));

		// 올스타 휴식기(SeasonScene.OnAllStarBreak): 꾸린 두 올스타 팀을 유저의 팀부터 보여 준다
		bool isAllStarBreak = sMgr.isPlayAllStar && null != sMgr.asFactory;
		// The selector, roster and full-team button are shown only together, and only when the
		// all-star flag is on and the team factory exists.
		UIUtil.SetActive(uiAllStarSelect, isAllStarBreak);
		UIUtil.SetActive(uiAllStarRoster, isAllStarBreak);
		UIUtil.SetActive(button_AllStarTeam, isAllStarBreak);
		if (isAllStarBreak)
		{
			uiAllStarSelect.Apply();
			ApplyAllStarTeam(sMgr.asFactory.userTeamID);
		}
	}

	void ApplyAllStarTeam(int teamID)
	{
		SeasonManager sMgr = Singleton<SeasonManager>.Inst;
		allStarTeamID = teamID;
		// Any ID other than aTeamID shows bTeam.
		uiAllStarRoster.Apply((teamID == sMgr.asFactory.aTeamID) ? sMgr.asFactory.aTeam : sMgr.asFactory.bTeam, sMgr.matchDataMgr.teamMgr);
	}

	// 올스타 팀은 둘이라, 바뀌면 다른 팀이다.
	void OnChangeAllStarTeam()
	{
		SeasonManager sMgr = Singleton<SeasonManager>.Inst;
		// Flips between the two teams: from aTeamID it goes to bTeamID, and from anything else
		// back to aTeamID.
		ApplyAllStarTeam((allStarTeamID == sMgr.asFactory.aTeamID) ? sMgr.asFactory.bTeamID : sMgr.asFactory.aTeamID);
	}

	void OnClickAllStarTeam()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SeasonAllStarTeamPreviewBoxUI.Open(Singleton<SeasonManager>.Inst.matchDataMgr.teamMgr.GetTeam(allStarTeamID), true);
	}

	static string GetTeamName(int teamID)
	{
		TeamListData data = TeamListTBL.GetData(teamID);
		// Falls back to the numeric ID as text when the team table has no row.
		return (null != data) ? data.teamName : teamID.ToString();
	}

	/// <summary>
	/// 우리 팀 경기: 라운드, 상대(원정이면 @), 끝난 경기는 승패와 점수, 지금 라운드는 표시.
	/// </summary>
	static string GetScheduleText(SeasonManager sMgr)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (Season.MatchInfo info in sMgr.pennantRace.matchSchedule.matchInfos)
		{
			// Only the user's own matches are listed.
			if (!info.isUserMatch)
				continue;

			// Home is decided by comparing with userTeamID; home matches read "vs" and away
			// matches "@".
			bool isHome = (info.homeTeamID == sMgr.userTeamID);
			int otherID = isHome ? info.awayTeamID : info.homeTeamID;
			sb.AppendFormat("{0} {1}{2}", Season.App.Utility.GetSeasonRoundName(info.roundNumber), isHome ? "vs " : "@ ", GetTeamName(otherID));
			if (info.isMatchEnd)
			{
				int my = isHome ? info.homeTeamScore : info.awayTeamScore;
				int other = isHome ? info.awayTeamScore : info.homeTeamScore;
				// Scores are turned to the user's side first, so an away game lost 3 to 5 prints "
				// L 3:5" and an even score prints " D".
				sb.AppendFormat(" {0} {1}:{2}", (my > other) ? "W" : ((my < other) ? "L" : "D"), my, other);
			}
			else if (info.roundNumber == sMgr.roundNumber)
			{
				// An unfinished match in the current round gets a marker, while unfinished matches
				// in other rounds get no suffix.
				sb.Append(" <");
			}
			sb.Append('\n');
		}
		return sb.ToString();
	}

	/// <summary>
	/// 순위, 팀, 승-패-무, 승률, 경기차.
	/// </summary>
	static string GetStandingsText(Season.TeamRanking ranking)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (Season.TeamRankInfo info in ranking.teamRanks)
		{
			// Win rate has three decimals and games behind one, e.g. "2. X 10-5-1 0.667 1.5"; a
			// games-behind value of zero or less prints "-".
			sb.AppendFormat("{0}. {1} {2}-{3}-{4} {5:0.000} {6}\n", info.ranking, GetTeamName(info.teamID),
				info.winCount, info.loseCount, info.drawCount, info.winRate, (0f < info.gameBehind) ? info.gameBehind.ToString("0.0") : "-");
		}
		return sb.ToString();
	}

	/// <summary>
	/// 시즌 미션마다 목표와 달성한 선수들(없으면 -).
	/// </summary>
	public void ApplyMission(SeasonManager sMgr)
	{
		// Without a valid mission manager the mission label is left unchanged.
		if (null == sMgr.missionMgr || !sMgr.missionMgr.isValid)
			return;

		System.Text.StringBuilder sb = new System.Text.StringBuilder(Manage.Utility.GetString(911640));
		foreach (Season.MissionInfo info in sMgr.missionMgr.lstInfo)
		{
			// Each mission starts a new line with its formatted goal, followed by the names of the
			// players who reached it, or " -" when none have.
			sb.AppendFormat("\n{0}:", Manage.Utility.GetStringFormat(info.data.stringID, info.data.goal));
			foreach (PlayerBase player in info.players)
				sb.AppendFormat(" {0}", player.name);
			if (0 == info.players.Count)
				sb.Append(" -");
		}
		UIUtil.SetLabel(label_Mission, sb.ToString());
	}

	void OnClickPlay()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onPlay) onPlay();
	}

	void OnClickSimul()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onSimul) onSimul();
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

using System;
using System.Text;
using UnityEngine;
using TurnVersus;

/// <summary>
/// The turn versus lobby: this week's number, activity point and grade, the time left and the
/// week's batting records; the matches in progress (play when it is the user's turn, push when it
/// is the other's) and the finished ones (their records), and the button that finds a new match.
/// </summary>
public class TurnVersusMainUI : UIBase
{
	[SerializeField] UILabel			label_Weekly;
	[SerializeField] UILabel			label_ActivePoint;
	[SerializeField] UILabel			label_Grade;
	[SerializeField] UILabel			label_RemainTime;
	[SerializeField] UILabel			label_Records;
	[SerializeField] Unit.ScrollViewUI	unit_MatchList;

	public Action				onFindMatch	{ get; set; }
	public Action<MatchInfo>	onPlay		{ get; set; }
	public Action<MatchInfo>	onInfo		{ get; set; }
	public Action<MatchInfo>	onPush		{ get; set; }

	public override void Init()
	{
		base.Init();
		if (unit_MatchList != null) unit_MatchList.Init();
	}

	public void Apply(TurnVersusManager mgr)
	{
		if (mgr == null || mgr.weeklyInfo == null) return;

		UIUtil.SetLabel(label_Weekly, Manage.Utility.GetStringFormat(915030, mgr.weeklyNo));
		UIUtil.SetLabel(label_ActivePoint, Manage.Utility.GetMoneyText(mgr.gradePoint));
		TurnVersusActivePointGrade grade = TurnVersusActivePointGradeTBL.GetDataByPoint(mgr.gradePoint);
		UIUtil.SetLabel(label_Grade, (grade != null) ? Manage.Utility.GetString(grade.GradeName) : "-");
		TimeSpan remain = mgr.remainTime;
		UIUtil.SetLabel(label_RemainTime, string.Format("{0}d {1:00}:{2:00}", remain.Days, remain.Hours, remain.Minutes));

		// 타순, 삼진, 땅볼, 뜬공, 안타, 출루, 득점, 타점 (이닝 종료가 더하는 순서)
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < 8; i++)
		{
			if (0 < i) sb.Append(" / ");
			sb.Append(mgr.weeklyInfo.weeklyRecord[i]);
		}
		UIUtil.SetLabel(label_Records, sb.ToString());

		ApplyMatches(mgr);
	}

	void ApplyMatches(TurnVersusManager mgr)
	{
		if (unit_MatchList == null) return;
		unit_MatchList.RemoveAll();
		foreach (MatchInfo info in mgr.matchList)
			AddMatch(info, true);
		foreach (MatchInfo info in mgr.historyList)
			AddMatch(info, false);
		unit_MatchList.Reposition();
		unit_MatchList.ResetPosition();
	}

	void AddMatch(MatchInfo info, bool isPlay)
	{
		TurnVersusMatchItemUI item = unit_MatchList.AddItem<TurnVersusMatchItemUI>();
		if (item == null) return;
		item.OnPlay = OnPlay;
		item.OnInfo = OnInfo;
		item.OnPush = OnPush;
		item.Apply(info, isPlay);
	}

	void OnPlay(MatchInfo info)	{ if (onPlay != null) onPlay(info); }
	void OnInfo(MatchInfo info)	{ if (onInfo != null) onInfo(info); }
	void OnPush(MatchInfo info)	{ if (onPush != null) onPush(info); }

	public void OnClickFindMatch()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onFindMatch != null) onFindMatch();
	}

	public void OnClickGradeInfo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		TurnVersusGradeInfoBoxUI.Open();
	}
}

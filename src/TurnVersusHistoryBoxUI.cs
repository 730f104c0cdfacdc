/*
 * Shows a finished turn versus game. Open activates the box through MainUI, and Apply writes both
 * team names and the score. Apply also keeps both teams' records, so the tab buttons can switch
 * the batter list without being given them again; isMyTeam tells which record is showing.
 */
using UnityEngine;
using Match;

/// <summary>
/// The records of a turn versus game: both teams' names and score, and the batter records of the
/// user's team or, after the tab is switched, of the other team.
/// </summary>
public class TurnVersusHistoryBoxUI : UIBase
{
	[SerializeField] UILabel					label_AwayTeam;
	[SerializeField] UILabel					label_HomeTeam;
	[SerializeField] UILabel					label_Score;
	[SerializeField] ClubOccupyBatterInfoUI		uiBatterInfo;

	TeamRecord	myRecord;
	TeamRecord	otherRecord;
	public bool	isMyTeam	{ get; private set; }

	public static TurnVersusHistoryBoxUI Open(TeamRecord myRecord, TeamRecord otherRecord, GameResult result, TeamInfo awayTeam, TeamInfo homeTeam, bool isMyTeam)
	{
		TurnVersusHistoryBoxUI ui = MainUI.ActiveUI<TurnVersusHistoryBoxUI>(UI.TurnVersusHistoryBoxUI, new UIResc("TurnVersus/TurnVersusHistoryBoxUI"));
		if (ui != null)
			ui.Apply(myRecord, otherRecord, result, awayTeam, homeTeam, isMyTeam);
		return ui;
	}

	public override void Init()
	{
		base.Init();
		// The batter info child is initialized along with the box, so it is ready before the first
		// Apply.
		if (uiBatterInfo != null)
			uiBatterInfo.Init();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Apply(TeamRecord myRecord, TeamRecord otherRecord, GameResult result, TeamInfo awayTeam, TeamInfo homeTeam, bool isMyTeam)
	{
		this.myRecord = myRecord;
		this.otherRecord = otherRecord;

		UIUtil.SetLabel(label_AwayTeam, (awayTeam != null) ? awayTeam.teamName : string.Empty);
		UIUtil.SetLabel(label_HomeTeam, (homeTeam != null) ? homeTeam.teamName : string.Empty);
		// Shown as away : home, e.g. "3 : 5", and as "-" when there is no result or it is not
		// valid.
		UIUtil.SetLabel(label_Score, (result != null && result.isValid) ? string.Format("{0} : {1}", result.awayScore, result.homeScore) : "-");

		SelectTeam(isMyTeam);
	}

	public void SelectTeam(bool isMyTeam)
	{
		// Set even when no batter info view is wired, so the tab state stays in step with the last
		// click.
		this.isMyTeam = isMyTeam;
		if (uiBatterInfo != null)
			uiBatterInfo.Apply(isMyTeam ? myRecord : otherRecord);
	}

	public void OnClickMyTeam()		{ SelectTeam(true); }
	public void OnClickOtherTeam()	{ SelectTeam(false); }

	public void OnClose()
	{
		MainUI.InactiveUI<TurnVersusHistoryBoxUI>(UI.TurnVersusHistoryBoxUI);
	}
}

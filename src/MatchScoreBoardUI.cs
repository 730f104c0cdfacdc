/*
 * Top-level match scoreboard that shows the away and home teams and forwards a game score to the
 * per-inning grid and to the run, hit, error and ball totals. The three Apply overloads accept
 * different team data types, but each one ends in RefreshScore. RefreshScore can also be called
 * alone to update the score without touching the team panels. Layout calls and the two reposition
 * flags pass straight through to the inning grid, and each forwarding step is skipped when its
 * target is not assigned.
 */
using UnityEngine;

//--------------------------------------------------------------------------------
public class MatchScoreBoardUI : UIBase
{
	//--------------------------------------------------------------------------------
	// Field
	#region UI Setting 1
	[SerializeField]
	public UILabel		label_team			= null;

	[SerializeField]
	public Unit.TeamInfoUI unit_awayTeamInfo	= null;
	[SerializeField]
	public Unit.TeamInfoUI unit_homeTeamInfo	= null;

	[SerializeField]
	public MatchInningScoreUI match_InningScore = null;
	[SerializeField]
	public MatchScoreRecordUI match_scoreRecord = null;

	/// <summary>
	/// Proxies the inning grid's flag; it reads false and ignores writes when no inning grid is
	/// assigned.
	/// </summary>
	public bool isGridRepos
	{
		get { return (match_InningScore != null) ? match_InningScore.isGridRepos : false; }
		set { if (match_InningScore != null) match_InningScore.isGridRepos = value; }
	}
	public bool isViewRepos
	{
		get { return (match_InningScore != null) ? match_InningScore.isViewRepos : false; }
		set { if (match_InningScore != null) match_InningScore.isViewRepos = value; }
	}

	#endregion

	//--------------------------------------------------------------------------------
	// Method
	#region UI Setting 1
	//--------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();
		// Sets the fixed team header text once, during Init.
		UIUtil.SetLabel(label_team, 912236);
	}
	//--------------------------------------------------------------------------------
	public override void Clear()
	{
		base.Clear();
	}
	//--------------------------------------------------------------------------------
	public void Apply(
		Match.TeamInfo awayTeam,
		Match.TeamInfo homeTeam,
		Match.GameScore gameScore)
	{
		if (null != unit_awayTeamInfo)
			unit_awayTeamInfo.Apply(awayTeam);

		if (null != unit_homeTeamInfo)
			unit_homeTeamInfo.Apply(homeTeam);

		RefreshScore(gameScore);
	}
	public void Apply(
		Season.Team awayTeam,
		Season.Team homeTeam,
		Match.GameScore gameScore)
	{
		if (null != unit_awayTeamInfo)
			unit_awayTeamInfo.Apply(awayTeam);

		if (null != unit_homeTeamInfo)
			unit_homeTeamInfo.Apply(homeTeam);

		RefreshScore(gameScore);
	}
	public void Apply(
		Versus.MatchTeam awayTeam,
		Versus.MatchTeam homeTeam,
		Match.GameScore gameScore)
	{
		if (null != unit_awayTeamInfo)
			unit_awayTeamInfo.Apply(awayTeam);

		if (null != unit_homeTeamInfo)
			unit_homeTeamInfo.Apply(homeTeam);

		RefreshScore(gameScore);
	}
	//--------------------------------------------------------------------------------
	public void RefreshScore(Match.GameScore gameScore)
	{
		// A null score reaches MatchInningScoreUI.Apply, which reads score.inning directly,
		// whereas MatchScoreRecordUI falls back to zeros.
		if (null != match_InningScore)
			match_InningScore.Apply(gameScore);

		if (null != match_scoreRecord)
			match_scoreRecord.Apply(gameScore);
	}
	//--------------------------------------------------------------------------------
	public void Reposition()
	{
		if (match_InningScore != null)
		{
			match_InningScore.Reposition();
		}
	}
	//--------------------------------------------------------------------------------
	public void ResetPosition()
	{
		if (match_InningScore != null)
		{
			match_InningScore.ResetPosition();
		}
	}
	//--------------------------------------------------------------------------------
	public void SetDrag(float x = 0f, float y = 0f)
	{
		// x and y default to 0 and go to the scroll view's SetDragAmount with its third argument
		// false.
		if (match_InningScore != null)
		{
			match_InningScore.SetDrag(x, y);
		}
	}
	#endregion
}

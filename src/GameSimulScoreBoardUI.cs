/*
 * Drives the score board and the ball, strike and out display during a simulated game. Init hooks
 * Refresh to the game interface and draws everything once. Later Refresh calls redraw only the
 * scores and counts. The isRepositionNow flag makes the board reset its position and drag once on
 * the first draw, and again after an inning change.
 */
using UnityEngine;
using Match;

public class GameSimulScoreBoardUI : UIBase, Match.IGameStateUI
{
	[SerializeField] MatchScoreBoardUI		match_ScoreBoardUI;
	[SerializeField] GameInningInfoUI		game_InningInfoUI;
	
	/// <summary>
	/// Starts true so the first draw repositions the board; Apply or Refresh clears it right after
	/// repositioning.
	/// </summary>
	bool isRepositionNow = true;
	
	GameManager gameMgr{
		get{ return Match.Instance.gameMgr; }
	}
	
	GameInfo gameInfo{
		get{ return gameMgr.gameInfo; }
	}

	GameScore gameScore{
		get{ return gameInfo.gameScore; }
	}

	Team awayTeam{
		get{ return gameMgr.awayTeam; }
	}
	
	Team homeTeam{
		get{ return gameMgr.homeTeam; }
	}
	
	public override void Init ()
	{
		base.Init();

		// Registers Refresh under the name OnRefreshScoreBoard, so the game interface can trigger
		// a redraw by that name.
		this.gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard", Refresh);
		if(match_ScoreBoardUI != null) {
			match_ScoreBoardUI.isViewRepos = false;
		}
		Apply();
	}

	public void Apply() {
		if(match_ScoreBoardUI != null) {
			match_ScoreBoardUI.Apply(awayTeam.teamInfo, homeTeam.teamInfo, gameScore);
			if(isRepositionNow) {
				Reposition();
				isRepositionNow = false;
			}
			
			// CYVERA uses CYVERA symbols in colour; otherwise SYVIZO symbols are drawn in white.
			UnitEnum.TeamSymbol symbol = Config.isCYVERA? UnitEnum.TeamSymbol.CYVERA: UnitEnum.TeamSymbol.SYVIZO;
			bool         bWhite                      = Config.isCYVERA? false: true;
			match_ScoreBoardUI.unit_awayTeamInfo.SetTeamSymbolFromTeamID(awayTeam.teamInfo.teamID, symbol, bWhite);
			match_ScoreBoardUI.unit_homeTeamInfo.SetTeamSymbolFromTeamID(homeTeam.teamInfo.teamID, symbol, bWhite);
		}
		
		if(game_InningInfoUI != null) {
			game_InningInfoUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
		}
	}
	
	public void Refresh() {
		if(match_ScoreBoardUI != null) {
			match_ScoreBoardUI.RefreshScore(gameScore);
			
			if(isRepositionNow) {
				Reposition();
				isRepositionNow = false;
			}
		}
		
		if(game_InningInfoUI != null) {
			game_InningInfoUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
		}
	}

	/// <summary>
	/// This overload has a delegate shape and ignores its arguments.
	/// </summary>
	public void Refresh(object[] args) {
		Refresh();
	}

	public void Reposition() {
		if(match_ScoreBoardUI != null) {
			match_ScoreBoardUI.ResetPosition();
			match_ScoreBoardUI.SetDrag(1.0f, 1.0f);
		}
	}
	
	public void OnEnter (StateType state)
	{
		SetActive(state);
		if(isActive) {
			Refresh();
		}
		
		// The flag is set after the refresh above, so the reset takes effect at the next Apply or
		// Refresh, not on this entry.
		if(state == StateType.ChangeInningEnd) {
			isRepositionNow = true;
		}
	}
	
	public void OnUpdate (StateType state)
	{
	}
	
	public void OnExit (StateType state)
	{
	}
	
	public void SetActive(StateType state) {
		bool bActive = false;
		switch(state) {
			case StateType.PitcherAdmission:
			case StateType.BatterAdmission:
			case StateType.PitchAndSteal:
			case StateType.ThrowWait:
			case StateType.ThrowStart:
			case StateType.Throw:
			case StateType.Hit:
			case StateType.ThrowEnd:
			case StateType.Hold:
			case StateType.Control:
			case StateType.ControlEnd:
			case StateType.ChangePlayer:
				bActive = true;
				break;

			// TurnEnd keeps whatever visibility the board already had, and any state not listed
			// hides it.
			case StateType.TurnEnd:
				bActive = isActive;
				break;
		}
		SetActive(bActive);
	}
}

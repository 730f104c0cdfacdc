/*
 * Shows both teams' lineups during a simulated game: team info, an optional tooltip, the current
 * pitcher with stamina, and the batting order. Init applies the full data and then calls Refresh
 * to mark who is pitching or batting. Refresh runs again on each entered state in which the panel
 * is visible. The panel appears only in play states, and only while the lineup setting is on.
 */
using UnityEngine;
using System;
using Match;
using Manage;

public class GameSimulLineupUI : UIBase, Match.IGameStateUI
{
	[Serializable]
	public class PitcherLineup {
		public GameLineupItem	item_lineup;
		public UIProgressBar	progress_Stamina;

		public void Apply(Player pitcher) {
			if(item_lineup != null) {
				item_lineup.Apply(pitcher, pitcher.sPitcherRec);
			}
			RefreshStamina(pitcher);
		}
		
		public void RefreshStamina(Player pitcher) {
			if(progress_Stamina != null) {
				// The bar is filled from the pitcher's StaminaRate.
				UIUtil.SetProgressBar(progress_Stamina, pitcher.StaminaRate);
			}
		}

		public void SetSelect(bool bSelect) {
			item_lineup.SetSelected(bSelect);
		}
	}

	[Serializable]
	public class BatterLineup {
		public GameLineupItem	item_lineup;
		public TweenPosition	tween_Pos;
		
		public void Apply(Player batter) {
			if(item_lineup != null) {
				item_lineup.Apply(batter, batter.sBatterRec, true);
				item_lineup.SetSelected(false);
			}
			
			if(tween_Pos != null) {
				tween_Pos.PlayReverse();
				tween_Pos.enabled = false;
			}
		}
		
		/// <summary>
		/// The tween is enabled before playback so it can run. isSelected is read before
		/// SetSelected updates it, so the tween plays forward only when a row becomes selected and
		/// in reverse only when it stops being selected.
		/// </summary>
		public void SetSelect(bool bSelect) {
			if(tween_Pos != null) {
				tween_Pos.enabled = true;
			}
			
			if(tween_Pos != null && !bSelect && item_lineup.isSelected) {
				tween_Pos.PlayReverse();
			}
			
			if(tween_Pos != null && bSelect && !item_lineup.isSelected) {
				tween_Pos.PlayForward();
			}
			
			item_lineup.SetSelected(bSelect);
		}
	}
	
	[Serializable]
	public class Team {
		public Unit.TeamInfoUI						unit_TeamInfo;
		public GameSimulToolTipItem					item_ToolTip;
		public PitcherLineup						item_Pitcher;
		public BatterLineup[]						item_Batters;

		public void Init() {
			if(item_ToolTip != null) {
				item_ToolTip.Init();
			}
		}

		public void Apply(Match.Team team) {
			if(unit_TeamInfo != null) {
				unit_TeamInfo.Apply(team.teamInfo);
				unit_TeamInfo.SetUserNameColor(team.isMyTeam? CustomColor.Color_07: CustomColor.Color_11);
			}
			
			if(item_ToolTip != null) {
				// In all-star games the tooltip is hidden instead of filled.
				if(Match.Instance.gameMgr.isAllStar) {
					item_ToolTip.SetActive(false);
				} else {
					item_ToolTip.SetActive(true);
					item_ToolTip.Apply(team);
				}
			}
			
			if(item_Pitcher != null) {
				item_Pitcher.Apply(team.pitcher);
			}
			
			if(item_Batters != null) {
				// Rows are filled only up to the shorter of the UI rows and the team's batters,
				// and null rows or batters are skipped.
				int count = Mathf.Min(item_Batters.Length, team.batters.Length);
				for(int i = 0; i < count; i++) {
					if(item_Batters[i] != null && team.batters[i] != null) {
						item_Batters[i].Apply(team.batters[i]);
					}
				}
			}
		}
		
		/// <summary>
		/// Re-applies the rows and then highlights either the pitcher, when the team is defending,
		/// or the batter whose batterIdx equals curBattingOrder, when it is attacking. Each batter
		/// row is deselected by Apply before SetSelect runs.
		/// </summary>
		public void Refresh(Match.Team team, bool bAttack) {
			if(item_Pitcher != null) {
				item_Pitcher.Apply(team.pitcher);
				item_Pitcher.SetSelect(!bAttack);
			}
			
			if(item_Batters != null) {
				int count = Mathf.Min(item_Batters.Length, team.batters.Length);
				for(int i = 0; i < count; i++) {
					if(item_Batters[i] != null && team.batters[i] != null) {
						item_Batters[i].Apply(team.batters[i]);
						item_Batters[i].SetSelect(team.batters[i].batterIdx == team.curBattingOrder && bAttack);
					}
				}
			}
		}
	}

	[SerializeField] Team awayTeam;
	[SerializeField] Team homeTeam;

	GameManager gameMgr{
		get{ return Match.Instance.gameMgr; }
	}
	
	public override void Init ()
	{
		base.Init();
		
		if(awayTeam != null) {
			awayTeam.Init();
		}
		
		if(homeTeam != null) {
			homeTeam.Init();
		}
		
		// Apply must run before Refresh, because Refresh only sets the selection on rows that
		// Apply has filled.
		Apply();
		Refresh();
	}

	public void Apply() {
		if(awayTeam != null) {
			awayTeam.Apply(gameMgr.awayTeam);
		}
		
		if(homeTeam != null) {
			homeTeam.Apply(gameMgr.homeTeam);
		}
	}
	
	public void Refresh() {
		if(awayTeam != null) {
			// A team counts as attacking when it is the same object as gameMgr.attackTeam.
			awayTeam.Refresh(gameMgr.awayTeam, gameMgr.awayTeam == gameMgr.attackTeam);
		}
		
		if(homeTeam != null) {
			homeTeam.Refresh(gameMgr.homeTeam, gameMgr.homeTeam == gameMgr.attackTeam);
		}
	}
	
	public void OnEnter (StateType state)
	{
		SetActive(state);
		if(isActive == false)
			return;

		Refresh();
	}

	public void OnUpdate (StateType state)
	{
	}
	
	public void OnExit (StateType state)
	{
	}
	
	/// <summary>
	/// The listed states show the panel only when GameUISetting.isSimulLineup is set, and every
	/// other state hides it.
	/// </summary>
	public void SetActive(StateType state) {
		bool bActive = false;
		switch(state) {
			case StateType.PitcherAdmission:
			case StateType.BatterAdmission:
			case StateType.PlayerStatusView:
			case StateType.PitchAndSteal:
			case StateType.ThrowWait:
			case StateType.ThrowStart:
			case StateType.Throw:
			case StateType.Hit:
			case StateType.ThrowEnd:
			case StateType.Hold:
			case StateType.Control:
			case StateType.ControlEnd:
			case StateType.TurnEnd:
			case StateType.HomeRun:
			case StateType.Score:
				bActive = GameUISetting.isSimulLineup? true: false;
				break;
		}
		SetActive(bActive);
	}
}

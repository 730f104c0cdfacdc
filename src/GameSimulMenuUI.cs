/*
 * Runs the simulation menu. The lineup toggle flips a shared setting and notifies a listener, and
 * the speed toggle forwards to the game interface. The menu shows in play states and during pause,
 * and the speed toggle appears only in local games.
 */
using UnityEngine;
using System;
using Match;

public class GameSimulMenuUI : UIBase, Match.IGameStateUI
{
	[SerializeField] UIToggle toggle_Lineup;
	[SerializeField] UIToggle toggle_SimulSpeed;
	
	public Action onLinup{ get; set; }
	
	private GameManager gameMgr{
		get{ return Match.Instance.gameMgr; }
	}
	
	private GameInfo gameInfo{
		get{ return gameMgr.gameInfo; }
	}
	
	private GameInterface gameInterface{
		get{ return gameMgr.gameInterface; }
	}
	
	
	public override void Init ()
	{
		base.Init();
		
		if(toggle_Lineup != null) {
			toggle_Lineup.value = GameUISetting.isSimulLineup;
		}
		
		if(toggle_SimulSpeed != null) {
			// The speed toggle starts on when simulaionSpeed is 0.
			toggle_SimulSpeed.value = gameInfo.simulaionSpeed == 0? true: false;
		}
	}
	
	public void OnLineup() {
		bool bChange = true;
		// XOR with true flips the setting on each call, and onLinup runs after the flip, so a
		// listener reads the new value.
		GameUISetting.isSimulLineup ^= bChange;
		if(onLinup != null) {
			onLinup();
		}
	}
	
	public void OnSimulSpeed() {
		gameInterface.OnSimulationSpeed();
	}
	
	public void OnEnter (StateType state)
	{
		SetActive(state);
		if(isActive == false)
			return;

		if(toggle_SimulSpeed != null) {
			// The speed control is hidden in games that are not local.
			UIUtil.SetActive(toggle_SimulSpeed, gameMgr.isLocalGame);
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
			// Unlike the lineup and score board panels, the menu also stays visible during Pause.
			case StateType.Pause:
				bActive = true;
				break;
		}
		SetActive(bActive);
	}
}

/*
 * Acts as the root UI manager for homerun mode play. Init allocates a slot for every MatchUI
 * entry, loads each child UI into its slot, and collects the children that implement IGameStateUI
 * into stateUIs. The game's state callbacks are forwarded to that collection, but OnEnter first
 * decides whether the whole manager is shown, which happens only in homerun mode. Pause requests
 * from the game menu or the "OnGamePause" delegate open the pause popup and call
 * gameInterface.OnTime, and the popup's config button opens the option UI.
 */
using UnityEngine;
using Match;

public class GameHRModePlayUI : UIManager, Match.IGameStateUI
{

	/// <summary>
	/// Each value is a slot index passed to Active through LoadUI, and Max sizes the slot array in
	/// NewBases, so Max has to stay last.
	/// </summary>
	private enum MatchUI
	{
		Start,
		GameMenu,
		Timer,
		Record,
		BuffItem,
		HitResult,
		HRHitResult,
		SpecialBall,
		BullsEye,
		Burning,
		BatterAdmission,
		Option,
		Pause,
		Ending,
		Max,
	};

	[UnityEngine.HideInInspector]
	public GameHRModeStartUI startUI { get; private set; }
	[UnityEngine.HideInInspector]
	public MatchGameMenuUI gameMenuUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRTimerUI timerUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeRecordUI recordUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeBuffUI buffUI { get; private set; }
	[UnityEngine.HideInInspector]
	public MatchHitResultUI hitResultUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeHitResultUI hrHitResultUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeSpecialBallUI specialBallUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeBullsEyeUI bullsEyeUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeBurningUI burningUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameBatterAdmissionUI batterAdmissionUI { get; private set; }
	[UnityEngine.HideInInspector]
	public MatchPausePopupUI pausePopupUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameOptionUI optionUI { get; private set; }
	[UnityEngine.HideInInspector]
	public GameHRModeEndingUI endingUI { get; private set; }

	private GameStateUI stateUIs { get; set; }

	/// <summary>
	/// These accessors go through Match.Instance on every read, so they follow whatever game
	/// manager is current.
	/// </summary>
	private Match.GameManager gameMgr 
	{
		get { return Match.Instance.gameMgr;}
	}
	private Match.GameInfo gameInfo
	{
		get { return gameMgr.gameInfo;}
	}
	private GameInterface gameInterface
	{
		get { return gameMgr.gameInterface; }
	}

	public override void Init()
	{
		// Must exist before the LoadUI calls, because LoadUI registers state UIs only while
		// stateUIs is non-null.
		stateUIs = new GameStateUI();

		// The slots are sized before base.Init and before any LoadUI uses an enum value as an
		// index.
		NewBases((int)MatchUI.Max);
		
		base.Init();

		startUI			= LoadUI<GameHRModeStartUI>(MatchUI.Start, "StartTimerUI");
		gameMenuUI		= LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
		timerUI			= LoadUI<GameHRTimerUI>(MatchUI.Timer, "TimerUI");
		recordUI		= LoadUI<GameHRModeRecordUI>(MatchUI.Record, "RecordUI");
		buffUI			= LoadUI<GameHRModeBuffUI>(MatchUI.BuffItem, "BuffItemUI");
		hrHitResultUI	= LoadUI<GameHRModeHitResultUI>(MatchUI.HRHitResult, "HRHitResultUI");
		specialBallUI	= LoadUI<GameHRModeSpecialBallUI>(MatchUI.SpecialBall, "SpecialBallUI");
		bullsEyeUI		= LoadUI<GameHRModeBullsEyeUI>(MatchUI.BullsEye, "BullsEyeUI");
		burningUI		= LoadUI<GameHRModeBurningUI>(MatchUI.Burning, "BurningUI");
		batterAdmissionUI = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "BatterAdmissionUI");
		pausePopupUI	= LoadUI<MatchPausePopupUI>(MatchUI.Pause, "PausePopupUI");
		hitResultUI		= LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
		optionUI		= LoadUI<GameOptionUI>(MatchUI.Option, "OptionUI");
		endingUI		= LoadUI<GameHRModeEndingUI>(MatchUI.Ending, "EndingUI");

		// Everything starts hidden; state changes then show the pieces that apply through their
		// own SetActive(StateType).
		SetActiveAll(false);
		
		if (gameMenuUI != null) {
			gameMenuUI.onTime = OnTime;
		}
		if (pausePopupUI != null) {
			pausePopupUI.onClickConfig = OnOpenConfig;
			// The delegate overload OnTime(object[]) ignores its arguments and runs the same pause
			// path as the menu button.
			gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
		}
	}

	public override void Clear()
	{
        stateUIs.Clear();
        // After this, LoadUI no longer registers children and the On* state methods skip
        // forwarding, because both check for null.
        stateUIs = null;
		
		startUI = null;
		gameMenuUI = null;
		timerUI = null;
        recordUI = null;
        buffUI = null;
        hrHitResultUI = null;
        specialBallUI = null;
        burningUI = null;
        pausePopupUI = null;
        hitResultUI = null;
        optionUI = null;

		base.Clear();
	}

	public void Update()
	{
	}
	
	
	T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		// The result may be null; in that case nothing is registered and the matching property
		// stays null, which is why the callers check for null.
		T ui = Active<T>((int)type, new UIResc(path));
		if (stateUIs != null)
		{
			// Only components that implement IGameStateUI receive state callbacks; for example
			// RecordUI and StartUI implement it, while SpecialBallUI does not.
			IGameStateUI ustate = ui != null ? ui.GetComponent<IGameStateUI>() : null;
			if (ustate != null)
				stateUIs.Add(ustate);
		}
		return ui;
	}
	
	void OnTime()
	{
		if (pausePopupUI != null) {
			pausePopupUI.SetActive (true);
			gameInterface.OnTime (true, true);
		}
	}
	void OnTime(object[] args)
	{
		OnTime();
	}
	void OnOpenConfig()
	{
		if (optionUI != null)
			optionUI.OnOpen ();
	}
	
	public void OnClickOKSound() { AppSound.PlayUISound (UIEffectSound.Ok, true); }
	public void OnClickCancelSound() { AppSound.PlayUISound (UIEffectSound.Cancel, true); }
	public void OnSelectSound() { AppSound.PlayUISound (UIEffectSound.MenuSelect, true); }
	public void OnTimeSound() { gameMgr.gameSound.PlaySound(EffectSoundType.CallTime); }

	public void OnEnter(StateType state)
	{
		SetActive(state);
		// When the manager is hidden, the children get no OnEnter for this state, but OnUpdate and
		// OnExit below still forward to them.
		if (!isActive)
			return;
		
		if (stateUIs != null)
			stateUIs.OnEnter(state);
	}

	public void OnUpdate(StateType state)
	{
		if (stateUIs != null)
			stateUIs.OnUpdate(state);
	}
	
	public void OnExit(StateType state)
	{
		if (stateUIs != null)
			stateUIs.OnExit(state);
	}

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.None:
		case StateType.StartWait:
		case StateType.Wait:
		case StateType.MatchInfo:
        case StateType.AttackLineupInfo:
        case StateType.DefenseLineupInfo:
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
		case StateType.TurnEnd:
		case StateType.HomeRun:
		case StateType.Score:
		case StateType.ChangeInning:
		case StateType.ChangeInningEnd:
		case StateType.ChangePlayer:
        case StateType.Pause:
		case StateType.GameEnd:
		case StateType.GameExit:
			// Every listed state shows the UI only when gameMgr.isHomerunMode is true; any state
			// not listed hides it.
			bActive = gameMgr.isHomerunMode;
			break;
		}
		SetActive(bActive);
	}

}

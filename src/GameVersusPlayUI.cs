using UnityEngine;

/// <summary>
/// Root of the versus play screens; it passes state changes on to the timer and emoticon screens.
/// </summary>
public class GameVersusPlayUI : UIManager, Match.IGameStateUI
{
	enum MatchUI
	{
		Timer,
		Emoticon,

		Max,
	}

	#region VARIABLE
	[HideInInspector]	public GameVersusTimerUI	versusTimerUI	{ get; private set; }
	[HideInInspector]	public GameEmoticonUI		emoticonUI		{ get; private set; }
	#endregion VARIABLE

	Match.GameStateUI stateUIs
	{
		get; set;
	}

	Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	Match.GameInfo gameInfo
	{
		get { return gameMgr.gameInfo; }
	}

	// Game Interface (UI)
	Match.GameInterface gameInterface
	{
		get { return gameMgr.gameInterface; }
	}

	#region FUNC
	/// <summary>
	/// Inits the  calls before start method
	/// </summary>
	public override void Init()
	{
		stateUIs		= new Match.GameStateUI();

		// Slots must be allocated for every MatchUI entry before base Init and LoadUI.
		NewBases((int)MatchUI.Max);
		base.Init();

		versusTimerUI	= LoadUI<GameVersusTimerUI>(MatchUI.Timer, "VersusTimerUI");
		emoticonUI		= LoadUI<GameEmoticonUI>(MatchUI.Emoticon, "EmoticonUI");
	}

	public override void Clear()
	{
		versusTimerUI	= null;
		emoticonUI		= null;

		stateUIs.Clear();
		stateUIs = null;

		base.Clear();
	}

	T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		T ui = Active<T>((int)type, new UIResc(path));

		// UI Protocol Class 초기화
		if (stateUIs != null)
		{
			// Only children that implement the state interface receive state calls.
			Match.IGameStateUI iGameState = ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
			if (iGameState != null)
			{
				stateUIs.Add(iGameState);
			}
		}

		return ui;
	}

	public void OnClickOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnTimeSound()
	{
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}
	#endregion FUNC

	#region PROTOCOL
	/// <summary>
	/// Called when [enter] calls by start method
	/// </summary>
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		// Children get OnEnter only while this root is active, but OnUpdate and OnExit are always
		// passed on.
		if (!isActive)
		{
			return;
		}

		if( stateUIs != null )	{ stateUIs.OnEnter(state); }
	}

	/// <summary>
	/// Called when update calls by update method
	/// </summary>
	public void OnUpdate(Match.StateType state)
	{
		if( stateUIs != null )	{ stateUIs.OnUpdate(state); }
	}

	/// <summary>
	/// Called when [exit] calls by on destroy method
	/// </summary>
	public void OnExit(Match.StateType state)
	{
		if( stateUIs != null )	{ stateUIs.OnExit(state); }
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;
		switch (state)
		{
		case Match.StateType.None:							isActive = true;	break;	// 데이터 생성 초기화
		case Match.StateType.StartWait:						isActive = true;	break;	// 게임시작 대기
		case Match.StateType.Wait:							isActive = true;	break;	// 모든 UI가 종료되기까지 대기

		case Match.StateType.MatchInfo:						isActive = true;	break;	// 경기 정보
		case Match.StateType.AttackLineupInfo:				isActive = true;	break;	// 선공 팀 라인업 정보	// 연속게임에서는 서버로부터 받지 못함
		case Match.StateType.DefenseLineupInfo:				isActive = true;	break;	// 후공 팀 라인업 정보	// 연속게임에서는 서버로부터 받지 못함
		case Match.StateType.PitcherAdmission:				isActive = true;	break;	// 투수등장
		case Match.StateType.BatterAdmission:				isActive = true;	break;	// 타자등장
		case Match.StateType.ThrowWait:						isActive = true;	break;	// 투구 대기 상태 (이닝이동, 타석이동)
		case Match.StateType.ThrowStart:					isActive = true;	break;	// 투구 시작 연출 (투구 준비 모션)
		case Match.StateType.Throw:							isActive = true;	break;	// 투구 연출 (투구 테이블 검사)

		case Match.StateType.PitchAndSteal:					isActive = true;	break;	// 피치 & 스틸 (커맨드 버튼)

		case Match.StateType.Hit:							isActive = true;	break;	// 타격
		case Match.StateType.ThrowEnd:						isActive = true;	break;	// 투구 종료 연출 (결과 연출)
		case Match.StateType.Hold:							isActive = true;	break;	// 주자들 홀드
		case Match.StateType.Control:						isActive = true;	break;	// 주루
		case Match.StateType.ControlEnd:					isActive = true;	break;	// 주루 종료

		case Match.StateType.TurnEnd:						isActive = true;	break;	// 한 턴이 종료되었을 때

		case Match.StateType.HomeRun:						isActive = true;	break;	// 홈런 0
		case Match.StateType.Score:							isActive = true;	break;	// 득점 0
		case Match.StateType.ChangeInning:					isActive = true;	break;	// 이닝책( 타자, 투수 라인업 갱신 )
		case Match.StateType.ChangeInningEnd:				isActive = true;	break;	// 이닝 교대 포지션메세지 UI를 모두 완료되었을 때
		case Match.StateType.ChangePlayer:					isActive = true;	break;	// 플레이어가 교체되었을 때 (타자, 투수 교체, 이닝교대)

		case Match.StateType.Pause:							isActive = true;	break;	// 잠시 멈춤
		case Match.StateType.GameEnd:						isActive = true;	break;	// 게임 종료
		case Match.StateType.GameExit:						isActive = true;	break;	// 게임 종료 나가기 버튼
		}
		SetActive(isActive);
	}
	#endregion PROTOCOL
}

/*
 * Runs the pitcher-side match HUD. It loads five panels into fixed slots: steal and hold control,
 * throw control, minimap, steal throw and hold message. Game-state callbacks are relayed, in load
 * order, to those panels that implement IGameStateUI. OnEnter first decides visibility, showing
 * the HUD through the pitching, hit, hold, control and turn-end states only when the defending
 * team is the local one. Children get OnEnter only while it is active, but OnUpdate and OnExit
 * always pass through.
 */
using UnityEngine;
using Match;

/// <summary>
/// 투수 UI
/// </summary>
public class MatchDefenderUI : UIManager, IGameStateUI
{
	#region Variables
	/// <summary>
	/// These are slot indices for Active&lt;T&gt;; Max sizes the slots through NewBases, so new
	/// entries go before it.
	/// </summary>
	private enum MatchUI : int
	{
		HoldControl = 0,		// 견제 컨트롤
		ThrowControl,			// 투구 컨트롤
		Minimap,				// 미니 맵
		StealThrow,				// 도루 스로우
		HoldMessage,            // 견제 메세지
		
		Max,
	}
	#endregion

	#region Property
	[HideInInspector] public MatchBaseControlUI stealCtrlUI { get; private set; }
	[HideInInspector] public MatchThrowControlUI throwCtrlUI { get; private set; }
	[HideInInspector] public MatchMinimapUI minimapUI { get; private set; }
	[HideInInspector] public GameStealThrowUI stealThrowUI { get; private set; }
	[HideInInspector] public GameHoldMessageUI holdMsgUI { get; private set; }
	#endregion

	#region Local Variable
	private GameStateUI stateUIs { get; set; }
	private GameManager gameMgr
	{ get{ return Match.Instance.gameMgr; } }
	private GameInfo gameInfo
	{ get{ return gameMgr.gameInfo; } }
	private GameInterface gameInterface
	{ get{ return gameMgr.gameInterface; } }
	#endregion

	#region Main
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		// This must exist before the LoadUI calls, which register panels into it.
		stateUIs = new GameStateUI();
		
		NewBases( (int)MatchUI.Max );
		base.Init();

		// ※ order가 StateUI pattern 셋팅 순서가 됨.
		stealCtrlUI = LoadUI<MatchBaseControlUI>( MatchUI.HoldControl, "HoldControlUI" );
		throwCtrlUI = LoadUI<MatchThrowControlUI>( MatchUI.ThrowControl, "ThrowControlUI" );
		minimapUI = LoadUI<MatchMinimapUI>( MatchUI.Minimap, "MinimapUI" );
		stealThrowUI = LoadUI<GameStealThrowUI>( MatchUI.StealThrow, "StealThrowUI" );
        holdMsgUI = LoadUI<GameHoldMessageUI>(MatchUI.HoldMessage, "HoldMessageUI");
	}
	public override void Clear()
	{
		stateUIs.Clear();
		stateUIs = null;

		stealCtrlUI = null;
		throwCtrlUI = null;
		minimapUI = null;
		stealThrowUI = null;
        holdMsgUI = null;
		
		base.Clear();
	}

	private T LoadUI<T>( MatchUI type, string path ) where T : UIBase
	{
		T ui = Active<T>( (int)type, new UIResc( path ), null, true, false );
		if( stateUIs != null )
		{
			IGameStateUI stateUI = (ui != null) ? ui.GetComponent<IGameStateUI>() : null;
			if( stateUI != null )
			{
				stateUIs.Add( stateUI );
			}
		}
		return ui;
	}
	#endregion

	#region IGameStateUI
	public void OnEnter( StateType state )
	{
		SetActive( state );

		if( !isActive )
			return;

		if( stateUIs != null )
		{
			stateUIs.OnEnter( state );
		}
	}
	public void OnUpdate( StateType state )
	{
		if( stateUIs != null )
		{
			stateUIs.OnUpdate( state );
		}
	}

	public void OnExit( StateType state )
	{
		if( stateUIs != null )
		{
			stateUIs.OnExit( state );
		}
	}
	
	public void SetActive( StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
		case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.Hold:
		case StateType.Control:
		case StateType.ControlEnd:
		// Unlike the batter HUD, this also covers Hit, Hold, Control, ControlEnd and TurnEnd.
		case StateType.TurnEnd:
			if( gameMgr.defenseTeam.isMyTeam )
				isActive = true;
			break;
		}
		SetActive( isActive );
	}
	#endregion
}

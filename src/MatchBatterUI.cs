/*
 * Runs the batter-side match HUD. It loads seven child panels into fixed slots, wires joystick,
 * swing, zone-batting and bunt controls to GameInterface calls, and relays game-state callbacks to
 * the children. OnEnter shows this panel only in pitch states when the attacking team is the local
 * one. Children get OnEnter only while the panel is active, but OnUpdate and OnExit are forwarded
 * regardless. Zone batting is one flag stored through GameSetting; toggling it hides the joystick
 * and the aiming marker and swaps the button sprite.
 */
using UnityEngine;
using Match;

/// <summary>
/// 타자 UI 관리
/// </summary>
public class MatchBatterUI : UIManager, IGameStateUI
{
	#region Variables
	/// <summary>
	/// These are slot indices for Active&lt;T&gt;. Max is the slot count passed to NewBases, so a
	/// new panel needs an entry before Max.
	/// </summary>
	private enum MatchUI : int
	{
		Joystick = 0,
		StrikeZone,
		ControlButton,
		BattingPoint,
		BallPicker,
		FormShift,
		SwingTiming,

		Max,
	}
	#endregion

	#region Property
	[HideInInspector] public MatchJoystickUI joystickUI { get; private set; }
	[HideInInspector] public MatchStrikeZoneUI strikeZoneUI { get; private set; }
	[HideInInspector] public MatchControlButtonUI controlButtonUI { get; private set; }
	[HideInInspector] public MatchBatterPointUI batterPointUI { get; private set; }
	[HideInInspector] public MatchBallPickerUI ballPickerUI { get; private set; }
	[HideInInspector] public GameFormShiftUI formShiftUI { get; private set; }
	[HideInInspector] public GameSwingTimingUI swingTimingUI { get; private set; }

	/// <summary>
	/// The four buttons sit at fixed positions 0 to 3 in MatchControlButtonUI's array; its indexer
	/// yields null past the end.
	/// </summary>
	public MatchControlButtonItem button_Swing
	{ get{ return (controlButtonUI != null) ? controlButtonUI[ 0 ] : null; } }
	public MatchControlButtonItem button_ZoneBatting
	{ get{ return (controlButtonUI != null) ? controlButtonUI[ 1 ] : null; } }
	public MatchControlButtonItem button_LBunt
	{ get{ return (controlButtonUI != null) ? controlButtonUI[ 2 ] : null; } }
	public MatchControlButtonItem button_RBunt
	{ get{ return (controlButtonUI != null) ? controlButtonUI[ 3 ] : null; } }
	#endregion

	#region Local Variable
	private GameStateUI stateUIs { get; set; }
	private GameManager gameMgr
	{ get{ return Match.Instance.gameMgr; } }
	private GameInfo gameInfo
	{ get{ return gameMgr.gameInfo; } }
	private GameInterface gameInterface
	{ get{ return gameMgr.gameInterface; } }

	/// <summary>
	/// The value is read from gameMgr.isAutoTracking and written through GameSetting, so zone
	/// batting and auto tracking are one switch.
	/// </summary>
	private bool isZoneBatting
	{
		get{ return gameMgr.isAutoTracking; }
		set{ GameSetting.UpdateSetting( SettingType.PlayOptionAutoTracking, value ); }
	}
	private bool isJoystickMove
	{get{ return (joystickUI != null)? joystickUI.isDraging : false; }}
	#endregion

	#region Main
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		// This is created before the LoadUI calls, because LoadUI registers state listeners only
		// when stateUIs exists.
		stateUIs = new GameStateUI();

		NewBases( (int)MatchUI.Max );
		base.Init();

		// ※ order가 StateUI pattern 셋팅 순서가 됨.
		joystickUI = LoadUI<MatchJoystickUI>( MatchUI.Joystick, "JoystickUI" );
		strikeZoneUI = LoadUI<MatchStrikeZoneUI>( MatchUI.StrikeZone, "StrikeZoneUI" );
		controlButtonUI = LoadUI<MatchControlButtonUI>( MatchUI.ControlButton, "ControlButtonUI" );
		batterPointUI = LoadUI<MatchBatterPointUI>( MatchUI.BattingPoint, "BatterPointUI" );
		ballPickerUI = LoadUI<MatchBallPickerUI>( MatchUI.BallPicker, "BallPickerUI" );
		formShiftUI = LoadUI<GameFormShiftUI>( MatchUI.FormShift, "FormShiftUI" );
		swingTimingUI = LoadUI<GameSwingTimingUI>( MatchUI.SwingTiming, "SwingTimingUI" );

		if( joystickUI != null )
		{
			joystickUI.isReleaseReset = true;
			joystickUI.onBeginEvent = OnStickPressed;
			joystickUI.onMoveEvent = OnStickDragging;
			joystickUI.onEndEvent = OnStickReleased;
		}

		if( button_Swing != null )
		{
			button_Swing.onPress = OnSwing;
			button_Swing.onActive = SetActive_ButtonSwing;
			button_Swing.SetLabel( 910023 );
		}

		if( button_ZoneBatting != null )
		{
			button_ZoneBatting.onActive = SetActive_ButtonZoneBatting;
			// onClick toggles the flag first and then refreshes the views, so these two handlers
			// must stay in this order.
			button_ZoneBatting.onClick = OnZoneBattingSet;
			button_ZoneBatting.onClick += OnZoneBattingChange;
			button_ZoneBatting.SetLabel( 910024 );
			// Brings the sprite, joystick and marker in line with the stored setting at start-up.
			OnZoneBattingChange();
		}

		if( button_LBunt != null )
		{
			button_LBunt.onPress = OnLBuntPress;
			button_LBunt.onRelease = OnLBuntRelease;
			button_LBunt.onActive = SetActive_BuntButton;
			button_LBunt.SetLabel( 910025 );
		}

		if( button_RBunt != null )
		{
			button_RBunt.onPress = OnRBuntPress;
			button_RBunt.onRelease = OnRBuntRelease;
			button_RBunt.onActive = SetActive_BuntButton;
			button_RBunt.SetLabel( 910026 );
		}
	}
	public override void Clear()
	{
		joystickUI = null;
		strikeZoneUI = null;
		controlButtonUI = null;
		batterPointUI = null;
		ballPickerUI = null;
		formShiftUI = null;

		stateUIs.Clear();
		stateUIs = null;

		base.Clear();
	}

	public override void SetActive( bool value )
	{
		// Setactive의 출력 처리가 SetActive(Match.StateType)에 의존하기 때문에 extends UIBase에 비해 중복 체크가 필요함.
		if( isActive == value )
			return;
		base.SetActive( value );
	}

	public void Update()
	{
		if( joystickUI != null )
		{
			joystickUI.Refresh();
		}
	}


	private T LoadUI<T>( MatchUI type, string path ) where T : UIBase
	{
		// Activates the panel in its slot. If the panel carries an IGameStateUI component, it is
		// registered, so state callbacks reach the children in load order.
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

	private void OnStickPressed( Joystick_N.Result result )
	{
		// The zone-batting button is hidden while the stick is held and restored on release.
		if( button_ZoneBatting != null )
			UIUtil.SetActive( button_ZoneBatting, false );

		if( joystickUI != null )
		{
			joystickUI.MoveStick( result.deltaPosition );
		}

		// Each delta moves the stick knob and the batter's aiming marker by the same offset.
		batterPointUI.Refresh( result.deltaPosition );
	}

	private void OnStickDragging( Joystick_N.Result result )
	{
		if( joystickUI != null )
		{
			joystickUI.MoveStick( result.deltaPosition );
		}

		batterPointUI.Refresh( result.deltaPosition );
	}

	public void OnStickReleased( Joystick_N.Result result )
	{
		if( button_ZoneBatting != null )
		{
			// Restores the button by the current state's rules; for example, during Throw it
			// returns only when gameMgr.isHomerun is set.
			StateType state = gameMgr.GetGameState();
			this.SetActive_ButtonZoneBatting( button_ZoneBatting, state );
		}

		// OnEnable 중에 컨트롤 할 수 없는 경우
		// isEnable은 초기화 되기 전이라 원래 false이기 때문에 새로 넣은 코드
		bool isEnable = true;
		if( joystickUI != null )
		{
			isEnable = joystickUI.isEnable;
			joystickUI.MoveStick( Vector3.zero );
		}
		if( batterPointUI != null && isEnable )
		{
			batterPointUI.Refresh( Vector2.zero );
		}
	}

	private void OnReady()
	{
		gameInterface.OnBatterReady();
	}

	public void OnSwing()
	{
		// The marker's world position is stored in gameInfo before OnSwing, so the swing uses the
		// aimed point; with no marker panel, the origin is used.
		gameInfo.hitIndicatorPos = ( batterPointUI == null ) ? Vector3.zero : GameUtil.NGUIWorldToWorld( batterPointUI.transform.position );

		gameInterface.OnSwing(false);
		// 202 발생원인 스윙을 하는데 스틱 영역을 벗어났을 경우 유지되던 버그가 있음.
		joystickUI.SetEnable( !gameInfo.isSwing && !isZoneBatting );
	}

	/// <summary>
	/// 존 배팅 On/Off 설정
	/// </summary>
	/// <param name="btrue">If set to <c>true</c> b true.</param>
	public void SetZoneBatting( bool btrue )
	{
		isZoneBatting = btrue;
		OnZoneBattingChange();
	}

	/// <summary>
	/// 존 배팅 리스너
	/// </summary>
	private void OnZoneBattingSet()
	{
		bool value = true;
		// XOR with true flips the flag; for example, false becomes true.
		isZoneBatting ^= value;
	}

	/// <summary>
	/// 존 배팅 변경
	/// </summary>
	private void OnZoneBattingChange()
	{
		if( button_ZoneBatting != null )
		{
			button_ZoneBatting.SetSprite( (isZoneBatting) ? "IN_BTN_1_2" : "IN_BTN_1_1" );
		}
		if( joystickUI != null )
		{
			joystickUI.SetEnable( !isZoneBatting );
			joystickUI.SetActive( !isZoneBatting );
		}
		if( batterPointUI != null )
		{
			batterPointUI.Refresh( Vector2.zero );
			batterPointUI.SetZoneBatting( isZoneBatting );
		}
	}

	/// <summary>
	/// 컨택트 버튼 누르기(좌우)
	/// </summary>
	private void OnLBuntPress() { OnBuntPress( BuntType.Left ); }
	private void OnLBuntRelease() { OnBuntRelease( BuntType.Left ); }
	private void OnRBuntPress() { OnBuntPress( BuntType.Right ); }
	private void OnRBuntRelease() { OnBuntRelease( BuntType.Right ); }

	/// <summary>
	/// 버튼 누르기
	/// </summary>
	/// <param name="type">Type.</param>
	private void OnBuntPress( BuntType type )
	{
		gameInterface.OnPressBunt( type );
		if( batterPointUI != null )
		{
			// Pressing a bunt hides the marker, and release hands its visibility back to the
			// marker's own state rules.
			batterPointUI.SetActive( false );
		}
	}
	private void OnBuntRelease( BuntType type )
	{
		gameInterface.OnReleaseBunt( type );
		if( batterPointUI != null )
		{
			batterPointUI.SetActive( gameMgr.GetGameState() );
		}
	}

	/// <summary>
	/// 유닛 카메라 변화 리스너
	/// </summary>
	/// <param name="args">Arguments.</param>
	public void OnCamChange( object[] args )
	{
		// After a camera change, the strike zone redraws and the marker's anchor is recomputed, so
		// later deltas start from the new projection.
		if( strikeZoneUI != null )
		{
			strikeZoneUI.Refresh();
		}
		if( batterPointUI != null )
		{
			batterPointUI.Reposition();
		}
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
		case StateType.ThrowEnd:
			// The panel appears only on the local player's batting turn.
			if( gameMgr.attackTeam.isMyTeam )
				isActive = true;
			break;
		}
		SetActive( isActive );
	}
	#endregion

	#region Control Button
	/// <summary>
	/// 버튼on/off
	/// </summary>
	/// <param name="state">State.</param>
	private void SetActive_ButtonSwing( MatchControlButtonItem item, StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		case StateType.ThrowStart:
		case StateType.Throw:
			// The swing button shows only during ThrowStart and Throw, and not when hitResult is
			// Balls.
			isActive = ( gameInfo.hitResult != HitResult.Balls );
			break;
		}

		if( item != null )
			item.SetActive( isActive );
	}
	private void SetActive_ButtonZoneBatting( MatchControlButtonItem item, StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		// Zone batting can always be toggled before the pitch, and after that only while the stick
		// is idle. During Throw, and on a ball or strike result, it appears only when
		// gameMgr.isHomerun is set.
		case StateType.PitchAndSteal:
			// 연출부분 통과하고도 존배팅 버튼이 있는 문제 제거
			isActive = true;
			break;
		case StateType.ThrowWait:
			isActive = (!isJoystickMove);
			break;
		case StateType.ThrowStart:
			isActive = (!isJoystickMove && gameInfo.hitResult != HitResult.Balls);
			break;
		case StateType.Throw:
			isActive = (gameMgr.isHomerun && !isJoystickMove);
			break;
		case StateType.ThrowEnd:
			if( gameInfo.hitResult == HitResult.Ball ||
			   gameInfo.hitResult == HitResult.Strike )
			{
				isActive = gameMgr.isHomerun;
			}
			break;
		}

		if( item != null )
			item.SetActive( isActive );
	}

	private void SetActive_BuntButton( MatchControlButtonItem item, StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		case StateType.ThrowStart:
		case StateType.Throw:
			// Bunt buttons share one rule: ThrowStart or Throw, no home run, and hitResult not
			// Balls.
			isActive = ( !gameMgr.isHomerun && gameInfo.hitResult != HitResult.Balls );
			break;
		}

		if( item != null )
			item.SetActive( isActive );
	}
	#endregion
}

/*
 * Runs the in-match menu bar: mode-reservation buttons (simulation, view, manual), camera change,
 * player change, time speed, and tutorial bench-clearing test buttons. Init builds a TStateManager
 * keyed by ButtonState and registers one IState layout for each mode the current play module
 * allows. On each match state, OnEnter decides whether the menu is visible. When it is, OnEnter
 * switches the manager to the state GetState picks, and that state's Enter shows and labels its
 * buttons. Each layout's Exit hides every button. Handlers forward to gameInterface or to public
 * Action fields, and each field is null-checked before it is invoked.
 */
using UnityEngine;

public class MatchGameMenuUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private UIGrid grid_Root;

	[SerializeField]
	private ButtonItem item_ReserveSimul;	// 시뮬레이션 예약
	[SerializeField]
	private ButtonItem item_ReserveView;	// 시점 모드 예약
	[SerializeField]
	private ButtonItem item_ReserveManual;	// 수동 모드 예약
	[SerializeField]
	private ButtonItem item_ChangeCamera;	// 카메라 변경
	[SerializeField]
	private ButtonItem item_ChangePlayer;	// 선수교체(타임아웃)
	[SerializeField]
	private ButtonItem item_Time;			// 시간 배속
	[SerializeField]
	private ButtonItem item_DEV_BC_S;			// 벤치클리어링 시작
	[SerializeField]
	private ButtonItem item_DEV_BC_E;			// 벤치클리어링 끝

	[System.Serializable]
	public class ButtonItem
	{
		public UIButton 	button_Object;

		public UILabel 		label_Desc;

		public GameObject	object_Reservation;

		public bool IsReservation
		{
			// Reads the marker's active state. Unlike the static helpers, this needs
			// object_Reservation to be assigned.
			get{ return object_Reservation.activeSelf; }
		}

		/// <summary>
		/// Sets the button's visibility and the reservation marker's visibility in one call.
		/// </summary>
		public static void Refresh(ButtonItem item, bool bActive, bool bReserve)
		{
			if(null == item)
				return;
			
			if(null != item.button_Object)
			{
				UIUtil.SetActive(item.button_Object, bActive);
			}

			if(null != item.object_Reservation)
			{
				UIUtil.SetActive(item.object_Reservation, bReserve);
			}
		}

		public static void SetDesc(ButtonItem item, int descNO)
		{
			// Looks up the description text by string ID and forwards it to the string overload.
			SetDesc(item, Manage.Utility.GetString (descNO));
		}

		public static void SetDesc(ButtonItem item, string descMsg)
		{
			if(null == item)
				return;

			if(null != item.label_Desc)
			{
				// A null or empty message hides the label, and any other message shows it.
				UIUtil.SetActive (item.label_Desc, !string.IsNullOrEmpty (descMsg));
				UIUtil.SetLabel(item.label_Desc, descMsg);
			}
		}

		public static void SetActive(ButtonItem item, bool bActive)
		{
			if(null == item)
				return;

			if(null != item.button_Object)
			{
				UIUtil.SetActive(item.button_Object, bActive);
			}
		}

		public static void SetEnable(ButtonItem item, bool bEnable)
		{
			if(null == item)
				return;

			if(null != item.button_Object)
			{
				// Changes interactability only. The button stays visible.
				item.button_Object.isEnabled = bEnable;
			}
		}

		public void OnReserve(bool bReserve)
		{
			if(null != object_Reservation)
			{
				UIUtil.SetActive(object_Reservation, bReserve);
			}
		}
	}

	/// <summary>
	/// Keys of the state manager. GetState maps the current play module to one of these keys.
	/// </summary>
	public enum ButtonState
	{
		None,
		Manual,
		View,
		Simulation,
	}

	private TStateManager<ButtonState> stateMgr { get; set; }

	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}

	private Match.GameInterface gameInterface
	{
		get{ return gameMgr.gameInterface; }
	}

	private Match.PlayModuleType currModuleType
	{
		get{ return gameMgr.curModuleType; }
	}

	private string camNO
	{
		get{ return GetCameraNO (); }
	}
		
	private int pauseCount
	{
		// Uses the pause count of whichever team is the player's own, checking the away team
		// first.
		get{ return gameMgr.awayTeam.isMyTeam ? gameMgr.awayTeam.pauseCount : gameMgr.homeTeam.pauseCount; }
	}

	private int maxPauseCount
	{
		get{ return GameCommonTBL.GetData( GameCommonData.PVPSubstitueLimitCount ); }
	}

	public System.Action onReserve_Simul;
	public System.Action onReserve_View;
	public System.Action onReserve_Manual;
	public System.Action onTime;
	public System.Action onCameraChange;
	public System.Action onPlayerChange;

	/// <summary>
	/// Order matters: descriptions are set, the simulation-change event is subscribed, and every
	/// button is hidden before the states are registered.
	/// </summary>
	public override void Init ()
	{
		base.Init ();

		ButtonItem.SetDesc(item_ReserveSimul, 910043);
		ButtonItem.SetDesc(item_ReserveView, 910043);
		ButtonItem.SetDesc(item_ReserveManual, 910043);

		gameInterface.AddDelegate ("OnChangeSimulation", OnChangeSimulModule);

		SetInactiveAll ();

		stateMgr = new TStateManager<ButtonState>();
		// Registrations must match GetState. For example, SingleAI registers Simulation, and
		// GetState returns Simulation for SingleAI. Modules not listed here, such as NetworkAI,
		// register no state.
		switch( currModuleType )
		{
		case Match.PlayModuleType.Single:
		case Match.PlayModuleType.SingleView:
		case Match.PlayModuleType.ClubOccupy:
		case Match.PlayModuleType.ClubOccupyView:
			stateMgr.Add(ButtonState.Manual, new SingleManual(this));
			stateMgr.Add(ButtonState.View, new SingleView(this));
			break;
		case Match.PlayModuleType.SingleAI:
		case Match.PlayModuleType.ClubOccupyAI:
			stateMgr.Add(ButtonState.Simulation, new SingleAI(this));
			break;

		case Match.PlayModuleType.Network:
		case Match.PlayModuleType.NetworkView:
			stateMgr.Add(ButtonState.Manual, new VersusManual(this));
			stateMgr.Add(ButtonState.View, new VersusView(this));
			break;
		case Match.PlayModuleType.TurnVersus:
		// TurnVersus shares the tutorial layout, and GetState's default maps both to Manual.
		case Match.PlayModuleType.Tutorial:
			stateMgr.Add(ButtonState.Manual, new Tutorial(this));
			break;

		case Match.PlayModuleType.HomerunDerby:
		case Match.PlayModuleType.HomerunMode:
			stateMgr.Add(ButtonState.Manual, new HRMode(this));
			break;
		}
	}

	private void Reposition()
	{
		if( grid_Root != null )
		{
			// Forces the grid to re-lay out at once so the buttons still visible are packed after
			// visibility changes.
			grid_Root.repositionNow = true;
			grid_Root.Reposition ();
		}
	}

	private ButtonState GetState()
	{
		// Any module not named here, such as Single, Network, Tutorial or the home-run modes,
		// falls to Manual.
		switch( currModuleType )
		{
		case Match.PlayModuleType.SingleAI:
		case Match.PlayModuleType.ClubOccupyAI:
			return ButtonState.Simulation;
		case Match.PlayModuleType.SingleView:
		case Match.PlayModuleType.NetworkView:
		case Match.PlayModuleType.ClubOccupyView:
			return ButtonState.View;
		default:
			return ButtonState.Manual;
		}
	}

	private void SetInactiveAll()
	{
		ButtonItem.SetActive (item_ReserveSimul, false);
		ButtonItem.SetActive (item_ReserveView, false);
		ButtonItem.SetActive (item_ReserveManual, false);
		ButtonItem.SetActive (item_ChangeCamera, false);
		ButtonItem.SetActive (item_ChangePlayer, false);
		ButtonItem.SetActive (item_Time, false);
		ButtonItem.SetActive (item_DEV_BC_S, false);
		ButtonItem.SetActive (item_DEV_BC_E, false);

		// Hiding buttons leaves the grid stale until it is repositioned.
		Reposition ();
	}
		
	private string GetCameraNO()
	{
		// Shows the camera index one-based. curCameraNO 0 gives "1" and 9 gives "10"; from 10
		// upward the number reaches 11, so a fetched string is shown instead.
		int number = gameMgr.gameCamera.curCameraNO + 1;

		return number < 11 ? number.ToString () : Manage.Utility.GetString (910082);
	}

	public void OnTime()
	{
		if (onTime != null)
			onTime ();
	}

	/// <summary>
	/// The three reserve buttons act as one choice. The other two markers are cleared first.
	/// Pressing a button that is already reserved cancels the pending change, and otherwise it
	/// marks the button and requests simulation mode.
	/// </summary>
	public void OnReserve_Simul()
	{
		item_ReserveManual.OnReserve (false);
		item_ReserveView.OnReserve (false);

		if( item_ReserveSimul.IsReservation )
		{
			item_ReserveSimul.OnReserve(false);
			gameInterface.OnCancleModuleChange();
		}
		else
		{
			bool enable = gameMgr.GetGameState() != Match.StateType.PitchAndSteal || gameMgr.GetGameState() != Match.StateType.BenchClearing_Test;
			item_ReserveSimul.OnReserve( enable );
			gameInterface.OnSimulataionMode(true);
		}
	}

	/// <summary>
	/// Works like OnReserve_Simul but requests view mode.
	/// </summary>
	public void OnReserve_View()
	{
		item_ReserveManual.OnReserve (false);
		item_ReserveSimul.OnReserve (false);

		if( item_ReserveView.IsReservation )
		{
			item_ReserveView.OnReserve(false);
			gameInterface.OnCancleModuleChange();
		}
		else
		{
			bool enable = true;
			if (gameMgr.isLocalGame)
				enable = gameMgr.GetGameState () != Match.StateType.PitchAndSteal || gameMgr.GetGameState () != Match.StateType.BenchClearing_Test;
			
			item_ReserveView.OnReserve( enable );
			gameInterface.OnViewMode(true);
		}
	}

	/// <summary>
	/// Works like OnReserve_Simul but requests manual mode.
	/// </summary>
	public void OnReserve_Manual()
	{
		item_ReserveView.OnReserve (false);
		item_ReserveSimul.OnReserve (false);

		if( item_ReserveManual.IsReservation )
		{
			item_ReserveManual.OnReserve(false);
			gameInterface.OnCancleModuleChange();
		}
		else
		{
			bool enable = true;
			if (gameMgr.isLocalGame)
				enable = gameMgr.GetGameState () != Match.StateType.PitchAndSteal || gameMgr.GetGameState () != Match.StateType.BenchClearing_Test;

			item_ReserveManual.OnReserve( enable );
			gameInterface.OnManualMode(true);
		}
	}

	public void OnCameraChagne()
	{
		// The camera is switched first, so the label then shows the new camera number.
		gameInterface.OnViewCamChange();
		ButtonItem.SetDesc (item_ChangeCamera, camNO);
	}

	public void OnPlayerChange()
	{
		if (onPlayerChange != null)
			onPlayerChange ();
	}

	/// <summary>
	/// The event arguments are ignored. A simulation module change only clears the manual
	/// reservation marker.
	/// </summary>
	void OnChangeSimulModule( params object[] args )
	{
		item_ReserveManual.OnReserve (false);
	}


	// ::::::::::::::::::::::::::::::::
	// 튜토리얼 전용
	public void OnBCStart()
	{
		// Enters the bench-clearing test state only from PitchAndSteal. OnBCEnd returns only from
		// that test state, so calls made in other states do nothing.
		if (gameMgr.GetGameState() == Match.StateType.PitchAndSteal) {
			gameMgr.SetGameState (Match.StateType.BenchClearing_Test, true);
		}
	}
	public void OnBCEnd()
	{
		if (gameMgr.GetGameState() == Match.StateType.BenchClearing_Test) {
			gameMgr.SetGameState (Match.StateType.PitchAndSteal, false);
		}
	}
	// :::::::::::::::::::::::::::::::::


	#region STATE
	public class SingleManual : IState
	{
		public MatchGameMenuUI parents;

		public SingleManual(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}

		/// <summary>
		/// Manual layout for single-player modes. It offers the simulation and view reservations
		/// but not manual, the current mode. A reservation marker is cleared during PitchAndSteal
		/// and otherwise kept.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;

			Match.StateType state = parents.gameMgr.GetGameState ();
			bool isReserve = state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveSimul.IsReservation;
			ButtonItem.Refresh(parents.item_ReserveSimul, true, isReserve );

			isReserve = state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveView.IsReservation;
			ButtonItem.Refresh(parents.item_ReserveView, true, isReserve);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_Time, true, false);
			ButtonItem.Refresh (parents.item_DEV_BC_S, true, false);
			ButtonItem.Refresh (parents.item_DEV_BC_E, true, false);
			ButtonItem.SetDesc (parents.item_ChangeCamera, parents.camNO);
			// Overrides the earlier Refresh. This range check depends on the declaration order of
			// StateType, so reordering that enum changes which states show the camera button.
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.Score && state <= Match.StateType.GameEnd);

			parents.Reposition ();
		}

		public void Execute()
		{
		}

		/// <summary>
		/// Hides every button, so the next layout's Enter starts from a blank bar.
		/// </summary>
		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();

				parents.Reposition ();
			}
		}
	}

	public class SingleView : IState
	{
		public MatchGameMenuUI parents;

		public SingleView(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}
		/// <summary>
		/// Mirror of SingleManual for view mode: it offers the simulation and manual reservations
		/// instead.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;

			Match.StateType state = parents.gameMgr.GetGameState ();
			bool isReserve = state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveSimul.IsReservation;
			ButtonItem.Refresh(parents.item_ReserveSimul, true, isReserve );
			
			isReserve = state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveManual.IsReservation;
			ButtonItem.Refresh(parents.item_ReserveManual, true, isReserve );
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_Time, true, false);
			ButtonItem.Refresh (parents.item_DEV_BC_S, true, false);
			ButtonItem.Refresh (parents.item_DEV_BC_E, true, false);
			ButtonItem.SetDesc (parents.item_ChangeCamera, parents.camNO);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.Score && state <= Match.StateType.GameEnd);
			
			parents.Reposition ();
		}

		public void Execute()
		{
		}

		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();

				parents.Reposition ();
			}
		}
	}

	public class SingleAI : IState
	{
		public MatchGameMenuUI parents;

		public SingleAI(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}
		/// <summary>
		/// Layout for simulation play: only the manual reservation, time and bench-clearing
		/// buttons, with no camera button.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;

			Match.StateType state = parents.gameMgr.GetGameState ();
			bool isReserve = state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveManual.IsReservation;
			ButtonItem.Refresh(parents.item_ReserveManual, true, isReserve);
			ButtonItem.Refresh(parents.item_Time, true, false);
			ButtonItem.Refresh (parents.item_DEV_BC_S, true, false);
			ButtonItem.Refresh (parents.item_DEV_BC_E, true, false);

			parents.Reposition ();
		}

		public void Execute()
		{
		}

		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();

				parents.Reposition ();
			}
		}
	}

	public class VersusManual : IState
	{
		public MatchGameMenuUI parents;
		
		public VersusManual(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}
		
		/// <summary>
		/// Layout for network manual play: view reservation, camera and player change. Time and
		/// bench-clearing buttons are left hidden.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;

			Match.StateType state = parents.gameMgr.GetGameState ();

			ButtonItem.Refresh(parents.item_ReserveView, true, state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveView.IsReservation);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_ChangePlayer, true, false);

			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			// Shows the own team's pause count against the table limit, for example "2/3".
			ButtonItem.SetDesc(parents.item_ChangePlayer, string.Format("{0}/{1}", parents.pauseCount, parents.maxPauseCount));

			// Player change is offered only in PitchAndSteal and only while the pause count is
			// positive.
			ButtonItem.SetActive(parents.item_ChangePlayer, 0 < parents.pauseCount && state == Match.StateType.PitchAndSteal);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.Score && state <= Match.StateType.GameEnd);
			
			parents.Reposition ();
		}
		
		public void Execute()
		{
		}
		
		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();
			
				parents.Reposition ();
			}
		}
	}

	public class VersusView : IState
	{
		public MatchGameMenuUI parents;
		
		public VersusView(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}
		
		/// <summary>
		/// Layout for network view play: manual reservation and camera. Player change is always
		/// hidden.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;

			Match.StateType state = parents.gameMgr.GetGameState ();
			
			ButtonItem.Refresh(parents.item_ReserveManual, true, state == Match.StateType.PitchAndSteal ? false : parents.item_ReserveManual.IsReservation);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_ChangePlayer, true, false);
			
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.Score && state <= Match.StateType.GameEnd);
			ButtonItem.SetActive(parents.item_ChangePlayer, false);
			
			parents.Reposition ();
		}
		
		public void Execute()
		{
		}
		
		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();
			
				parents.Reposition ();
			}
		}
	}

	public class HRMode : IState
	{
		public MatchGameMenuUI parents;
		
		public HRMode(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}
		
		/// <summary>
		/// Home-run modes only get the time button.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;
			
			ButtonItem.Refresh(parents.item_Time, true, false);
			parents.Reposition ();
		}
		
		public void Execute()
		{
		}
		
		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();
			
				parents.Reposition ();
			}
		}
	}

	public class Tutorial : IState
	{
		public MatchGameMenuUI parents;
		
		public Tutorial(MatchGameMenuUI _parents)
		{
			parents = _parents;
		}
		
		/// <summary>
		/// Layout for the tutorial and turn-based modes: camera and time only.
		/// </summary>
		public void Enter()
		{
			if(parents == null)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_Time, true, false);
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.Score && state <= Match.StateType.GameEnd);

			parents.Reposition ();
		}
		
		public void Execute()
		{
		}
		
		public void Exit()
		{
			if(parents != null)
			{
				parents.SetInactiveAll ();
			
				parents.Reposition ();
			}
		}
	}

	#endregion

	public void OnEnter(Match.StateType state)
	{
		// Decides the menu's visibility first. If the menu is hidden, the button layout is left as
		// it was.
		SetActive (state);

		if( !isActive )
			return;

		if( stateMgr != null )
		{
			stateMgr.ChangeState(GetState(), true);
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		// Each layout's Execute is empty, so all the layout work happens on state changes.
		if( stateMgr != null )
			stateMgr.Update();
	}

	public void OnExit(Match.StateType state)
	{

	}

	/// <summary>
	/// The menu shows in the four pitch states unless the module is NetworkAI. In Hit, Hold,
	/// Control and ControlEnd it shows only outside network games. In the bench-clearing test it
	/// always shows, and in every other state it is hidden.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;
		switch (state)
		{
				case Match.StateType.PitchAndSteal:
				case Match.StateType.ThrowWait:
				case Match.StateType.ThrowStart:
				case Match.StateType.Throw:
					bActive = currModuleType != Match.PlayModuleType.NetworkAI;
					break;
				case Match.StateType.Hit:
				case Match.StateType.Hold:
				case Match.StateType.Control:
				case Match.StateType.ControlEnd:
                    bActive = !gameMgr.isNetworkGame;
					break;

				// ::::::::::::::::::::::::::::::::::
				// 튜토리얼 전용
				case Match.StateType.BenchClearing_Test:
					bActive = true;
					break;
				// :::::::::::::::::::::::::::::::::::
		}

		// Calls the UIBase bool overload, not this method.
		SetActive (bActive);
	}
}

using UnityEngine;

/// <summary>
/// 투수 도루 중지 컨트롤
/// </summary>
public class MatchBaseControlUI : UIBase, Match.IGameStateUI
{
	#region Inspector Variable
	/// <summary>
	/// One item per base starting at first base; element i maps to E_PLAYER_POSITION.ePP_RUNNER_1B + i,
	/// so array order must follow the base order of the enum.
	/// </summary>
	public MatchBasePlayerItem[] item_basePlayers;
	#endregion

	#region Property
	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}
	private Match.GameInterface gameInterface
	{
		get{ return gameMgr.gameInterface; }
	}
	private PlayerManager playerMgr
	{
		get{ return gameMgr.playerMgr; }
	}
	#endregion

	#region Main

	public override void Clear()
	{
		item_basePlayers = null;
		base.Clear();
	}

	/// <summary>
	/// UI 표시처리
	/// </summary>
	public void Apply()
	{
		if( item_basePlayers == null )
			return;

		for( int i=0; i<item_basePlayers.Length; ++i )
		{
			if( item_basePlayers[i] != null )
			{
				// The attacking side gets steal toggles and the defending side gets pickoff taps;
				// if neither team is under control, the previous click handler stays in place.
				item_basePlayers[i].Apply( playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B + i ) );
				if( gameMgr.attackTeam.isControl )
				{
					item_basePlayers[i].onClickItem = OnStealBase;
				}
				else if( gameMgr.defenseTeam.isControl )
				{
					item_basePlayers[i].onClickItem = OnHoldBase;
				}
			}
		}
	}

	/// <summary>
	/// 도루하기
	/// </summary>
	/// <param name="playerPos">Baseman position.</param>
	public void OnStealBase( E_PLAYER_POSITION playerPos )
	{
		if( item_basePlayers == null )
			return;

		// Converts the position back to an array index; a position before BASE_1B or past the
		// array length would index out of range.
		int baseIdx = (int)playerPos - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
		if( item_basePlayers[baseIdx] != null )
		{
			gameInterface.OnSteal( playerPos, item_basePlayers[baseIdx].isToggle );
		}
	}

	/// <summary>
	/// 견제하기
	/// </summary>
	/// <param name="playerPos">Baseman position.</param>
	public void OnHoldBase( E_PLAYER_POSITION playerPos )
	{
		// 멀티 게임에서는 견제 기회를 체크함.
		if( gameMgr.isNetworkGame && !gameMgr.gameInfo.CheckAvailableHold() )
		{
			return;
		}

		// The same offset is reused as the BaseType value, so BaseType must list bases in the same
		// order as the BASE_1B block.
		int baseIdx = (int)playerPos - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
		gameInterface.OnHold( (Match.BaseType)baseIdx );
	}
	#endregion

	#region IGameStateUI
	public void OnEnter( Match.StateType state )
	{
		SetActive( state );

		// Apply runs only while the panel is shown, so the handlers are rebound on every entry
		// into PitchAndSteal.
		if( !isActive )
			return;

		Apply();
	}
	public void OnUpdate( Match.StateType state ){}

	public void OnExit( Match.StateType state ){}

	public void SetActive( Match.StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		case Match.StateType.PitchAndSteal:
			// Shown only in PitchAndSteal and only in manual games; every other state hides it.
			isActive = (gameMgr.isManualGame) ? true : false;
			break;
		}
		SetActive( isActive );
	}
	#endregion
}

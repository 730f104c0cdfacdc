/*
 * Holds the batter's control buttons. It activates itself on each OnEnter and forwards every
 * game-state callback to each non-null button.
 */
using UnityEngine;
using Match;

/// <summary>
/// 타자 컨트롤 버튼
/// </summary>
public class MatchControlButtonUI : UIBase, IGameStateUI
{
	#region Inspector Variable
	[SerializeField] MatchControlButtonItem[] button_Objects;
	#endregion
	
	#region Property
	public MatchControlButtonItem this[ int idx ]
	{
		get
		{
			// Returns null when the array is missing or idx is at or past its end, so callers can
			// ask for buttons that are not configured.
			return ( button_Objects != null && idx < button_Objects.Length ) ? button_Objects[idx] : null;
		}
	}
	#endregion
	
	#region IGameStateUI
	public void OnEnter( StateType state )
	{
		SetActive( true );
		if( button_Objects != null )
		{
			for( int i=0; i<button_Objects.Length; ++i )
			{
				if( button_Objects[i] != null )
				{
					button_Objects[i].OnEnter( state );
				}
			}
		}
	}
	public void OnUpdate( StateType state )
	{
		if( button_Objects != null )
		{
			for( int i=0; i<button_Objects.Length; ++i )
			{
				if( button_Objects[i] != null )
				{
					button_Objects[i].OnUpdate( state );
				}
			}
		}
	}
	public void OnExit( StateType state )
	{
		if( button_Objects != null )
		{
			for( int i=0; i<button_Objects.Length; ++i )
			{
				if( button_Objects[i] != null )
				{
					button_Objects[i].OnExit( state );
				}
			}
		}
	}
	#endregion
}

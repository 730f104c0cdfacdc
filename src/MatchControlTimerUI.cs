/*
 * Shows the pitch-and-steal countdown from gameInfo.pitchAndStealTime. It is visible only in
 * PitchAndSteal and refreshed on every OnUpdate while active.
 */
using UnityEngine;
using Match;

public class MatchControlTimerUI : UIBase, IGameStateUI
{
	#region Inspector Variable
	[SerializeField] private UILabel label_Timer;					// 남은 시간
	#endregion

	#region Property
	private GameManager gameMgr
	{ get{ return Match.Instance.gameMgr; } }
	private GameInfo gameInfo
	{ get{ return gameMgr.gameInfo; } }
	#endregion

	#region Main
	public void SetTime( float time )
	{
		// The time is shown in whole seconds, never below zero, plus one: 2.4 displays 3, and any
		// negative time displays 1.
		int pitchTime = Mathf.Max( 0, Mathf.FloorToInt( time ) );
		
		if( label_Timer != null )
		{
			UIUtil.SetLabel( label_Timer, string.Format( "{0}", pitchTime + 1 ) );
		}
	}
	#endregion

	#region IGameStateUI
	public void OnEnter( StateType state )
	{
		SetActive( state );

		if( !isActive )
			return;

		SetTime( gameInfo.pitchAndStealTime );
	}
	public void OnUpdate( StateType state )
	{
		if( !isActive )
			return;

		SetTime( gameInfo.pitchAndStealTime );
	}
	public void OnExit( StateType state ){}
	
	public void SetActive( StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		case StateType.PitchAndSteal:
			isActive = true;
			break;
		}
		SetActive( isActive );
	}
	#endregion
}

/*
 * Batter waiting machine that registers only its path hash; its enter callback does nothing,
 * whether or not a player is bound.
 */
using UnityEngine;

public class PlayerBatterStateWait : PlayerStateMachineBase 
{
	
	public PlayerBatterStateWait ()
	{
		m_szHashPath	=	"ATTACKER.BATTER.B_WAIT";
		m_nStateMachineHash	= Animator.StringToHash( m_szHashPath ); 
	}

	public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash )
	{
		if (m_Player == null)
			return;
	}
}

/*
 * Ready-stance batter machine that only registers its path hash and the READY motion hash.
 */
using UnityEngine;

public class PlayerBatterStateReady : PlayerStateMachineBase 
{
	private int READY;
	public PlayerBatterStateReady()
	{
		m_szHashPath = "ATTACKER.BATTER.B_READY";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);		

		READY = AddHash("READY", true);
	}
}

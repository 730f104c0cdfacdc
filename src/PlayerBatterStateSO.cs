/*
 * Strikeout situation behaviour that registers one motion and, on leaving the state machine,
 * resets the attacker's situation with zeroed arguments.
 */
using UnityEngine;

public class PlayerBatterStateSO : PlayerStateMachineBase 
{
	public PlayerBatterStateSO()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_SO";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		AddHash("SO_1");
	}

	public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
	{
		if (m_Player == null)
			return;
		

		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole, 0, 0, false);
	}
}

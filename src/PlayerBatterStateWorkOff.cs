/*
 * Work-off situation behaviour that registers one motion and resets the attacker's situation with
 * zeroed arguments when its state machine is exited.
 */
using UnityEngine;
public class PlayerBatterStateWorkOff : PlayerStateMachineBase 
{
	public PlayerBatterStateWorkOff()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_WORKOFF";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		AddHash("WORKOFF_1");
	}

	public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
	{
		if (m_Player == null)
			return;
		

		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole, 0, 0, false);
	}
}

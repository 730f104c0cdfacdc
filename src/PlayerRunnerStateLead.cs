/*
 * Runner lead-off behaviour: after a lead-add or lead-back step ends, the footing is repositioned;
 * with no bound player, root motion moves the object directly.
 */
using UnityEngine;

public class PlayerRunnerStateLead : PlayerStateMachineBase 
{
	private int[] mLead;
	public PlayerRunnerStateLead()
	{
		m_szHashPath = "ATTACKER.RUNNER.R_LEAD";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		mLead = new int[2];
		// These hashes are built directly from GetHashPath and StringToHash rather than through
		// AddHash.
		mLead[0] = Animator.StringToHash(GetHashPath("LEAD_ADD"));
		mLead[1] = Animator.StringToHash(GetHashPath("LEAD_BACK"));
	}

	public override void OnStateExit(  Animator animator,   AnimatorStateInfo stateInfo,   int layerIndex )
	{
		if (m_Player == null)
			return;

	    if (System.Array.IndexOf(mLead, stateInfo.fullPathHash) != -1)
	    {
			m_Player.RepositionFootStep(false);
		}
	}

	public override void OnStateMove(Animator animator,   AnimatorStateInfo stateInfo,   int layerIndex )
	{
		if (m_Player == null)
		{
			// When a player is bound, nothing is applied here.
			animator.gameObject.transform.position = animator.rootPosition;
		}
	}
}

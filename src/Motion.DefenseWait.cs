/*
 * Ties the DEFENSE_WAIT sub-state machine to its animator hash; each update runs the base update
 * before the player null check, so it runs even without a player.
 */
using UnityEngine;


public class PlayerDefenderStateDefenseWait : PlayerStateMachineBase
{

    public PlayerDefenderStateDefenseWait()
    {
        m_szHashPath = "DEFENDER.DEFENCER.DEFENSE_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;        
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null) return;     
    }
}

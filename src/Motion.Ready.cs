/*
 * Handles the READY sub-state machine: entering a state repositions the player's footstep and then
 * runs the base update once, and each frame afterwards runs the base update before the null check.
 */
using UnityEngine;


public class PlayerDefenderStateReady : PlayerStateMachineBase
{

    public PlayerDefenderStateReady()
    {
        m_szHashPath = "DEFENDER.DEFENCER.READY";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;

        m_Player.RepositionFootStep();
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null) return;
    }
}

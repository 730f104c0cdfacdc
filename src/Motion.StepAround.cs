/*
 * Handles the STEP_AROUND sub-state machine; the only callback with an effect is OnStateMove,
 * which places the player at the animator's root position.
 */
using UnityEngine;

public class PlayerDefenderStateStepAround : PlayerStateMachineBase
{
	float time = 0f;

    public PlayerDefenderStateStepAround()
    {
        m_szHashPath = "DEFENDER.DEFENCER.STEP_AROUND";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null) return;
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        // Unlike the other defender states, this sets the position directly without
        // Move_PlayerPos_Check_Outside and leaves the rotation unchanged.
        m_Player.SetPosition(animator.rootPosition);
    }
}

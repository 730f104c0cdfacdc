/*
 * Handles the NEAR_BASE sub-state machine, hashing it and its BASE_CLEAR and BASE_REACH states;
 * apart from movement, the callbacks are empty or only call the base update.
 */
using System.Text.RegularExpressions;
using UnityEngine;


public class PlayerDefenderStateNearBase : PlayerStateMachineBase
{

    int BASE_CLEAR;
    int BASE_REACH;

    public PlayerDefenderStateNearBase()
    {
        m_szHashPath = "DEFENDER.DEFENCER.NEAR_BASE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        BASE_CLEAR = Animator.StringToHash(GetHashPath("BASE_CLEAR"));
        BASE_REACH = Animator.StringToHash(GetHashPath("BASE_REACH"));
    }
    

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    

    /// <summary>
    /// Without a player the animator's object follows root position directly; with one, only
    /// BASE_CLEAR moves it, through the outside check, and every other state, BASE_REACH included,
    /// leaves the position alone.
    /// </summary>
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }
        else if (BASE_CLEAR == stateInfo.fullPathHash)
        {
            Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
        }
    }
}

/*
 * Drives end-of-play motions: two fly-ball throw sequences and three inning-end base catches, each
 * matched by its state's fullPathHash. Entering a throw's _AC state turns the player toward the
 * defense AI's target, and entering its _END state releases the ball. Leaving an inning-end catch
 * turns the player toward the target. Root motion moves the player through the outside check in
 * every state, and root rotation is applied only during the inning-end catches.
 */
using System.Text.RegularExpressions;
using UnityEngine;


public class PlayerDefenderStateSituationEndMove : PlayerStateMachineBase
{
    /// <summary>
    /// Reach (_AC) and release (_END) states of the two FB_THROW sequences.
    /// </summary>
    int FB_THROW_1_AC;
    int FB_THROW_1_END;
    int FB_THROW_2_AC;
    int FB_THROW_2_END;

    int BASE_CATCH_INNING_END1;
    int BASE_CATCH_INNING_END2;
    int BASE_CATCH_INNING_END3;

    public PlayerDefenderStateSituationEndMove()
    {
        m_szHashPath = "DEFENDER.DEFENCER.SITUATION_END_MOVE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        FB_THROW_1_AC = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_1_AC"));
        FB_THROW_1_END = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_1_END"));
        FB_THROW_2_AC = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_2_AC"));
        FB_THROW_2_END = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_2_END"));

        BASE_CATCH_INNING_END1 = Animator.StringToHash(GetHashPath("BASE_CATCH_INNING_END.BASE_CATCH_INNING_END1"));
        BASE_CATCH_INNING_END2 = Animator.StringToHash(GetHashPath("BASE_CATCH_INNING_END.BASE_CATCH_INNING_END2"));
        BASE_CATCH_INNING_END3 = Animator.StringToHash(GetHashPath("BASE_CATCH_INNING_END.BASE_CATCH_INNING_END3"));
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) return;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null) return;

        if (stateInfo.fullPathHash == BASE_CATCH_INNING_END1 || stateInfo.fullPathHash == BASE_CATCH_INNING_END2 || stateInfo.fullPathHash == BASE_CATCH_INNING_END3)
        {
            // Turns from the flattened footstep position toward TargetPosition after an inning-end
            // base catch.
            m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 2.0f);
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null) return;
        
        if (stateInfo.fullPathHash == FB_THROW_1_AC)
        {
            // Both throw reach states turn the same way and pass whether the player is
            // left-handed.
            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1.0f, m_Player.isLeftHand);
        }
        else if (stateInfo.fullPathHash == FB_THROW_2_AC)
        {
            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1.0f, m_Player.isLeftHand);
        }
        else if (stateInfo.fullPathHash == FB_THROW_1_END)
        {            
            // Releases the throw from the throwing hand along the body's current forward, so the
            // facing set on the reach state decides the direction.
            m_Player.aiDefense.ballMgr.MakeThrowBall(m_Player.playerThrowHand.transform.position, m_Player.playerObject.transform.forward, 14.0f, 2.465f);
        }
        else if (stateInfo.fullPathHash == FB_THROW_2_END)
        {
            // The second throw first aims the body at the target, so the forward read next already
            // points there.
            m_Player.aiDefense.BodyRotation_TargetPos();
            m_Player.aiDefense.ballMgr.MakeThrowBall(m_Player.playerThrowHand.transform.position, m_Player.playerObject.transform.forward, 14.0f, 2.465f);
        }

        // Runs on every state entry here, not only on releases, as long as the player and defense
        // AI exist.
        m_Player.aiDefense.ballMgr.SetDestroyTime(1.5f);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        // Every state in this machine moves by root position.
        Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);

        if (stateInfo.fullPathHash == BASE_CATCH_INNING_END1 || stateInfo.fullPathHash == BASE_CATCH_INNING_END2 || stateInfo.fullPathHash == BASE_CATCH_INNING_END3)
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }
}

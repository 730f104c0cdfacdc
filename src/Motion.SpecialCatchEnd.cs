/*
 * Plays the ends of special catches. On entry it attaches the ball to the hand or the glove,
 * points the camera at the fielder and clears the catch-motion flag. It then turns most catches
 * toward the origin and, after the third out on the easier ball types, reserves a trip to the
 * dugout. Leaving the sub-state machine pulls a fielder who is off the field floor back in, and
 * root motion drives both position and rotation.
 */
using System.Text.RegularExpressions;
using UnityEngine;


public class PlayerDefenderStateSpecialCatchEnd : PlayerStateMachineBase
{
    /// <summary>
    /// Hashes of the _END states that change the catching hand or skip the turn toward the origin.
    /// </summary>
    int BackStep;
    int LineDrive1;
    int LineDrive2;
    int LineDrive3;
    int LineDrive4;
    int LineDrive5;
    int LineDrive6;

    int DoubleStep1;
    int DoubleStep5;
    int Sliding1;

    public PlayerDefenderStateSpecialCatchEnd()
    {
        m_szHashPath = "DEFENDER.DEFENCER.SPECIAL_CATCH_END";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        BackStep = Animator.StringToHash(GetHashPath("CATCH_BACKSTEP1_END"));        
        LineDrive1 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE1_END"));
        LineDrive2 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE2_END"));
        LineDrive3 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE3_END"));
        LineDrive4 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE4_END"));
        LineDrive5 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE5_END"));
        LineDrive6 = Animator.StringToHash(GetHashPath("CATCH_LINEDRIVE6_END"));

        DoubleStep1 = Animator.StringToHash(GetHashPath("CATCH_DOUBLESTEP1_END"));
        DoubleStep5 = Animator.StringToHash(GetHashPath("CATCH_DOUBLESTEP5_END"));
        Sliding1 = Animator.StringToHash(GetHashPath("CATCH_SLIDING1_END"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null && m_Player.playerObject != null && m_Player.aiDefense != null)
        {            
            // These four end clips finish with the ball in the throwing hand; all others put it in
            // the glove.
            if(stateInfo.fullPathHash == LineDrive4 || stateInfo.fullPathHash == DoubleStep1 || 
                stateInfo.fullPathHash == DoubleStep5 || stateInfo.fullPathHash == Sliding1)
            {
                m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);
            }
            else
            {
                m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerGlove);
            }
            
            Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject, false);

            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);

            // Back-step and line-drive endings keep their facing; the others turn from the current
            // forward toward the origin, passing 0.3f.
            if ( stateInfo.fullPathHash != BackStep && stateInfo.fullPathHash != LineDrive1 && stateInfo.fullPathHash != LineDrive2 &&
                 stateInfo.fullPathHash != LineDrive3 && stateInfo.fullPathHash != LineDrive4 && stateInfo.fullPathHash != LineDrive5 &&
                 stateInfo.fullPathHash != LineDrive6)
            {
                m_Player.aiDefense.Rotator.SetRotate(Quaternion.LookRotation(m_Player.playerObject.transform.forward),
                                                       Quaternion.LookRotation(Vector3.zero - m_Player.GetPosition()), 0.3f);
            }
            // Relies on the enum's order: every catch type up to EasyOutfieldFly_Long, with three
            // or more outs, reserves a delayed trip to the dugout.
            if (Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.HitBallCatchType <= HITBALL_CATCH_TYPE.EasyOutfieldFly_Long && Singleton<GameGlobal>.Inst.gameMgr.gameInfo.outCount >= 3)
            {
                m_Player.aiDefense.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT);
            }
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        //애니메이션이 끝나고 다음 액션을 취하기전에 체크
        //야수들이 그라운드 상에 있는 지
        Vector3 checkPos;
        // Same pull-in as the catch clips: a point at distance d from the origin ends up at d -
        // 0.5 along the same flattened direction.
        if (m_Player != null && !Match.Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out checkPos))
        {
            checkPos.y = 0.0f;
            //구장 깊숙히 있다면? 약간 땅쪽으로 끌어온다
            Vector3 targetPos = (Vector3.Distance(Vector3.zero, checkPos) - 0.5f) * Vector3.Normalize(checkPos);
            m_Player.SetPosition(targetPos);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null) return;

        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player or defense AI, the object follows root position directly.
        if (m_Player == null || m_Player.aiDefense == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        // Position and rotation both follow root motion for every state in this machine.
        Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
        m_Player.playerObject.transform.rotation = animator.rootRotation;
    }

}

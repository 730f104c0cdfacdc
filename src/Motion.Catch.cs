/*
 * Drives a fielder's catch animations. The constructor hashes two clip paths for every
 * E_DEF_CATCH_TYPE_NEW value, a reach clip ("_AC") and a follow-through clip ("_DE"), and stores
 * them in parallel arrays; each callback finds the current state by looking up its fullPathHash in
 * those arrays. Entering a reach clip resets the per-catch state and turns the body. OnStateUpdate
 * takes the ball once the manager's clock reaches CatchTargetTime. Entering the follow-through
 * clip finishes the catch, sets the hold time and queues the throw and the next action. Exiting
 * clears the catch-motion flag and pulls the player back inside the field, and OnStateMove applies
 * root motion only to selected clips.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class PlayerDefenderStateCatch : PlayerStateMachineBase
{

    /// <summary>
    /// Hashes of each catch type's reach clip path plus "_AC"; index i matches
    /// CatchActionEnumValue[i] and CatchDelayMotion[i].
    /// </summary>
    int[] CatchActionMotion;
    /// <summary>
    /// Hashes of the same paths plus "_DE"; a state's index here picks its catch type from
    /// CatchActionEnumValue.
    /// </summary>
    int[] CatchDelayMotion;
	E_DEF_CATCH_TYPE_NEW[] CatchActionEnumValue;

    /// <summary>
    /// Hashes of single fail and diving-exit clips kept apart from the per-type arrays.
    /// </summary>
    int NORMAL_CATCH_FAIL;
    int NORMAL_CATCH_FAIL_TURN; 
    int DIVING_DE_OUT;
    int DIVING_DE_SPECIAL;

    /// <summary>
    /// Reset to false on each reach-clip entry, so it only covers the catch in progress.
    /// </summary>
    bool bErrorCatch;

    public PlayerDefenderStateCatch()
    {
        m_szHashPath = "DEFENDER.DEFENCER.CATCH";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		string[] aEnumNames = System.Enum.GetNames(typeof(E_DEF_CATCH_TYPE_NEW));
		// Enum.GetNames and GetValues list members in the same order, so index i in both arrays
		// refers to one enum member.
		CatchActionEnumValue = (E_DEF_CATCH_TYPE_NEW[])System.Enum.GetValues(typeof(E_DEF_CATCH_TYPE_NEW));
		CatchActionMotion = new int[aEnumNames.Length];
		CatchDelayMotion = new int[aEnumNames.Length];

		for (int i = 0; i < aEnumNames.Length; ++i)
		{
			// The sub-state machine name is the enum name with digits and hyphens removed:
			// SIDE_STEP2 gives "SIDE_STEP.SIDE_STEP2", which goes through GetHashPath and is then
			// hashed with "_AC" and "_DE".
			string szPath = GetHashPath(Regex.Replace(aEnumNames[i], @"[0-9\-]", string.Empty) + "." + aEnumNames[i]);
			CatchActionMotion[i] = Animator.StringToHash(szPath + "_AC");
			CatchDelayMotion[i] = Animator.StringToHash(szPath + "_DE");
		}

        NORMAL_CATCH_FAIL = Animator.StringToHash(GetHashPath("NORMAL.NORMAL_CATCH_FAIL"));
        NORMAL_CATCH_FAIL_TURN = Animator.StringToHash(GetHashPath("NORMAL.NORMAL_CATCH_FAIL_TURN"));
        DIVING_DE_OUT = Animator.StringToHash(GetHashPath("DIVING.DIVING_DE_OUT"));
        DIVING_DE_SPECIAL = Animator.StringToHash(GetHashPath("DIVING.DIVING_DE_SPECIAL"));
    }	
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null) return;

        if (m_Player.aiDefense.m_Manager == null) return;

        // Raises the catch-motion flag on every state entry in this machine; only a follow-through
        // clip's exit, or SpecialCatchEnd, lowers it.
        m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);

        // -1 unless the entered state is a reach (_AC) clip.
        int nIndex = System.Array.IndexOf(CatchActionMotion, stateInfo.fullPathHash);           
        if (nIndex != -1)
		{
			// float.MaxValue marks the hold time as not yet set, so the later follow-through entry
			// computes it exactly once per catch.
			m_Player.aiDefense.HitCatchDelayTime = float.MaxValue;
			bErrorCatch = false;
            Vector3 targetOnFloor = m_Player.GetPosition();
            // Only the ground-plane position is used, so the turns below aim horizontally from the
            // player toward the world origin.
            targetOnFloor.y = 0.0f;
			switch (CatchActionEnumValue[nIndex])
			{
                case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
                    m_Player.aiDefense.BodyRotation_Home();
                    break;
                case E_DEF_CATCH_TYPE_NEW.DIVING1:
				case E_DEF_CATCH_TYPE_NEW.DIVING2:
				case E_DEF_CATCH_TYPE_NEW.DIVING3:
					m_Player.aiDefense.BodyRotation_TargetPos();
					break;
                case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
                case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
                    // Vector3.zero - targetOnFloor points from the player to the origin; side
                    // steps 1 and 2 pass 0.2f where the other turns pass 0.4f.
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - targetOnFloor, 0.2f);
                    break;
                case E_DEF_CATCH_TYPE_NEW.SIDE_STEP3:
                case E_DEF_CATCH_TYPE_NEW.STEP6:
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - targetOnFloor, 0.4f);
                    break;
                case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1:
                    m_Player.aiDefense.BodyRotation_TargetPos();
                    // The side slide both aims the body at its target and starts the turn toward
                    // the origin.
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - targetOnFloor, 0.4f);
                    break;
            }

            // Runs the base per-frame logic once on entering a reach clip; other state entries
            // skip it.
            base.OnStateUpdate(animator, stateInfo, layerIndex);
        }

        //DEF_CATCH_* 에서 DEF_CATCH_*_DE로 넘어갔을 때
        nIndex = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
        // Entering a follow-through clip: nIndex now names the catch type that was just reached.
        if (nIndex != -1)
        {
            // bErrorCatch (a bad throw caught) skips the logic below for this catch only: each catch's
            // reach clip clears it.
            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL)
            {
                bErrorCatch = true;
            }

            if (m_Player != null && m_Player.playerObject != null && m_Player.aiDefense != null && !bErrorCatch)
            {
                // Sliding catches play their sound on follow-through entry, when the game manager
                // and its sound player exist.
                if (CatchActionEnumValue[nIndex] == E_DEF_CATCH_TYPE_NEW.SLIDING1 && Match.Instance.gameMgr != null && Match.Instance.gameMgr.gameSound != null)
                {
                    Match.Instance.gameMgr.gameSound.PlaySound(EffectSoundType.DefenderSliding);
                }

                // In simulation-time mode the catch completion, throw scheduling and next-action
                // choice are skipped; only the turns after this block still run.
                if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
                {
                    // An action that CheckCatchFailType flags is a failed catch, so no ball is
                    // taken and no throw is scheduled.
                    if (!m_Player.aiDefense.CheckCatchFailType(m_Player.aiDefense.CurAction))
                    {
                        // OnStateUpdate may already have called CatchBall at CatchTargetTime; this
                        // guard keeps that from repeating here.
                        if (m_Player.aiDefense.m_Manager.BallCatchDone == false)
                        {
                            m_Player.aiDefense.m_Manager.CatchBall(false);
                        }

                        if (m_Player.aiDefense.HitCatchDelayTime == float.MaxValue)
                        {
                            // Hold time defaults to the end of this clip: CurTime 10.0 with a 1.2
                            // s clip gives 11.2.
                            m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + stateInfo.length;

                            #region 캐치후 손끝에 닿기전 대기시간

                            bool bDebugInfo_Near = false;
                            bool bDebugInfo_Far = false;
                            // Near steps and far catches (dives, fence jumps, sliding, jump) keep
                            // the full clip length; every other type is shortened below.
                            switch (CatchActionEnumValue[nIndex])
                            {
                                case E_DEF_CATCH_TYPE_NEW.STEP1:
                                case E_DEF_CATCH_TYPE_NEW.STEP2:
                                case E_DEF_CATCH_TYPE_NEW.STEP3:
                                case E_DEF_CATCH_TYPE_NEW.STEP4:
                                case E_DEF_CATCH_TYPE_NEW.STEP5:
                                case E_DEF_CATCH_TYPE_NEW.STEP6:
                                case E_DEF_CATCH_TYPE_NEW.STEP7:
                                case E_DEF_CATCH_TYPE_NEW.STEP8:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
                                case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                                    bDebugInfo_Near = true;
                                    break;
                                case E_DEF_CATCH_TYPE_NEW.DIVING1:
                                case E_DEF_CATCH_TYPE_NEW.DIVING2:
                                case E_DEF_CATCH_TYPE_NEW.DIVING3:
                                case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
                                case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
                                case E_DEF_CATCH_TYPE_NEW.SLIDING1:
                                case E_DEF_CATCH_TYPE_NEW.JUMP:
                                    bDebugInfo_Far = true;
                                    break;
                                default:
                                    break;
                            }
                            if (!bDebugInfo_Near && !bDebugInfo_Far)
                            {
                                // Other types, such as side steps or line drives, take the table
                                // constant off the clip-end time.
                                m_Player.aiDefense.HitCatchDelayTime -= DefenseConst_No_TBL.Catch_Delay_Minus_Value;
                            }

                            #region DEBUG_INFORMATION_TIME

                            // Line drives and STEP9 then discard that result and hold 0.2 s after
                            // now: with CurTime 10.0 the time is 10.2, whatever the clip length.
                            switch (CatchActionEnumValue[nIndex])
                            {
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
                                case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
                                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.2f;
                                    break;
                                case E_DEF_CATCH_TYPE_NEW.STEP9:
                                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.2f;
                                    break;
                                default:
                                    break;
                            }

                            #endregion

                            #endregion

                            //캐치했으면 볼 던지도록?
                            m_Player.aiDefense.m_Manager.MakeDefenseSenario_ThrowBall();
                        }
                    }

                    //다음 행동의 구분
                    if (m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER &&
                        m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER &&
                        m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_RELAY &&
                        m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL &&
                        m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_PITCHER_BACKUP)
                    {
                        // Cover, relay, look and backup follow-ups do not start here; fast cover
                        // and relay start when this clip exits. For any other next action, a
                        // successful catch moves on at once.
                        if (!m_Player.aiDefense.CheckCatchFailType(m_Player.aiDefense.CurAction))
                        {
                            m_Player.aiDefense.TryNextAction();
                        }
                    }
                }

                // These turns also run in simulation mode, whenever the catch is not an error
                // catch.
                switch (CatchActionEnumValue[nIndex])
                {
                    case E_DEF_CATCH_TYPE_NEW.BACK_STEP1:
                        // BACK_STEP1 turns the player 180 degrees by looking along the reverse of
                        // the current forward.
                        m_Player.playerObject.transform.rotation = Quaternion.LookRotation(-m_Player.playerObject.transform.forward);
                        break;
                    case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
                        // Unlike the reach-clip turn, the direction to the origin here includes
                        // the player's height.
                        m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetPosition(), 0.4f);
                        break;
                    case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
                        m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetPosition(), 0.4f);
                        break;
                }
            }
        }
    }
    

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null) return;

		// Leaving a follow-through clip ends the catch motion.
		int nIndex = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
		if (nIndex != -1 && m_Player != null && m_Player.playerObject != null && m_Player.aiDefense != null)
		{
            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);

            //캐치 후에 뒤에 뭐있는지 자동으로 확인하려고할 경우 추가
            if (m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER || m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_RELAY)
            {
                // Cover and relay follow-ups wait for this exit instead of starting on
                // follow-through entry.
                m_Player.aiDefense.TryNextAction();
            }

            //DEF_CATCH_*_DE 가 종료되는 시점에서 Fence안으로 들어왔는 지 체크
            Vector3 checkPos;
            // When the position is not on the field floor, the checkPos returned by the test is
            // what gets pulled in below.
            if (!Match.Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out checkPos))
            {
                checkPos.y = 0.0f;
                //구장 깊숙히 있다면? 약간 땅쪽으로 끌어온다
                Vector3 targetPos = (Vector3.Distance(Vector3.zero, checkPos) - 0.5f) * Vector3.Normalize(checkPos);
                // Moves the player 0.5 units toward the origin along the flattened checkPos: (30,
                // 0, 40) has length 50, so the target is 49.5 × (0.6, 0, 0.8) = (29.7, 0, 39.6).
                m_Player.SetPosition(targetPos);
            }
        }

		nIndex = System.Array.IndexOf(CatchActionMotion, stateInfo.fullPathHash);
		if (nIndex != -1)
		{
			// A reach clip ending during a planned muff or fumble plays the miss sound, but only
			// when the current action is that muff or tunnel action.
			if (m_Player.aiDefense.m_Manager.MufPlay || m_Player.aiDefense.m_Manager.FumblePlay)
			{
				if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameSound.PlaySound(EffectSoundType.CatchMiss);
				}
			}
        }
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
        {
            return;
        }
        
		// Takes the ball once the manager's clock reaches CatchTargetTime, unless in simulation
		// mode, the action is a fail type, or the catch is already done.
		if ( !m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE && !m_Player.aiDefense.CheckCatchFailType(m_Player.aiDefense.CurAction)
             && !m_Player.aiDefense.m_Manager.BallCatchDone && m_Player.aiDefense.m_Manager.CurTime >= m_Player.aiDefense.m_Manager.CatchTargetTime)
        {
            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL || m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL)
            {
                bErrorCatch = true;
            }

            m_Player.aiDefense.m_Manager.CatchBall(false);
        }

        // The base update runs every frame, whether or not the catch fired.
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null) return;

    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
        {
            return;
        }

        // bMove sends root position through the outside check and bRotation copies root rotation;
        // clips matched by none of the tests below get no movement from here.
        bool bMove = false;

        bool bRotation = false;

        //캐치 딜레이 모션이면 옆으로 이동만 시킴
        int nIndex = System.Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
        if (nIndex != -1)
        {
            // Every follow-through clip moves with root position but keeps its rotation.
            bMove = true;
        }

        if (stateInfo.fullPathHash == NORMAL_CATCH_FAIL_TURN)
        {
            bMove = true;
            // Fail-turn and diving-exit clips take both root position and root rotation.
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }

        if (stateInfo.fullPathHash == DIVING_DE_OUT || stateInfo.fullPathHash == DIVING_DE_SPECIAL)
        {
            bMove = true;
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }

        nIndex = System.Array.IndexOf(CatchActionMotion, stateInfo.fullPathHash);
        if (nIndex != -1)
        {
            // Fence jumps move and turn with root motion during the reach clip.
            if (CatchActionEnumValue[nIndex] == E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1 || CatchActionEnumValue[nIndex] == E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2)
            {
                bMove = true;
                bRotation = true;
            }

            // Any reach clip moves by root position while the action is the reach-before-ball
            // fence play.
            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
            {
                bMove = true;
            }
        }

        if (bMove)
        {
            if(m_Player == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
                return; 
            }


            Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
        }

        if (bRotation)
        {
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
    }

}

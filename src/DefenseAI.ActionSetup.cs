/*
 * Sets up each defensive action of the partial DefenseAI class: catching a jump, fly, ground or
 * running ground ball, covering a base, and the end-of-inning motions. The catch setups set
 * bStart, work from a start point in m_vOrigPos toward m_TargetPos, pick a catch animation through
 * Set_CatchType, start the run and usually queue a catch-wait action with PushNextAction. The
 * jump, fly and ground setups save the incoming ReachTime before changing it, so Set_CatchType
 * gets that saved time while movement gets the new run time. The inning-end setups write animator
 * parameters and triggers, and fall back to SetUpGoDugout when the play was not a strikeout.
 */
using System;
using Match;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public partial class DefenseAI : PlayerAI {

    #region DefenseAI
    
    /// <summary>
    /// Jump catch: runs from the current foot position, with y zeroed, to m_TargetPos and queues a
    /// catch-wait action after it.
    /// </summary>
    private void SetUpJumpCatch()
    {
        bStart = true;
        m_vOrigPos    = m_Player.GetFootStepPos_YZero();

        // The incoming ReachTime is kept before being replaced by the run time for the distance,
        // and this kept value is what Set_CatchType gets. If the two steps were swapped, the
        // animation would be timed to the run instead.
        float        fOriginReachTime = ReachTime;
        float distance = Vector3.Distance(m_vOrigPos, m_TargetPos);
        ReachTime       = Calc_ReachTime_WithAccelerate(distance);
        
        // Clears the StepCatch animator flag before the run starts so a value left from an earlier
        // catch is not used.
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

        StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);
        Set_CatchType(E_DEF_CATCH_TYPE_NEW.JUMP, fOriginReachTime, m_TargetPos);
        
        PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f);
    }
    /// <summary>
    /// Fly catch: chooses between slowing down, running full speed then stopping, or a full-speed
    /// catch. It uses m_vOrigPos as it already stands and does not reread the foot position the way
    /// the jump and ground setups do.
    /// </summary>
    private void SetUpFlyCatch()
    {
        bStart = true;
        AddValueDelegate(DefenseValueType.SlowDown, false);
        float distance     = Vector3.Distance(m_TargetPos, m_vOrigPos);
        
        float fOriginReachTime = ReachTime;
        // reach_Time is the time left after the start delay. accel_max_dist and slow_down_max_dist
        // hold times, despite their names: the accelerated run time for the full distance and for
        // the distance minus 2.
        float reach_Time = ReachTime - StartTime;
        float accel_max_dist = Calc_ReachTime_WithAccelerate(distance); //상황판단 구역
        float slow_down_max_dist = Calc_ReachTime_WithAccelerate(distance - 2.0f); //상황판단 구역
        
        // Below 2 units the shortened distance would be negative, so the slow-down time falls back
        // to the full-distance time.
        if (distance < 2.0f)
        {
            slow_down_max_dist = accel_max_dist;
        }
       
        // Slow down when more than a second is left over. Example: ReachTime 5 and StartTime 1
        // give 4; with a slow-down time of 2.5, 4 - 1 = 3 > 2.5, so SlowDown is chosen. The
        // fielder then runs in accel_max_dist and waits for the ball.
        if (reach_Time - 1.0f > slow_down_max_dist)
        {
            BallCatchMoveType = BALL_CATCH_MOVE_TYPE.SlowDown;
            // Random.Range(0f, 2f) > 1f picks FLY1 or FLY2 with about even odds.
            Set_CatchType(Random.Range(0f, 2f) > 1f ? E_DEF_CATCH_TYPE_NEW.FLY1 : E_DEF_CATCH_TYPE_NEW.FLY2,fOriginReachTime, m_TargetPos);
            
            // For an outfielder with fewer than two outs and a runner on 2B or 3B, the catch
            // becomes STAND4. The target is shifted 0.25 sideways, with the sign set by
            // handedness, and Set_CatchType is called again with the new point.
            if (!IsInFielder && m_Manager.gameInfo.outCount < 2)
            {
                var _2nd_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
                var _3rd_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                if ( _2nd_runner != null || _3rd_runner != null)
                {
                    var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                    m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? 0.25f : -0.25f);
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STAND4,fOriginReachTime, m_TargetPos);
                }
            }
            
            ReachTime = accel_max_dist;
            StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);
        }
        else if(fOriginReachTime > accel_max_dist + 0.5f)
        {
            BallCatchMoveType = BALL_CATCH_MOVE_TYPE.FullSpeedStop;
            Set_CatchType(Random.Range(0f, 2f) > 1f ? E_DEF_CATCH_TYPE_NEW.FLY1 : E_DEF_CATCH_TYPE_NEW.FLY2,fOriginReachTime, m_TargetPos);
            
            if (!IsInFielder && m_Manager.gameInfo.outCount < 2)
            {
                var _2nd_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
                var _3rd_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                if ( _2nd_runner != null || _3rd_runner != null)
                {
                    var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                    m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? 0.25f : -0.25f);
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STAND4,fOriginReachTime, m_TargetPos);
                }
            }
            
            ReachTime = accel_max_dist;
            StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);
        }
        else
        {
            // Otherwise the fielder has little spare time, so the animation depends on the
            // direction to the target and the ball height.
            BallCatchMoveType = BALL_CATCH_MOVE_TYPE.FullSpeed;

            BALL_CATCH_DIRECTION F_Or_B       = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
            BALL_CATCH_DIRECTION FH_Or_BH_Or_B = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);

            StartRunAndCatch_GoFirst(F_Or_B);
            // ReachTime still holds the incoming value here; it is only reassigned below.
            switch (GetBallCatchHeight(ReachTime))
            {
                case BALL_CATCH_HEIGHT.Front:
                case BALL_CATCH_HEIGHT.High:
                case BALL_CATCH_HEIGHT.TooHigh:
                    switch (F_Or_B)
                    {
                        case BALL_CATCH_DIRECTION.Front:
                            if(FH_Or_BH_Or_B == BALL_CATCH_DIRECTION.BackHand)
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP7,fOriginReachTime, m_TargetPos);
                            }
                            else
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP6,fOriginReachTime, m_TargetPos);
                            }
                            break;
                        case BALL_CATCH_DIRECTION.ForeHand:
                            // Set_CatchType receives the target before Utility.ExtendVector moves
                            // it, so the animation and the movement goal can differ. The same
                            // order is used for DOUBLE_STEP6 with -1.0.
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fOriginReachTime, m_TargetPos);
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                            break;
                        case BALL_CATCH_DIRECTION.BackHand:
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6, fOriginReachTime, m_TargetPos);
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.0f);
                            break;
                        case BALL_CATCH_DIRECTION.Back:
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.BACK_STEP2, fOriginReachTime, m_TargetPos);
                            break;
                    }
                    break;
                case BALL_CATCH_HEIGHT.Ground:
                case BALL_CATCH_HEIGHT.Low:
                    // For low or ground-height balls, STEP8 is set first, then the target is
                    // offset 0.5 sideways, with the sign set by handedness.
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP8,fOriginReachTime, m_TargetPos);
                    var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                    m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? 0.5f : -0.5f);
                    break;
            }
            
            // Restore the ball time, but cap it at the accelerated run time when the ball comes
            // after AccelTime and the run finishes before it. Example: AccelTime 1.0, ball time
            // 2.5 and run time 0.8 give ReachTime 0.8.
            ReachTime = fOriginReachTime;
            if (ReachTime > AccelTime && accel_max_dist < AccelTime)
            {
                ReachTime = accel_max_dist;
            }
        }
        
        
        PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f);
    }
    /// <summary>
    /// Ground catch: same flow as the jump catch, with y zeroed by hand, but the animation is
    /// chosen by SetGroudCatchType.
    /// </summary>
    private void SetUpGroundCatch()
    {
        bStart = true;

        m_vOrigPos    = m_Player.GetFootStepPos();
        m_vOrigPos.y  = 0;
        
        float        fOriginReachTime = ReachTime;
        float distance = Vector3.Distance(m_vOrigPos, m_TargetPos);
        ReachTime       = Calc_ReachTime_WithAccelerate(distance);
        
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

        StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);

        SetGroudCatchType(fOriginReachTime);
        
        // No catch-wait action is queued while the current action is eDR_FUMBLE_TUNNEL.
        if (CurAction != DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
            PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f);
    }

    /// <summary>
    /// Picks the ground-ball animation for fCatchTime, the ball's time. It compares that time with
    /// ReachTime, so callers must set the run time first; SetUpGroundCatch does this. bReverseDir
    /// swaps STEP2 and STEP3 for outfielders only.
    /// </summary>
    private void SetGroudCatchType(float fCatchTime, bool bReverseDir = false)
    {
        BALL_CATCH_HEIGHT BallCatchHeight = GetBallCatchHeight(fCatchTime);
        int rollingCustomParameter;
        // A ball that IsRoll reports as rolling at that time is treated as Ground, whatever height
        // GetBallCatchHeight gave. The out value is not read.
        if (ballMgr.ballPhysics.IsRoll(fCatchTime, out rollingCustomParameter))
        {
            BallCatchHeight = BALL_CATCH_HEIGHT.Ground;
        }
        switch (BallCatchHeight)
        {
            case BALL_CATCH_HEIGHT.Low:
            case BALL_CATCH_HEIGHT.Front:
            case BALL_CATCH_HEIGHT.High:
            case BALL_CATCH_HEIGHT.TooHigh:
                Set_CatchType(E_DEF_CATCH_TYPE_NEW.NORMAL4, fCatchTime, m_TargetPos);
                break;
            case BALL_CATCH_HEIGHT.Ground:
                //여유있는 땅볼 캐치
                if (fCatchTime - 0.5f > ReachTime)
                {
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.NORMAL1, fCatchTime, m_TargetPos);
                }
                //땅볼타이밍이 촉박할때
                else
                {
                    BALL_CATCH_DIRECTION F_Or_B = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
                    BALL_CATCH_DIRECTION FH_Or_BH_Or_B = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);

                    // Infielders choose by the four-way direction, and fall back to the
                    // forehand/backhand split when the ball is in front or behind. Outfielders use
                    // only the forehand/backhand split.
                    if (IsInFielder)
                    {
                        switch (F_Or_B)
                        {
                            case BALL_CATCH_DIRECTION.Front:
                            case BALL_CATCH_DIRECTION.Back:
                                switch (FH_Or_BH_Or_B)
                                {
                                    case BALL_CATCH_DIRECTION.ForeHand:
                                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2, fCatchTime, m_TargetPos);
                                        break;
                                    case BALL_CATCH_DIRECTION.BackHand:
                                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3, fCatchTime, m_TargetPos);
                                        break;
                                }
                                break;
                            case BALL_CATCH_DIRECTION.ForeHand:
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_STEP1, fCatchTime, m_TargetPos);
                                break;
                            case BALL_CATCH_DIRECTION.BackHand:
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_STEP2, fCatchTime, m_TargetPos);
                                break;
                        }
                    }
                    //외야수는 땅볼 그나마 긴 시간에
                    else
                    {
                        switch (FH_Or_BH_Or_B)
                        {
                            case BALL_CATCH_DIRECTION.ForeHand:
                                Set_CatchType(!bReverseDir ? E_DEF_CATCH_TYPE_NEW.STEP2 : E_DEF_CATCH_TYPE_NEW.STEP3, fCatchTime, m_TargetPos);
                                break;
                            case BALL_CATCH_DIRECTION.BackHand:
                                Set_CatchType(!bReverseDir ? E_DEF_CATCH_TYPE_NEW.STEP3 : E_DEF_CATCH_TYPE_NEW.STEP2, fCatchTime, m_TargetPos);
                                break;
                        }
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Running ground catch: chooses the animation from the ball height at fBallReachTime and the
    /// direction to the target, then queues a short catch-wait and starts the run. Unlike the other
    /// catch setups, it does not recompute ReachTime; it uses it as already set.
    /// </summary>
    private void SetUpRunningGroundCatch(float fBallReachTime)
    {
        // Clears the pitcher look-at-hit trigger so a pending one does not fire during the run.
        m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartPitcherLookHitBall.ToString());
        bStart = true;

        m_vOrigPos    = m_Player.GetFootStepPos();
        m_vOrigPos.y  = 0;
        
        
        
        int rollingCustomParam = default(int);
        float targetBallHeight   = ballMgr.ballPhysics.GetPosition(fBallReachTime).y;

        BALL_CATCH_DIRECTION F_Or_B = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
        int rollType;
        // A rolling ball counts as height 0, so it always takes the low branch (< 0.4).
        if (ballMgr.ballPhysics.IsRoll(fBallReachTime, out rollType))
        {
            targetBallHeight = 0;
        }
        
        if (targetBallHeight < 0.4f)
        {
            switch (F_Or_B)
            {
                case BALL_CATCH_DIRECTION.Front:
                case BALL_CATCH_DIRECTION.Back:
                    // When the ErrorCatch value is set, HAND is used. Its sideways offset has the
                    // opposite sign from the STEP offsets: -0.25 for a left-handed fielder instead
                    // of +0.25.
                    if (GetValueDelegate(DefenseValueType.ErrorCatch))
                    {
                        var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                        m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? -0.25f : 0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND,ReachTime, m_TargetPos);
                    }
                    else if(IsInFielder)
                    {
                        // A shortstop or third baseman uses HAND when the ball's original force is
                        // below Max_Hand_Catch_Force. The break leaves the switch, so the STEP5
                        // offset below is skipped.
                        if (m_Player.playerRole == E_PLAYER_POSITION.ePP_SS ||
                            m_Player.playerRole == E_PLAYER_POSITION.ePP_3B)
                        {
                            if (ballMgr.ballPhysics.GetOrigForce() < DefenseConst_No_TBL.Max_Hand_Catch_Force)
                            {
                                var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                                m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? -0.25f : 0.25f);
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND,ReachTime, m_TargetPos);
                                break;
                            }
                        }
                        var forward1 = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                        m_TargetPos = m_TargetPos + forward1 * (m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5,ReachTime, m_TargetPos);
                    }
                    else
                    {
                        var forward3 = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                        m_TargetPos = m_TargetPos + forward3 * (m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP1,ReachTime, m_TargetPos);
                    }
                    break;
                case BALL_CATCH_DIRECTION.ForeHand:
                    if (GetValueDelegate(DefenseValueType.ErrorCatch))
                    {
                        var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                        m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? -0.25f : 0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND,ReachTime, m_TargetPos);
                    }
                    else
                    {
                        // Unlike the Front/Back case, this SS/3B hand-catch check runs for
                        // outfielders too, before the infielder test.
                        if (m_Player.playerRole == E_PLAYER_POSITION.ePP_SS ||
                            m_Player.playerRole == E_PLAYER_POSITION.ePP_3B)
                        {
                            if (ballMgr.ballPhysics.GetOrigForce() < DefenseConst_No_TBL.Max_Hand_Catch_Force)
                            {
                                var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                                m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? -0.25f : 0.25f);
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND,ReachTime, m_TargetPos);
                                break;
                            }
                        }
                        
                        if(IsInFielder)
                        {
                            float random = Random.Range(0f, 2f);
                            if (ReachTime - 0.8f < m_Manager.CurTime || m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                                random = Random.Range(1.01f, 2f);

                            //강제돌진
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1,ReachTime, m_TargetPos);
                        }
                        else
                        {
                            // CheckFenseImpact at the manager's catch target time picks STEP3 when
                            // true and STEP2 when false. The BackHand case below uses the mirrored
                            // pair.
                            bool reverse = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);
                            if (reverse)
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3,ReachTime, m_TargetPos);
                            }
                            else
                            {
                                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2,ReachTime, m_TargetPos);
                            }
                        }
                    }
                    break;
                case BALL_CATCH_DIRECTION.BackHand:
                    // random_bh in [0, 3) splits evenly: above 2 gives DOUBLE_STEP4, above 1 gives
                    // DOUBLE_STEP3, otherwise SIDE_SLIDE1.
                    float random_bh = Random.Range(0f, 3f);
                    if (GetValueDelegate(DefenseValueType.ErrorCatch))
                    {
                        var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                        m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? -0.25f : 0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND,ReachTime, m_TargetPos);
                    }
                    else if(IsInFielder)
                    {
                        // When less than 0.8 is left before ReachTime, or the fielder is the
                        // pitcher, the range becomes [1.01, 3), so SIDE_SLIDE1 is never picked.
                        if (ReachTime - 0.8f < m_Manager.CurTime || m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                            random_bh = Random.Range(1.01f, 3f);
                        

                        if (random_bh > 2f)
                        {
                            //강제돌진
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4,ReachTime, m_TargetPos);
                        }
                        else if (random_bh > 1f)
                        {
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.3f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3,ReachTime, m_TargetPos);
                        }
                        else
                        {
                            // SIDE_SLIDE1 extends the target with +0.3, while the two double steps
                            // use negative values.
                            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, 0.3f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1,ReachTime, m_TargetPos);
                        }
                    }
                    else
                    {
                        bool reverse = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);

                        if (reverse)
                        {
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2,ReachTime, m_TargetPos);
                        }
                        else
                        {
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3,ReachTime, m_TargetPos);
                        }
                    }
                    break;
            }
        }
        else if (targetBallHeight <= 0.8f)
        {
            m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5,ReachTime, m_TargetPos);
        }
        else
        {
            // High balls use fBallReachTime instead of ReachTime. The two double steps add 0.2 to
            // it, and, as in the fly catch, the target is moved after Set_CatchType.
            switch (F_Or_B)
            {
                case BALL_CATCH_DIRECTION.Back:
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.BACK_STEP1,fBallReachTime, m_TargetPos);
                    break;
                case BALL_CATCH_DIRECTION.Front:
                    var forward = PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f).normalized ;
                    m_TargetPos = m_TargetPos + forward * (m_Player.isLeftHand ? 0.25f : -0.25f);
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP9,fBallReachTime, m_TargetPos);
                    break;
                case BALL_CATCH_DIRECTION.ForeHand:
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fBallReachTime + 0.2f, m_TargetPos);
                    m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                    break;
                case BALL_CATCH_DIRECTION.BackHand:
                    Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6,fBallReachTime + 0.2f, m_TargetPos);
                    m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.0f);
                    break;
            }
        }
        if (rollingCustomParam == 301)
        {
            PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP, Utility.ExtendVector(m_vOrigPos, m_TargetPos, 1f), 0.2f);
        }
        else
        {
            PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.2f);
        }
        // StartRun gets true for a fence-play catch or when ErrorCatch is set, and false
        // otherwise.
        StartRun(CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH || GetValueDelegate(DefenseValueType.ErrorCatch));
    }
    /// <summary>
    /// Base cover: runs, walks or steps to the base given by ActionBase, then queues eDR_ON_BASE
    /// with an unlimited wait.
    /// </summary>
    private void SetUpBaseCover()
    {
        bStart = true;

        // MyBase records the covered base as well as the target position.
        m_TargetPos = Utility.GetBasePos((int)ActionBase);
        MyBase    = ActionBase;

        m_vOrigPos     = m_Player.GetFootStepPos_YZero();
        float distance = Vector3.Distance(m_vOrigPos, m_TargetPos);

        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                // For fast covers already within Base_Reaching_Start_Dist, the action switches to
                // eDR_BASE_REACHING and returns early, so no movement or ON_BASE action is set up.
                if (distance < DefenseConst_No_TBL.Base_Reaching_Start_Dist)
                {
                    SetAction(DEFENSE_ACTION.eDR_BASE_REACHING, Vector3.zero, -1f,
                        DEFENSE_ACTION.eDR_NONE);
                    return;
                }
                else
                {
                    // Otherwise the goal is pulled back by that distance and the run distance is
                    // shortened to match, so the run stops short and the reaching action covers
                    // the rest.
                    m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -DefenseConst_No_TBL.Base_Reaching_Start_Dist);
                    distance    -= DefenseConst_No_TBL.Base_Reaching_Start_Dist;
                }

                break;
        }


        // Each cover type sets its own speed. Slow walk moves 1 unit a second: StartTime 2 and
        // distance 6 give 8. Slow-down moves 2 units a second, giving 5 for the same input.
        // Fast-without-delay uses DefenseRunSpeed. Any other action keeps the old ReachTime.
        switch (CurAction)
        {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                ReachTime = Calc_ReachTime_WithAccelerate(distance);
                break;
            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                ReachTime = StartTime + distance / 1f;
                break;
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                ReachTime = StartTime + distance / DefenseRunSpeed;
                break;
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                ReachTime = StartTime + distance / 2f;
                break;
        }

        // The Run value is cleared first and set again only if the start time has already come. A
        // delayed cover therefore starts with Run false, and its animation is not started here.
        AddValueDelegate(DefenseValueType.Run, false);
        if (StartTime <= m_Manager.CurTime)
        {
            AddValueDelegate(DefenseValueType.Run, true);
            switch (CurAction)
            {
                case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                    StartRunAndStop(ReachTime, 1, false);
                    Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.25f);
                    break;
                case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                    StartWalk(ReachTime);
                    break;
                case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false);
                    break;
            }
        }

        // Only eDR_BASE_FAST_COVER moves with acceleration. The others move linearly between
        // StartTime and ReachTime, which matches the constant speeds above.
        if (CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER)
            SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
        else
            SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);

        PushNextAction(DEFENSE_ACTION.eDR_ON_BASE, m_TargetPos, float.MaxValue);
    }
    
    /// <summary>
    /// Catcher at inning end: after a strikeout, it plays a common situation animation of type 3
    /// with detail 1 or 2, set by Utility.Is1BDugOut for the catcher's team. Otherwise it runs the
    /// go-to-dugout motion.
    /// </summary>
    private void SetupCatcherInningEnd(INNING_END_EMOTION_TYPE emotionType)
    {
        bStart = true;
        bool inBaseArea = Utility.Is1BDugOut(m_Player.isHomeTeam);
        if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut)
        {
            m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), 3);
            if (inBaseArea)
                m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);
            else
                m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
            
            m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), false);
        }
        else
        {
            SetUpGoDugout(emotionType);
        }
    }
    

    /// <summary>
    /// Pitcher at inning end: after a strikeout, the end motion comes from GetPSOEndMotionType. The
    /// value Max means no animator trigger, and in that case a tSituationP part is passed to
    /// playerMgr.SetDefSituation as integer types. Any other result runs the go-to-dugout motion.
    /// </summary>
    private void SetupPitcherInningEnd(INNING_END_EMOTION_TYPE emotionType)
    {
        if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut)
        {
            Utility.GetPSOEndMotionType(emotionType,out var TriggerStr, out var endType, out var partType, out var dEndType, out var eEndType);
            if (TriggerStr != E_DEF_ANIMATOR_TRIGGER.Max)
            {
                Rotator.SetRotate(m_TargetPos - m_vOrigPos, 1.0f);
                // Only the SituationEnd trigger is handled; other trigger values set nothing after
                // the rotation.
                switch (TriggerStr)
                {
                    case E_DEF_ANIMATOR_TRIGGER.SituationEnd:
                        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), endType);
                        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), true);
                        break;
                }
            }
            else if (partType == E_PARAMETER_DEFENDER.tSituationP)
            {
                gameMgr.playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, (int) dEndType, (int) eEndType, true);
            }
        }
        else
        {
            SetUpGoDugout(emotionType);
        }
    }
    
    /// <summary>
    /// End-of-inning motion: only the fielder whose role equals the manager's CatchPlayerPosition
    /// asks GetDEndMotionType for a trigger and type.
    /// </summary>
    private void SetUpGoDugout(INNING_END_EMOTION_TYPE emotionType)
    {
        int                     rndInt = 0;
        E_DEF_ANIMATOR_TRIGGER TriggerStr = E_DEF_ANIMATOR_TRIGGER.SituationEnd;

        var catchPlayerPosition = m_Manager.CatchPlayerPosition;
        var myPlayerPosition = m_Player.playerRole;
        if (catchPlayerPosition == myPlayerPosition)
        {
            Utility.GetDEndMotionType(emotionType, out TriggerStr, out rndInt);
        }

        // A type of 0, whether no motion was returned or the fielder was not the catcher, falls
        // back to SituationEnd with type 12 or 13 at about even odds. This also replaces any
        // trigger chosen above.
        if (rndInt == 0)
        {
            float rndFloat = 0;
            TriggerStr = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
            rndFloat   = Random.Range(0f, 2f);
            if (rndFloat > 1f)
            {
                rndInt = 12;
            }
            else
            {
                rndInt = 13;
            }
        }

        // The fielder turns toward the target before the trigger fires. As in the pitcher setup,
        // only SituationEnd sets parameters.
        Rotator.SetRotate(m_TargetPos - m_vOrigPos, 1.0f);
        switch (TriggerStr)
        {
            case E_DEF_ANIMATOR_TRIGGER.SituationEnd:
                m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), rndInt);
                m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), true);
                break;
        }
    }

    /// <summary>
    /// Sets SituationEndType to 1 and fires SituationEnd with false, unlike the true used by the
    /// dugout and pitcher motions.
    /// </summary>
    private void SetUpEndReturn()
    {
        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 1);
        m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), false);
    }

    #endregion

}

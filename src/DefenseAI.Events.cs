/*
 * Reacts to match events for a fielding AI. Runner advances, throws and catches move the defender
 * between base-covering actions, catch setup picks an animation lead time and animator flags, and
 * post-play actions are scheduled after a delay. Event_BallThrow and Event_BallCatch both route
 * base coverage through Event_RunnerRun, passing the defender's own base, so Event_BallCatch's
 * later decisions see whatever action that call set. Set_CatchType stores the catch code and the
 * SpecialCatchEnd flag, and ReserveAction_AfterRandomTime later reads both to time the walk to the
 * dugout. Scheduling here only writes ReserveDirectionAction and ReserveDirectionTime against
 * m_Manager.CurTime, and nothing in this file acts on them.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI {
    /// <summary>
    /// Handles a runner heading for TargetBase. The defender one base behind it may go back to its
    /// base, and the defender at that base may be sent to cover it, faster or sooner depending on
    /// who fields the ball and on the action already queued.
    /// </summary>
    public void Event_RunnerRun(int TargetBase, bool bOnCatch = false, bool bOnThrow = false) {
        // Matches the defender one base short of the runner's target, for example TargetBase 3
        // with MyBase 2. Requiring TargetBase above 1 keeps a target of 1 from matching a defender
        // whose base value is 0.
        if (TargetBase > 1 && (int)this.MyBase == TargetBase - 1) {
            switch (this.CurAction) {
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    // Only a defender that had given up its base starts moving back toward it;
                    // every other action is left unchanged.
                    this.SetAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE);
                    break;
            }
        } else if ((int)this.MyBase == TargetBase) {
            // The defender stands at the runner's target base, so coverage changes only while the
            // runner ahead of that base is still live.
            PlayerAIAttack BaseAheadRunner = m_Manager.GetBaseAheadRunner(this.MyBase);
            if (BaseAheadRunner == null) return;
            // A runner that has already reached the base, been put out or scored needs no cover,
            // so nothing changes.
            if (BaseAheadRunner.isBaseReach || BaseAheadRunner.isOut || BaseAheadRunner.isScore)
                return;
            // At first base only a runner in the Return1B run state triggers coverage; any other
            // run toward first is ignored here.
            if (MyBase == DEFENSE_ACTION_BASE.Base1 && BaseAheadRunner.m_Player.runState != E_RUN_STATE.Return1B)
                return;

            switch (this.CurAction) {
                case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_BASE_ROAMING:
                case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    // ActionBase records the base being covered before any of the action changes
                    // below.
                    this.ActionBase = this.MyBase;

                    // For hit balls the reaction depends on which fielder the judge has as the
                    // catcher. Any other catch type sends the defender to cover immediately.
                    if (m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball) {
                        switch (m_Manager.m_CatchPlayer_ForJudge) {
                            case E_PLAYER_POSITION.ePP_LF:
                            case E_PLAYER_POSITION.ePP_CF:
                            case E_PLAYER_POSITION.ePP_RF:
                                // This re-reads CurAction, which is still the value matched by the
                                // outer switch because only ActionBase has changed so far.
                                switch (this.CurAction) {
                                    case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                                        if (MyBase == DEFENSE_ACTION_BASE.Base2 || MyBase == DEFENSE_ACTION_BASE.Base3) {
                                            // On an outfield ball, a second- or third-base
                                            // defender still starting toward the ball gets the
                                            // fast move queued as its next action rather than
                                            // applied now. The check avoids forcing it again on
                                            // repeated calls.
                                            if (ForcedNextAction != DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE) {
                                                ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, ReachTime, -1.0f, MyBase);
                                            }
                                        }
                                        break;
                                    case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                                    case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                                        if (MyBase == DEFENSE_ACTION_BASE.Base2 || MyBase == DEFENSE_ACTION_BASE.Base3) {
                                            // A defender that was drifting near or giving up its
                                            // base switches to the fast move at once, and the
                                            // forced next action is set to eDR_NONE.
                                            this.SetAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE);
                                            this.ForceNextAction(DEFENSE_ACTION.eDR_NONE);
                                        }
                                        break;
                                }
                                break;
                            default:
                                switch (this.CurAction) {
                                    case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                                        // On an infield ball the run toward the ball is cut short
                                        // for immediate cover only when the queued next action is
                                        // one of the four base actions. Other queued actions leave
                                        // the defender running toward the ball.
                                        switch(ForcedNextAction) {
                                            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                                            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                                            case DEFENSE_ACTION.eDR_BASE_ROAMING:
                                            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                                                this.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY);
                                                this.ForceNextAction(DEFENSE_ACTION.eDR_NONE);
                                                break;
                                        }
                                        break;
                                }
                                break;
                        }
                    } else {
                        // For catch types other than Hitball, every one of the five matched
                        // actions switches straight to cover without delay.
                        this.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY);
                        this.ForceNextAction(DEFENSE_ACTION.eDR_NONE);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// On a throw, defenders in a base-related action at a nonzero base re-run the coverage logic
    /// for their own base. Passing MyBase as TargetBase always takes the second branch of
    /// Event_RunnerRun, which performs the live-runner checks.
    /// </summary>
    public void Event_BallThrow() {
        switch (this.CurAction) {
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_BASE_ROAMING:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                if ((int)this.MyBase != 0) {
                    PlayerAIAttack BaseAheadRunner = m_Manager.GetBaseAheadRunner(this.MyBase);
                    // This only checks that a runner exists; whether it is still live is decided
                    // inside Event_RunnerRun, which fetches the runner again.
                    if (BaseAheadRunner != null)
                        this.Event_RunnerRun((int)this.MyBase, false, true);
                }
                break;
        }
    }

    /// <summary>
    /// Applies catch reactions. Base coverage is updated first, and on hit balls the fielder's
    /// possibly changed action then decides follow-up behaviour or scheduling.
    /// </summary>
    public void Event_BallCatch(BALL_CATCH_TYPE CatchType, HITBALL_CATCH_TYPE HitBallCatchType) {
        switch (CatchType) {
            case BALL_CATCH_TYPE.Hitball:
                switch (this.CurAction) {
                    case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                    case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                    case DEFENSE_ACTION.eDR_BASE_ROAMING:
                    case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                    case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                        // This has the same gate as Event_BallThrow, so base-related defenders
                        // reconsider covering their base once the ball is caught.
                        if ((int)this.MyBase != 0) {
                            PlayerAIAttack BaseAheadRunner = m_Manager.GetBaseAheadRunner(this.MyBase);
                            if (BaseAheadRunner != null)
                                this.Event_RunnerRun((int)this.MyBase, true, false);
                        }
                        break;
                }

                // This runs after the coverage call above, so CurAction may already be the action
                // Event_RunnerRun just set.
                switch (this.CurAction) {
                    case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
                        // The Ready value acts as a once-only guard, so repeated catch events do
                        // not set the detail type and fire the Ready trigger again.
                        if (!GetValueDelegate(DefenseValueType.Ready)) {
                            AddValueDelegate(DefenseValueType.Ready, true);
                            m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
                            m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false);
                        }
                        break;

                    case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
                    case DEFENSE_ACTION.eDR_SLOW_DOWN:
                        // For HitBallCatchType values at or below 6, three or more outs leave
                        // these actions as they are. With fewer outs and no alive runners, the
                        // return is scheduled after a random delay. In every other case a follower
                        // stops (JUST_FOLLOW) or just watches the ball (SLOW_DOWN).
                        if ((int)HitBallCatchType <= 6 && m_Manager.gameInfo.outCount >= 3) {
                            //Nothing
                        } else if ((int)HitBallCatchType <= 6 && m_Manager.playerMgr.GetAliveRunnerCount() == 0) {
                            this.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_END_RETURN);
                        } else {
                            if (this.CurAction == DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW)
                                this.SetAction(DEFENSE_ACTION.eDR_SLOW_DOWN_STOP);
                            else
                                this.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL);
                        }
                        break;
                    case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                    case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                        // Runners-to-base covers ease off to a slow move near the base only on
                        // easy or hard infield flies and infield line drives.
                        if (HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly
                            || HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly
                            || HitBallCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive) {
                            this.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE);
                        }
                        break;
                    default:
                        // Any other action schedules the walk to the dugout when a catch type at
                        // or below 6 ends the inning with three or more outs.
                        if ((int)HitBallCatchType <= 6 && m_Manager.gameInfo.outCount >= 3) {
                            this.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT);
                        }
                        break;
                }
                break;

            default:
                // For non-hit catches only the base-coverage re-check runs; there is no follow-up
                // switch.
                switch (this.CurAction) {
                    case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
                    case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                    case DEFENSE_ACTION.eDR_BASE_ROAMING:
                    case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
                    case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                        if ((int)this.MyBase != 0) {
                            PlayerAIAttack BaseAheadRunner = m_Manager.GetBaseAheadRunner(this.MyBase);
                            if (BaseAheadRunner != null)
                                this.Event_RunnerRun((int)this.MyBase, true, false);
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Stores the chosen catch animation as an integer code and sets the animation start time and
    /// the animator flags that pick the catch ending.
    /// </summary>
    public void Set_CatchType(E_DEF_CATCH_TYPE_NEW eCatchType, float fTargetTime, Vector3 TargetPos) {
        this.CatchType = (int)eCatchType;
        m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), this.CatchType);

        // MotionStartTime is the target time minus a per-type lead. For example, fTargetTime 2.0
        // gives 1.35 for STAND1, 1.2 for SIDE_SLIDE1 and 2.0 for the fence jumps, and any type not
        // listed uses a 0.3 lead (1.7).
        switch (eCatchType) {
            case E_DEF_CATCH_TYPE_NEW.STAND1:
                this.MotionStartTime = fTargetTime - 0.65f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STAND2:
                this.MotionStartTime = fTargetTime - 0.40f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STAND4:
                this.MotionStartTime = fTargetTime - 0.55f;
                break;
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
                this.MotionStartTime = fTargetTime - 0.15f;
                break;
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
                this.MotionStartTime = fTargetTime - 0.3f;
                break;
            case E_DEF_CATCH_TYPE_NEW.DIVING1:
            case E_DEF_CATCH_TYPE_NEW.DIVING2:
            case E_DEF_CATCH_TYPE_NEW.DIVING3:
                this.MotionStartTime = fTargetTime - 0.55f;
                break;

            case E_DEF_CATCH_TYPE_NEW.STEP2:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STEP3:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STEP5:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STEP6:
                this.MotionStartTime = fTargetTime - 0.2f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STEP7:
                this.MotionStartTime = fTargetTime - 0.55f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STEP8:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1:
                this.MotionStartTime = fTargetTime - 0.8f;
                break;
            case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE2:
                this.MotionStartTime = fTargetTime - 0.7f;
                break;
            case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
                this.MotionStartTime = fTargetTime - 0.7f;
                break;
            case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
                this.MotionStartTime = fTargetTime - 0.7f;
                break;
            case E_DEF_CATCH_TYPE_NEW.NORMAL1:
                this.MotionStartTime = fTargetTime - 0.5f;
                break;
            case E_DEF_CATCH_TYPE_NEW.NORMAL4:
                this.MotionStartTime = fTargetTime - 0.35f;
                break;
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
                this.MotionStartTime = fTargetTime - 0.1f;
                break;
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
                this.MotionStartTime = fTargetTime - 0.2f;
                break;
            case E_DEF_CATCH_TYPE_NEW.JUMP:
                this.MotionStartTime = fTargetTime - 0.3f;
                break;
            case E_DEF_CATCH_TYPE_NEW.HAND:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.STEP9:
                this.MotionStartTime = fTargetTime - 0.4f;
                break;
            case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
            case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
                this.MotionStartTime = fTargetTime;
                break;
            default:
                this.MotionStartTime = fTargetTime - 0.3f;
                break;
        }

        // Both flags are cleared before the type switches, which only ever set them to true.
        // Without this reset a previous catch's values would carry into this one.
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), false);
        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), false);

        switch (eCatchType) {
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
            {
                // TargetPos is a Vector3 value parameter, so flattening it affects only this call.
                // The direction is measured on the ground plane from m_vOrigPos.
                TargetPos.y = 0.0f;

                BALL_CATCH_DIRECTION CatchDir = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(TargetPos - this.m_vOrigPos);
                // EndType is 0 for forehand or front catches and 1 for backhand, back or any other
                // direction.
                int EndType = (CatchDir == BALL_CATCH_DIRECTION.ForeHand || CatchDir == BALL_CATCH_DIRECTION.Front) ? 0 : 1;

                m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepCatchEndType.ToString(), EndType);
                m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), true);
                break;
            }
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
            case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
            case E_DEF_CATCH_TYPE_NEW.HAND:
                m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), false);
                // Line drive and hand catches always end with the special ending; CatchFail is
                // also set when the current action is the missed line-drive catch.
                m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);

                if (this.CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS) {
                    m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), true);
                }
                break;

            case E_DEF_CATCH_TYPE_NEW.DIVING1:
            case E_DEF_CATCH_TYPE_NEW.DIVING2:
            case E_DEF_CATCH_TYPE_NEW.DIVING3:
                // Diving catches use the special ending only during the fly-ball dive, and only
                // when no runners are on base or there are exactly two outs.
                if (this.CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL) {
                    if (
                        m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0
                        || m_Manager.gameInfo.outCount == 2
                    ) {
                        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
                        // Unity's float Random.Range includes both ends, so truncating to int
                        // gives 1 or 2, and 3 only when the result is exactly 3.0.
                        m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)Random.Range(1.0f, 3.0f));
                    }
                }
                // StepCatch is not touched for diving catches and keeps whatever value the
                // animator already had.
                break;

            default:
                // Every other type not handled above turns step-catch animation off.
                m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), false);
                break;
        }

        // A third pass adds the special ending for standing, back-step, fence-jump and sliding
        // catches under the same runner and out condition. Because the flags were reset above, it
        // can only turn the ending on.
        switch (eCatchType) {
            case E_DEF_CATCH_TYPE_NEW.STAND1:
            case E_DEF_CATCH_TYPE_NEW.STAND2:
            case E_DEF_CATCH_TYPE_NEW.BACK_STEP1:
            case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
            case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
            case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
            case E_DEF_CATCH_TYPE_NEW.SLIDING1:
                if (
                    m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0
                    || m_Manager.gameInfo.outCount == 2
                ) {
                    m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
                }
                break;
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                // Double steps 5 and 6 get the special ending under the same condition, except
                // while running to catch a ground ball.
                if (this.CurAction != DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL) {
                    if (
                        m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0
                        || m_Manager.gameInfo.outCount == 2
                    ) {
                        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns true at the first PlayerStateMachineBase behaviour from the animator that is a
    /// run-start or run state. It returns false when there is none, or when the array is null.
    /// </summary>
    bool IsOnRunningMotion() {
        PlayerStateMachineBase[] sbs = m_Player.animator.GetBehaviours<PlayerStateMachineBase>();

        if (sbs != null) {
            for (int i = 0; i < sbs.Length; i++) {
                if (sbs[i] as PlayerDefenderStateRunStart != null) {
                    return true;
                } else if (sbs[i] as PlayerDefenderStateRun != null) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Records an action to start after a delay by writing ReserveDirectionAction and an absolute
    /// due time measured from m_Manager.CurTime. Actions other than END_RETURN and GO_DUGOUT only
    /// set the action and leave the previous due time.
    /// </summary>
    public void ReserveAction_AfterRandomTime(DEFENSE_ACTION Action, bool bCallOnSpecialEnd = false) {
        // The action is stored before branching, so the early return for the first-base dugout
        // case still leaves GO_DUGOUT stored with the old due time.
        this.ReserveDirectionAction = Action;

        switch (Action) {
            case DEFENSE_ACTION.eDR_END_RETURN:
                // This picks a random delay between the table minimum and maximum. With CurTime
                // 10.0 and a range of 0.5 to 1.5, the return becomes due between 10.5 and 11.5.
                this.ReserveDirectionTime = Random.Range(DefenseConst_No_TBL.Other_Player_Catch_End_Return_Min_Time, DefenseConst_No_TBL.Other_Player_Catch_End_Return_Max_Time) + m_Manager.CurTime;
                break;
            case DEFENSE_ACTION.eDR_GO_DUGOUT:
                // A player already in the first-base catch-and-go-to-dugout action keeps its
                // current timing.
                if (this.CurAction == DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT)
                    return;

                this.ReserveDirectionTime = Random.Range(DefenseConst_No_TBL.Go_Dugout_Start_Min_Time, DefenseConst_No_TBL.Go_Dugout_Start_Max_Time) + m_Manager.CurTime;
                // The fielder who made the catch uses a fixed delay instead of the random one.
                if (m_Manager.CatchPlayerPosition == this.m_Player.playerRole) {
                    this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Go_Dugout_Catch_Player_Time;
                    // SpecialCatchEnd is the flag Set_CatchType leaves on when this catch ends
                    // with a special animation.
                    if (m_Player.parameter.GetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString())) {
                        // Without bCallOnSpecialEnd, a special ending cancels the reservation by
                        // setting eDR_NONE, except for codes 601 to 603. A later call with
                        // bCallOnSpecialEnd true reaches the per-type delays below.
                        if (!bCallOnSpecialEnd) {
                            switch (this.CatchType) {
                                case 601:
                                case 602:
                                case 603:
                                    break;
                                default:
                                    this.ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
                                    return;
                            }
                        }
                        // The CatchType code stored by Set_CatchType selects a delay constant;
                        // codes not listed keep the catcher's fixed delay set above.
                        switch (this.CatchType) {
                            case 401:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Stand1_End_Joy_Time;
                                break;
                            case 402:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Stand2_End_Joy_Time;
                                break;
                            case 201:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep1_End_Joy_Time;
                                break;
                            case 205:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep5_End_Joy_Time;
                                break;
                            case 206:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep6_End_Joy_Time;
                                break;
                            case 801:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_BackStep1_End_Joy_Time;
                                break;
                            case 802:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_BackStep2_End_Joy_Time;
                                break;
                            case 601:
                            case 602:
                            case 603:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Diving_Special_End_Joy_Time;
                                break;
                            case 1301:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_FenseJump1_End_Joy_Time;
                                break;
                            case 1302:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_FenseJump2_End_Joy_Time;
                                break;
                            case 1101:
                            case 1102:
                            case 1103:
                            case 1107:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Linedrive1_End_Joy_Time;
                                break;
                            case 1104:
                            case 1105:
                            case 1106:
                            case 1108:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Linedrive4_End_Joy_Time;
                                break;
                            case 901:
                                this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Sliding1_End_Joy_Time;
                                break;
                        }
                    }
                }
                // The strikeout overrides run after everything above, so they replace the catcher
                // and special-ending timings. They do not apply when an earlier return was taken.
                // A pitcher waits a fixed delay.
                if (
                    m_Manager.gameInfo.hitResult == Match.HitResult.StrikeOut
                    && m_Player.playerRole == E_PLAYER_POSITION.ePP_P
                ) {
                    this.ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Go_Dugout_Strike_Out_Pitcher;
                }
                if (
                    m_Manager.gameInfo.hitResult == Match.HitResult.StrikeOut
                    && m_Player.playerRole == E_PLAYER_POSITION.ePP_C
                ) {
                    // On a strikeout the catcher's dugout action is due immediately, because the
                    // due time equals the current time.
                    this.ReserveDirectionTime = m_Manager.CurTime;
                }

                break;
        }
    }
}

/*
 * Chooses how a fielder throws the ball. Two predicates judge the throw: one asks whether it is an
 * easy, unhurried throw to first, the other whether it targets a runner still on the move.
 * Decide_Throw_Motion_New picks a throw animation from three things: the fielder's distance to the
 * target base, the direction of that base relative to the fielder, and the catch motion just
 * played. It calls Calc_SlowEasyThrow only after its toss, diving, base-step and step-catch stages
 * have left the motion unset, so those motions always take precedence over an easy throw. All
 * methods read game state through throwAI.m_Manager and through Instance.
 */
using UnityEngine;

namespace Match
{
    public static class ThrowCalculator
    {
        /// <summary>
        /// Returns true only when all of these hold: the throw goes to first base; the thrower is
        /// the pitcher, first or second baseman standing at least Toss_Dist_New from first; no
        /// runner is alive or there are already two outs; and the batter is the runner ahead to
        /// first, still running there and not out. It then compares the batter's remaining time
        /// with the time an easy throw needs. Each failed check returns false at once.
        /// </summary>
        public static bool Calc_SlowEasyThrow(DefenseAI throwAI, DEFENSE_ACTION_BASE TargetBase, float fThrowDelay)
        {
            if (throwAI == null || throwAI.m_Manager == null)
            {
                return false;
            }
            else if (throwAI.m_Manager.SIMULATION_TIME_BASE)
            {
                return false;
            }
            else if (TargetBase != DEFENSE_ACTION_BASE.Base1)//받는 베이스
            {
                return false;
            }
            else if (Vector3.Distance(throwAI.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(BaseType.Base_1)) < DefenseConst_No_TBL.Toss_Dist_New)//(베이스까지의 거리)
            {
                return false;
            }
            else if (throwAI.m_Manager.gameMgr.playerMgr.GetAliveRunnerCount() > 0 && throwAI.m_Manager.gameInfo.outCount < 2)//(주자의 수), (아웃 카운터)
            {
                return false;
            }

            // The batter is fetched through Instance rather than throwAI, and the next check
            // requires his role to match the runner ahead to base 1.
            PlayerAIAttack Batter = Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
            if (Batter.m_Player.playerRole != Instance.gameMgr.playerMgr.runnerMgr.GetRunnerAheadToBase(1))
            {
                return false;
            }

            if (Batter.m_Player.runState != E_RUN_STATE.RunTo1B)//주자의 상태
            {
                return false;
            }
            else if (Batter.isOut)//IsOut
            {
                return false;
            }
            else if (throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_P && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_1B && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_2B)//수비수의 역할
            {
                return false;
            }

            // Subtracting CurTime turns the passed time into time still to come from now; for
            // example, 5.5 passed at CurTime 5.0 leaves 0.5 for the sum below.
            fThrowDelay -= throwAI.m_Manager.CurTime;
            // A batter whose RemainTime has run out but who is still more than 20 units from the
            // base counts as an easy throw without the timing sum.
            if (Batter.RemainTime <= 0 && Vector3.Distance(Batter.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)TargetBase)) > 20)
            {
                return true;
            }
            //조건을 만족하지 못함.
            else if (Batter.RemainTime < DefenseConst_No_TBL.Easy_Throw_Motion_Delay + DefenseConst_No_TBL.Easy_Throw_Ball_Reach_Time + fThrowDelay + DefenseConst_No_TBL.Easy_Throw_Time_Margin)
            {
                return false;
            }
            // Reaching here means RemainTime covers motion delay, ball reach time, remaining throw
            // delay and margin; with 0.5 remaining delay, the batter needs at least the three
            // easy-throw constants plus 0.5.
            return true;
        }
        
        /// <summary>
        /// Finds the runner bound for TargetBase and returns true when that runner is in any RunTo
        /// or Return state and not out. It does not weigh the runner's time against the throw, and
        /// returning runners count as well as advancing ones.
        /// </summary>
        public static bool Calc_TightThrow(DefenseAI throwAI, DEFENSE_ACTION_BASE TargetBase)
        {
            if (throwAI == null || throwAI.m_Manager == null)
            {
                return false;
            }
            PlayerAIAttack Runner = null;
            switch (TargetBase)
            {
            case DEFENSE_ACTION_BASE.Base1:
            case DEFENSE_ACTION_BASE.Base2:
            case DEFENSE_ACTION_BASE.Base3:
                // For bases 1 to 3 the enum is cast to the base number, and the runner ahead to
                // that base is looked up by role.
                Runner = Instance.gameMgr.playerMgr.runnerMgr.GetRunner(Instance.gameMgr.playerMgr.runnerMgr.GetRunnerAheadToBase((int)TargetBase));
                break;
            case DEFENSE_ACTION_BASE.BaseH:
                // Home uses a separate lookup by the runner's current target base. Any other
                // TargetBase leaves Runner null, which gives false.
                Runner = Instance.gameMgr.playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(HB_TYPE.HOME_BASE, false);
                break;
            default:
                break;
            }
            if (Runner == null)
            {
                return false;
            }
            else if (Runner.m_Player.runState != E_RUN_STATE.RunTo1B && Runner.m_Player.runState != E_RUN_STATE.Return1B//주자의 상태
                && Runner.m_Player.runState != E_RUN_STATE.RunTo2B && Runner.m_Player.runState != E_RUN_STATE.Return2B
                && Runner.m_Player.runState != E_RUN_STATE.RunTo3B && Runner.m_Player.runState != E_RUN_STATE.Return3B
                && Runner.m_Player.runState != E_RUN_STATE.RunToH)
            {
                return false;
            }
            else if (Runner.isOut)//IsOut
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a throw motion as an int, or 0 when throwAI or its manager is missing. Stages
        /// run in a fixed order, and most act only while Motion is still zero, so the first
        /// matching stage wins. The base-step stage runs regardless, but earlier stages only set
        /// motions below 16 units, so it never overwrites one. fThrowDealy is only passed on to
        /// Calc_SlowEasyThrow.
        /// </summary>
        public static int Decide_Throw_Motion_New(DefenseAI throwAI, DEFENSE_ACTION_BASE TargetBase, Vector3 vBasePos, float fThrowDealy)
        {
            if (throwAI == null || throwAI.m_Manager == null)
            {
                return 0;
            }

            // A catcher handling a pitcher's throw skips every distance and direction stage.
            if (throwAI.m_Manager.CatchType == BALL_CATCH_TYPE.PitcherThrowBall && throwAI.m_Player.playerRole == E_PLAYER_POSITION.ePP_C)
            {
                return (int)E_DEF_THROW_TYPE_NEW.THROW_ONESTEP1;
            }

            E_DEF_THROW_TYPE_NEW Motion = E_DEF_THROW_TYPE_NEW.None;

            Vector3 vPlayerPos = throwAI.m_Player.GetFootStepPos_YZero();
            float fDist = Vector3.Distance(vBasePos, vPlayerPos);
            // Direction classifies the vector from the fielder's feet to the target base, so each
            // direction case below refers to where the base lies.
            BALL_CATCH_DIRECTION Direction = throwAI.Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(vBasePos - vPlayerPos);
            E_DEF_CATCH_TYPE_NEW eCatchType;
            // The catch type counts only while the catch-motion flag is set; otherwise it is none,
            // which the toss stage turns into TOSS3.
            if (throwAI.GetValueDelegate(DefenseValueType.OnCatchMotion) == true)
            {
                eCatchType = (E_DEF_CATCH_TYPE_NEW)throwAI.CatchType;
            }
            else
            {
                eCatchType = E_DEF_CATCH_TYPE_NEW.none;
            }

            bool IsBaseStepMotion = false;
            bool IsStepMotion = false;
            bool IsDivingMotion = false;

            switch (eCatchType)
            {
            //스탭 캐치라면
            case E_DEF_CATCH_TYPE_NEW.STEP1:
            case E_DEF_CATCH_TYPE_NEW.STEP2:
            case E_DEF_CATCH_TYPE_NEW.STEP3:
            case E_DEF_CATCH_TYPE_NEW.STEP4:
            case E_DEF_CATCH_TYPE_NEW.STEP5:
            case E_DEF_CATCH_TYPE_NEW.STEP6:
            case E_DEF_CATCH_TYPE_NEW.STEP7:
            case E_DEF_CATCH_TYPE_NEW.STEP8:							//(캐치 타입)
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
            case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
                IsStepMotion = true;
                break;
            case E_DEF_CATCH_TYPE_NEW.DIVING1:
            case E_DEF_CATCH_TYPE_NEW.DIVING2:
            case E_DEF_CATCH_TYPE_NEW.DIVING3:
                IsDivingMotion = true;
                break;
            default:
                break;
            }

            //캐치 하면서 서는 모션
            if (throwAI.BeforeAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP && throwAI.GetValueDelegate(DefenseValueType.OnBaseStepMotion) == true)
            {
                // Needs both the previous base-run-and-step action and the flag, and it only
                // matters for the 26 to 31 unit stage.
                IsBaseStepMotion = true;
            }

            // 내야수이고 다이빙캐치면
            if (IsDivingMotion && throwAI.IsInFielder)
            {
                switch (Direction)
                {
                case BALL_CATCH_DIRECTION.BackHand:
                    break;
                case BALL_CATCH_DIRECTION.ForeHand:
                    break;
                case BALL_CATCH_DIRECTION.Front:
                case BALL_CATCH_DIRECTION.Front_ForeHand:
                case BALL_CATCH_DIRECTION.Front_BackHand:
                    // Only front-facing dives at 6 to 16 units pick a diving throw, and
                    // Random.Range(0f, 2f) > 1f picks each variant about half the time. Other
                    // directions leave Motion zero for later stages.
                    if (fDist >= 6f && fDist < 16f)
                    {
                        Motion = (Random.Range(0f, 2f) > 1f) ? E_DEF_THROW_TYPE_NEW.THROW_DIVING1 : E_DEF_THROW_TYPE_NEW.THROW_DIVING2;
                        break;
                    }
                    break;
                case BALL_CATCH_DIRECTION.Back:
                    break;
                default:
                    break;
                }
            }

            if (Motion == 0)
            {
                // Only infielders between 2 and 10 units get a direction-based toss here.
                if (fDist >= 2f && fDist < 10f && throwAI.IsInFielder)
                {
                    switch (Direction)
                    {
                    case BALL_CATCH_DIRECTION.BackHand:
                    case BALL_CATCH_DIRECTION.Front_BackHand:
                    case BALL_CATCH_DIRECTION.Back_BackHand:
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS2;
                        if (IsStepMotion)
                        {
                            Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS5;
                        }
                        
                        // Without a catch motion the toss becomes TOSS3, a step catch gives TOSS5,
                        // and any other catch gives TOSS2; the forehand case below mirrors this
                        // with TOSS4 and TOSS6.
                        if (eCatchType == E_DEF_CATCH_TYPE_NEW.none)
                        {
                            Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS3;
                        }
                        break;
                    case BALL_CATCH_DIRECTION.ForeHand:
                    case BALL_CATCH_DIRECTION.Front_ForeHand:
                    case BALL_CATCH_DIRECTION.Back_ForeHand:
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS6;
                        if (IsStepMotion)
                        {
                            Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS4;
                        }

                        if (eCatchType == E_DEF_CATCH_TYPE_NEW.none)
                        {
                            Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS3;
                        }
                        break;
                    case BALL_CATCH_DIRECTION.Front:
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS3;
                        break;
                    default:
                        break;
                    }
                }

                // Any fielder still without a motion under 10 units, including outfielders and
                // those under 2 units, gets TOSS10. Later stages therefore never see an unset
                // motion below 10.
                if (Motion == 0 && fDist < 10f)
                {
                    Motion = E_DEF_THROW_TYPE_NEW.THROW_TOSS10;
                }
            }

            
            //베이스 캐치를 하면서 (베이스 스탭) = > 정면 이면 발주변동작, 앞으로 상체만 던지기
            if (IsBaseStepMotion && fDist >= 26f && fDist < 31f
                && throwAI.IsInFielder)
            {
                // Infielders at 26 to 31 units get BASEJUMP1 when the base lies front or backhand,
                // and ONESTEP3 for any other direction.
                switch (Direction)
                {
                case BALL_CATCH_DIRECTION.Front:
                case BALL_CATCH_DIRECTION.BackHand:
                case BALL_CATCH_DIRECTION.Front_BackHand:
                    Motion = E_DEF_THROW_TYPE_NEW.THROW_BASEJUMP1;
                    break;
                default:
                    Motion = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP3;
                    break;
                }
            }

            //일단은 스탭캐치의 모든 동작
            if (IsStepMotion && throwAI.IsInFielder && Motion == 0
                && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_C && throwAI.m_Player.playerRole != E_PLAYER_POSITION.ePP_P)
            {
                // Pitcher and catcher are excluded. Front and unlisted directions leave Motion
                // zero for the distance stage.
                switch (Direction)
                {
                case BALL_CATCH_DIRECTION.Front:
                    break;
                case BALL_CATCH_DIRECTION.BackHand:
                case BALL_CATCH_DIRECTION.Back_BackHand:
                    if (fDist >= 6f && fDist < 26f
                        && throwAI.IsInFielder)
                    {
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_TURN1;
                    }
                    break;
                case BALL_CATCH_DIRECTION.Front_BackHand:
                    if (fDist >= 6f && fDist < 26f
                        && throwAI.IsInFielder)
                    {
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_SIDESTEP1;
                    }
                    break;
                case BALL_CATCH_DIRECTION.Back:
                case BALL_CATCH_DIRECTION.Back_ForeHand:
                    if (fDist >= 26f && fDist < 41f
                        && throwAI.IsInFielder)
                    {
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_TURN4;
                    }
                    break;
                default:
                    break;
                }
            }

            //****위의 조건문 중에 어디에도 걸리지 않으면 기본 던지기 모션 적용****
            // 쉬운 처리를 해줍니다.
            if (Motion == 0)
            {
                // The easy throw is tested before the distance bands. Because every unset motion
                // under 10 units already became TOSS10, NORMAL1 below in practice covers 10 to 16
                // units.
                if (Calc_SlowEasyThrow(throwAI, TargetBase, fThrowDealy))
                {
                    Motion = (Random.Range(0f, 2f) > 1f) ? E_DEF_THROW_TYPE_NEW.THROW_EASY1 : E_DEF_THROW_TYPE_NEW.THROW_EASY2;
                }
                    
                else if (fDist >= 6f && fDist < 16f)
                {
                    Motion = E_DEF_THROW_TYPE_NEW.THROW_NORMAL1;
                }
                else if (fDist >= 16f && fDist < 21f)
                {
                    Motion = (Random.Range(0f, 2f) > 1f) ? E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP1 : E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP2;
                }
                else if (fDist >= 21f && fDist < 26f)
                {
                    Motion = (Random.Range(0f, 2f) > 1f) ? E_DEF_THROW_TYPE_NEW.THROW_ONESTEP1 : E_DEF_THROW_TYPE_NEW.THROW_ONESTEP2;
                }
                else if (fDist >= 26f && fDist < 31f)
                {
                    // 내야수이면
                    if (throwAI.m_Player.playerRole == E_PLAYER_POSITION.ePP_2B || throwAI.m_Player.playerRole == E_PLAYER_POSITION.ePP_SS)
                    {
                        Motion = (Random.Range(0f, 2f) > 1f) ? E_DEF_THROW_TYPE_NEW.THROW_THREESTEP1 : E_DEF_THROW_TYPE_NEW.THROW_THREESTEP2;
                    }
                    else
                    {
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP3;
                    }
                }
                else if (fDist >= 31f && fDist < 41f)
                {
                    Motion = (Random.Range(0f, 2f) > 1f) ? E_DEF_THROW_TYPE_NEW.THROW_SIDESTEP2 : E_DEF_THROW_TYPE_NEW.THROW_ONESTEP4;
                }
                else if (fDist >= 41f && fDist < 61f)
                {
                    Motion = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP5;
                }
                
                //현재거리 >= 61
                if (fDist >= 61f)
                {
                    // This is a separate check, so at 61 units or more DOUBLESTEP1 replaces even
                    // an easy throw.
                    Motion = E_DEF_THROW_TYPE_NEW.THROW_DOUBLESTEP1;
                }

                // Short and medium motions become ONESTEP2 when the base lies behind the fielder.
                // For example, 18 units with the base BackHand draws HALFSTEP1 or HALFSTEP2, then
                // becomes ONESTEP2. Easy and longer throws are not remapped.
                switch (Motion)
                {
                case E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP1:
                case E_DEF_THROW_TYPE_NEW.THROW_HALFSTEP2:
                case E_DEF_THROW_TYPE_NEW.THROW_NORMAL1:
                case E_DEF_THROW_TYPE_NEW.THROW_ONESTEP1:
                    //백핸드이면
                    if (Direction == BALL_CATCH_DIRECTION.Back || Direction == BALL_CATCH_DIRECTION.BackHand
                        || Direction == BALL_CATCH_DIRECTION.Back_BackHand || Direction == BALL_CATCH_DIRECTION.Back_ForeHand)
                    {
                        Motion = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP2;
                    }
                    break;
                default:
                    break;
                }
            }

            // 디폴트 모션
            if (Motion == 0)
            {
                // Fallback used when every stage left Motion zero.
                Motion = E_DEF_THROW_TYPE_NEW.THROW_ONESTEP2;
            }

            return (int)Motion;
        }
    }
}

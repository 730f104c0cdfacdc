/*
 * Decides whether and where a fielder throws by comparing times. The _ThrowOutPossible overloads
 * add up release delay, flight or toss time and any wait for the covering fielder, then compare
 * that with the runner's remaining run time; they return whether the throw wins and, in one
 * overload, by how much. CalcBestThrowTarget, _CalcThrowTarget_TightTarget and
 * _CalcThrowTarget_EvenCantOut use those checks or the runners' states to pick a
 * DEFENSE_ACTION_BASE, trying bases in a fixed priority order and returning None when none
 * qualifies. CheckLeadRunnerFakeRunning can instead start a hold by writing the shared
 * Recheck_Throw, m_fRecheck_ThrowTime, RechekcTargetBase and RecheckTargetRunner fields. Its later
 * calls keep returning true until CurTime reaches that deadline.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public partial class DefenseAIManager 
{
    #region One-way InFielder
    /// <summary>
    /// Only stores the given base in the shared ThrowTargetIfNotFumble field; nothing is checked,
    /// so None or any other value is kept as passed.
    /// </summary>
    public void SetThrowTargetIfNotFumble(DEFENSE_ACTION_BASE target)
    {
        ThrowTargetIfNotFumble = target;
    }
    #endregion

    #region _ThrowOutPossible2 -No Tuner
    /// <summary>
    /// 던졌을 때 타겟누를(ex:투수) 에게 공이 도달하는 시간을 체크하고 넘겨준다.
    /// </summary>
    private bool _ThrowOutPossible2(DefenseAI Thrower, Vector3 ThrowStartPos, PlayerAIAttack Runner, int TargetBase, float fAddTime, out float fReachTime, out DefenseAI Target)
    {
        // The fielder assigned to cover TargetBase is the default receiver; when the lookup yields
        // null, the cover-timing adjustments below are skipped and Target stays null.
        Target = GetDefensePlayer(FindBasePlayer((DEFENSE_ACTION_BASE)TargetBase));

        // The runner's distance to the base, later scaled into RunTime.
        float runnerDistToBase = Vector3.Distance(Utility.GetBasePos(TargetBase), Runner.m_Player.GetFootStepPos_YZero());

        // The throw is measured from the caller-supplied ThrowStartPos, which need not be the
        // thrower's current spot; the aim point is what ExtendVector returns for the negated
        // Base_Catch_Dist, not the base itself.
        Vector3 throwGoalPos = Utility.ExtendVector(ThrowStartPos, Utility.GetBasePos(TargetBase), -DefenseConst_No_TBL.Base_Catch_Dist);

        float throwDist = Vector3.Distance(ThrowStartPos, throwGoalPos);

        // Delay before the ball leaves the hand; it stays 0 unless one of the cases below sets it.
        float fThrowMotionTime = 0f;

        // Only on a batted ball, and only while the thrower is still in his catch motion, does the
        // remaining catch delay count; e.g. HitCatchDelayTime 5.3 and CurTime 5.0 give 0.3 s.
        if (CatchType == BALL_CATCH_TYPE.Hitball && Thrower.GetValueDelegate.Invoke(DefenseValueType.OnCatchMotion))
        {
            // 셈브니까 백플레이 발생
            fThrowMotionTime = (Thrower.HitCatchDelayTime - CurTime);

            // A delay that has already elapsed is clamped to 0 so that it cannot shorten the reach
            // time.
            if (fThrowMotionTime < 0f)
            {
                fThrowMotionTime = 0f;
            }

            // 던질거리 멀어서 던질 때 하는 동작 지금은 추가 없음
            if (fAddTime > 0f)
            {
                // When the caller supplies extra time, that time replaces the catch delay instead
                // of stacking on it, because fAddTime is still added at the end.
                fThrowMotionTime = 0f;
            }
        }
        // 이쪽 코드는 시뮬에서 필요한 처리 (시뮬에서 던질 때 어떻게 처리할 것인지 정확히 정해지지 않아서 우선 이런 식으로 처리. 0627)
        if (SIMULATION_TIME_BASE)
        {
            // In simulation mode this block runs after the one above and overwrites its value for
            // the four listed catch types, even when the thrower is not in a catch motion.
            if (CatchType == BALL_CATCH_TYPE.Hitball || CatchType == BALL_CATCH_TYPE.ThrowBall || CatchType == BALL_CATCH_TYPE.ThrowBall_Error || CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
            {
                fThrowMotionTime = (Thrower.HitCatchDelayTime - CurTime);
            }

            if (fThrowMotionTime <= 0f)
            {
                // A zero or negative remainder falls back to Default_Throw_Delay, so a simulated
                // throw never keeps a non-positive delay from the subtraction.
                fThrowMotionTime = DefenseConst_No_TBL.Default_Throw_Delay;
            }

            // 던질거리 멀어서 던질 때 하는 동작 지금은 추가 없음
            if (fAddTime > 0f)
            {
                // With extra time present, the simulation uses Simul_Base_Catch_Delay_Time
                // instead, and fAddTime is still added on top at the end.
                fThrowMotionTime = DefenseConst_No_TBL.Simul_Base_Catch_Delay_Time;
            }
        }

        // This is the angle input for CalcRealThrowTime, built from distance and throw speed.
        // Mathf.Asin yields NaN when this value exceeds 1, that is, when 4.905·throwDist >
        // 2·fThrowSpeed². Example: throwDist 40 and speed 30 give 196.2/1800 ≈ 0.109, about 6.3
        // degrees.
        float fAngle = (4.905f) * throwDist / (2 * Thrower.fThrowSpeed * Thrower.fThrowSpeed);
        float fAngle_rad = Mathf.Asin(fAngle);
        float fAngle_Degree = fAngle_rad * Mathf.Rad2Deg;

        // A fixed action time is added to every throw; a throw longer than Long_Throw_Dist uses
        // the long-distance constant instead.
        float fThrowFlyTime = DefenseConst_No_TBL.Normal_Throw_Action_Time;
        if (throwDist > DefenseConst_No_TBL.Long_Throw_Dist)
        {
            fThrowFlyTime = DefenseConst_No_TBL.Long_Dist_Throw_Action_Time;
        }

        // A throw shorter than Toss_Dist_New is handled as a toss: its flight time is interpolated
        // from constants instead of coming from CalcRealThrowTime.
        if (throwDist < DefenseConst_No_TBL.Toss_Dist_New)
        {
            //투수의 토스다. 

            float fFlyRate = Vector3.Distance(ThrowStartPos, Utility.GetBasePos(TargetBase)) / DefenseConst_No_TBL.Toss_Dist_New;

            // The rate uses the distance to the base itself, not to throwGoalPos. Mathf.Lerp
            // clamps the rate to 0..1, so a rate of 0.5 with Min 0.4 and Max 0.8 gives 0.6 s, and
            // any rate above 1 gives Max.
            float fBallFlyTime = Mathf.Lerp(DefenseConst_No_TBL.Toss_Fly_Time_Min, DefenseConst_No_TBL.Toss_Fly_Time_Max, fFlyRate);

            // Toss total: flight + release delay + action time + the caller's extra time.
            fReachTime = (fBallFlyTime + fThrowMotionTime + fThrowFlyTime) + fAddTime;
        }
        else
        {
            // Flight time comes from CalcRealThrowTime, starting at the thrower's current foot
            // position and ending at the aim point, plus release delay, action time and fAddTime.
            fReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), throwGoalPos, Thrower.fThrowSpeed, fAngle_Degree) + fThrowMotionTime + fThrowFlyTime + fAddTime;
            // 공도착 시간 = 던지기시작부터 ~(베이스에 도착전 기준거리)까지 + 꼭 있어야하는 딜레이 + 던지기모션딜레이(설근, 볼이 공중에 있다므로 던지기 모션또한 송구에 포함)
        }

        // Time for the thrower to carry the ball to the base himself: run distance divided by
        // DefenseRunSpeed, plus the release delay. It is weighed against throwing below.
        float fToBase = Vector3.Distance(Utility.GetBasePos(TargetBase), ThrowStartPos) / Thrower.DefenseRunSpeed + fThrowMotionTime; //발플레이 시간;

        if (Target != null)
        {
            float dist = Vector3.Distance(Utility.GetBasePos(TargetBase), Target.m_Player.GetFootStepPos_YZero());

            // Cover fielder's arrival time: run time to the base plus Base_Reach_End_Time; e.g. 12
            // units at speed 6 plus 0.2 gives 2.2 s.
            float fCatchTime = dist / Target.DefenseRunSpeed + DefenseConst_No_TBL.Base_Reach_End_Time;

            // When the cover arrives after the ball, the ball effectively waits for him. The
            // exception is when, in isBaseCatchOutState, the thrower can run to the base himself
            // sooner than the cover by more than Base_Self_Cover_Check_Margin.
            if (fCatchTime > fReachTime)
            {
                // 야수라도 러너가 닿지 않는 곳이라면 커버 플레이를 하지 않는다.
                if (Runner.isBaseCatchOutState && fToBase + DefenseConst_No_TBL.Base_Self_Cover_Check_Margin < fCatchTime)
                {
                    //발적으로 스스로 받는 경우
                    fReachTime = fToBase;
                    // Returning the thrower as Target tells the caller the play is a self-cover,
                    // and fReachTime becomes the run time fToBase.
                    Target = Thrower;
                }
                else
                {
                    // Example: cover at 2.2 s, ball at 1.8 s and a buffer of 0.1 give a reach time
                    // of 2.3 s.
                    fReachTime = fCatchTime + DefenseConst_No_TBL.Normal_Throw_Delay_Diff; // 버퍼는 상수화
                }
            }
            // 타겟이 있을 때
            else
            {
                // Even with the cover in time, the thrower keeps the ball if running beats the
                // throw, again only in isBaseCatchOutState; here no margin applies.
                if (fToBase < fReachTime && Runner.isBaseCatchOutState)
                {
                    //발적으로 스스로 받는 경우
                    fReachTime = fToBase;
                    Target = Thrower;
                }
            }
        }

        // Runner time is the distance multiplied by CalcRunnerSpeed(true) and divided by 100; e.g.
        // 20 units with 25 gives 5.0.
        float RunTime = runnerDistToBase * Runner.CalcRunnerSpeed(true) / 100f;

        // Runner의 현재 행동에 따라 다른 보정 방법
        if (Runner.isBaseCatchOutState)
        {
            // In isBaseCatchOutState the ball only has to beat the runner; otherwise
            // Default_Tag_Timing must also fit before the runner arrives.
            if (fReachTime < RunTime)
            {
                return true;
            }
        }
        else if (fReachTime + DefenseConst_No_TBL.Default_Tag_Timing < RunTime) // Tag 모션 재생시간 안의 여유 시간 체크
        {
            // Example with Default_Tag_Timing 0.3 and a run time of 2.0: a reach time of 1.5
            // passes (1.8 < 2.0), while a reach time of 1.8 fails.
            return true;
        }

        // Equal times count as not out in both branches, because the comparisons are strict.
        return false;
    }
    #endregion

    #region _ThrowOutPossible -Tuner
    /// <summary>
    /// 던졌을 때 타겟누를(ex:투수) 에게 공이 도달하는 시간을 체크하고 넘겨준다.
    /// Tuner값에 등록된 해당 야수 스탯을 활용한다.
    /// </summary>
    private bool _ThrowOutPossible(DefenseAI Thrower, PlayerAIAttack Runner, int TargetBase)
    {
        float fDiff = 0f;
        // Overload that discards the time margin.
        return _ThrowOutPossible(Thrower, Runner, TargetBase, out fDiff);
    }

    private bool _ThrowOutPossible(DefenseAI Thrower, PlayerAIAttack Runner, int TargetBase, out float fDifference)
    {
        float fReachTime = 0f;
        // Discards the reach time and forwards to the five-argument overload.
        return _ThrowOutPossible(Thrower, Runner, TargetBase, out fDifference, out fReachTime);
    }

    /// <summary>
    /// 주어진 베이스로 던졌을 때 아웃을 시킬 수 있는지 체크한다.
    /// </summary>
    private bool _ThrowOutPossible(DefenseAI Thrower, PlayerAIAttack Runner, int TargetBase, out float fDifference, out float fThrowReachTime)
    {
        // Both outputs start at float.MaxValue, so an early return leaves callers a margin and a
        // reach time that compare as huge.
        fThrowReachTime = float.MaxValue;
        fDifference = float.MaxValue;

        // A runner who is already out or has already scored cannot be thrown out.
        if (Runner.isOut || Runner.isScore)
        {
            return false;
        }

        float runnerDistToBase = Vector3.Distance(Utility.GetBasePos(TargetBase), Runner.m_Player.GetFootStepPos_YZero());

        // Unlike _ThrowOutPossible2, distances here are always measured from the thrower's current
        // foot position, and no caller time is added.
        Vector3 throwGoalPos = Utility.ExtendVector(Thrower.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(TargetBase), -DefenseConst_No_TBL.Base_Catch_Dist);

        float throwDist = Vector3.Distance(Thrower.m_Player.GetFootStepPos_YZero(), throwGoalPos);

        float fThrowMotionTime = 0f;

        // Same catch-motion rule as in _ThrowOutPossible2, but without the reset for extra time.
        if (CatchType == BALL_CATCH_TYPE.Hitball && Thrower.GetValueDelegate.Invoke(DefenseValueType.OnCatchMotion))
        {
            // 셈브니까 백플레이 발생
            fThrowMotionTime = (Thrower.HitCatchDelayTime - CurTime);

            if (fThrowMotionTime < 0f)
            {
                fThrowMotionTime = 0f;
            }
        }
        // 이쪽 코드는 시뮬에서 필요한 처리 (시뮬에서 던질 때 어떻게 처리할 것인지 정확히 정해지지 않아서 우선 이런 식으로 처리. 0627)
        if (SIMULATION_TIME_BASE)
        {
            // Simulation override as in _ThrowOutPossible2: it overwrites the value above and
            // falls back to Default_Throw_Delay when the result is not positive.
            if (CatchType == BALL_CATCH_TYPE.Hitball || CatchType == BALL_CATCH_TYPE.ThrowBall || CatchType == BALL_CATCH_TYPE.ThrowBall_Error || CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
            {
                fThrowMotionTime = (Thrower.HitCatchDelayTime - CurTime);
            }

            if (fThrowMotionTime <= 0f)
            {
                fThrowMotionTime = DefenseConst_No_TBL.Default_Throw_Delay;
            }
        }

        // Same angle input as in _ThrowOutPossible2; Asin gives NaN if the value exceeds 1.
        float fAngle = (4.905f) * throwDist / (2 * Thrower.fThrowSpeed * Thrower.fThrowSpeed);
        float fAngle_rad = Mathf.Asin(fAngle);
        float fAngle_Degree = fAngle_rad * Mathf.Rad2Deg;

        // A single action-time constant is used here, whatever the throw length.
        float fThrowFlyTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

        if (throwDist < DefenseConst_No_TBL.Toss_Dist_New) // 토스인지 체크하기

        {
            //투수의 토스다. 

            float fFlyRate = throwDist / DefenseConst_No_TBL.Toss_Dist_New;

            // The rate is throwDist / Toss_Dist_New, which stays in 0..1 because this branch
            // requires throwDist < Toss_Dist_New; half the toss distance lands halfway between the
            // min and max fly times.
            float fBallFlyTime = Mathf.Lerp(DefenseConst_No_TBL.Toss_Fly_Time_Min, DefenseConst_No_TBL.Toss_Fly_Time_Max, fFlyRate);

            fThrowReachTime = (fBallFlyTime + fThrowMotionTime + fThrowFlyTime);
        }
        else
        {
            // Flight time from CalcRealThrowTime plus release delay and action time.
            fThrowReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), throwGoalPos, Thrower.fThrowSpeed, fAngle_Degree)
                                        + fThrowMotionTime + fThrowFlyTime;
        }

        // The cover fielder is looked up only after the ball time is known; with no fielder on
        // that base, the ball time stands as computed.
        DefenseAI TargetDefense = GetDefensePlayer(FindBasePlayer((DEFENSE_ACTION_BASE)TargetBase));

        if (TargetDefense != null)
        {
            float dist = Vector3.Distance(Utility.GetBasePos(TargetBase), TargetDefense.m_Player.GetFootStepPos_YZero());

            float fCatchTime = dist / TargetDefense.DefenseRunSpeed + DefenseConst_No_TBL.Base_Reach_End_Time;

            // Only a late cover changes the result; an early cover keeps the ball time. Unlike
            // _ThrowOutPossible2, the thrower's own run is not considered when the cover is in
            // time.
            if (fCatchTime > fThrowReachTime)
            {
                // 야수라도 러너가 닿지 않는 곳이라면 커버 플레이를 하지 않는다.
                float fToBase = Vector3.Distance(Utility.GetBasePos(TargetBase), Thrower.m_Player.GetFootStepPos_YZero()) / Thrower.DefenseRunSpeed + fThrowMotionTime; //발플레이 시간;

                if (Runner.isBaseCatchOutState)
                {
                    // In isBaseCatchOutState, the thrower's own run replaces the throw when it
                    // beats the cover, with no margin; this overload does not report who receives.
                    if (fToBase < fCatchTime)
                    {
                        //발적으로 스스로 받는 경우
                        fThrowReachTime = fToBase;
                    }
                    else
                    {
                        // Otherwise the ball time becomes the cover's arrival plus
                        // Normal_Throw_Delay_Diff.
                        fThrowReachTime = fCatchTime + DefenseConst_No_TBL.Normal_Throw_Delay_Diff; // 버퍼는 상수화
                    }
                }
                else
                {
                    // Outside isBaseCatchOutState, self-cover is not considered, and the ball
                    // always waits for the cover.
                    fThrowReachTime = fCatchTime + DefenseConst_No_TBL.Normal_Throw_Delay_Diff; // 버퍼는 상수화
                }
            }
        }

        #region 송구 오프셋: 상수값으로는 관리하기 어려워 튜너로 조정
        // An offset added to the runner's time, derived by Utility.CalcStatus from the
        // Throw_Defense_Offset_Max and Min table values and the thrower's C_Defense status.
        float fCatchOffset = Utility.CalcStatus(
            AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Defense_Offset_Max),
            AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Defense_Offset_Min),
            Thrower.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
        // TargetBase values 1 to 4 each add their own table offset; any other value adds nothing.
        switch (TargetBase)
        {
            case 1: fCatchOffset += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_FirstBase_Offset); break;
            case 2: fCatchOffset += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_SecondBase_Offset); break;
            case 3: fCatchOffset += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_ThirdBase_Offset); break;
            case 4: fCatchOffset += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_HomeBase_Offset); break;
        }
        //임시 내야수 송구에 관련한 Offset 보정
        if (!Thrower.IsInFielder && TargetBase == 1)
        {
            // A throw to first by a non-infielder uses no offset, which discards both the status
            // part and the per-base part.
            fCatchOffset = 0f;
        }

        #endregion
        // Runner time, scaled as in _ThrowOutPossible2.
        float fRunnerRun = runnerDistToBase * Runner.CalcRunnerSpeed(true) / 100f;
        // 턴중에는 턴 시간을 계산하여 여유시간을 더해보자
        if (Runner.GetActionStatus() == AttackStatus.turn)
        {
            // During a turn, the time left until turnEndTimeForDefenseAI is added to the runner's
            // time.
            fRunnerRun += Runner.turnEndTimeForDefenseAI - CurTime;
        }

        // Runner의 현재 행동에 따라 다른 보정 방법
        if (Runner.isBaseCatchOutState)
        {
            // Force case: the runner is out if the ball beats his run time plus the offset.
            // Example: throw 2.0, run 2.4 and offset 0.1 return true with fDifference 0.5.
            if (fThrowReachTime < fRunnerRun + fCatchOffset)
            {
                fDifference = (fRunnerRun + fCatchOffset) - fThrowReachTime;
                return true;
            }
            // On failure the margin leaves out the offset; e.g. throw 2.6 and run 2.4 give 0.2.
            fDifference = fThrowReachTime - fRunnerRun;
        }
        else
        {
            // The tag case reserves a fixed 0.5 for the tag. Example: throw 2.0, run 2.4 and
            // offset 0.1 give 2.5 < 2.5, which is false, so fDifference = 2.5 − 2.4 = 0.1.
            if (fThrowReachTime + 0.5f < fRunnerRun + fCatchOffset)
            {
                fDifference = (fRunnerRun + fCatchOffset) - (fThrowReachTime);
                return true;
            }
            // fDifference is thus the winning margin on success and the losing margin on failure;
            // _CalcThrowTarget_TightTarget reads it without looking at the bool result.
            fDifference = fThrowReachTime + 0.5f - fRunnerRun;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Returns the first base, in a fixed priority order, where a throw by the given fielder is
    /// judged to get an out. Special batted-ball two-out and double-play cases come first, then
    /// home, then the runners ahead of third, second and first. It returns None when nothing
    /// applies.
    /// </summary>
    public DEFENSE_ACTION_BASE CalcBestThrowTarget(E_PLAYER_POSITION calcPlayer)
    {
        DefenseAI Thrower = GetDefensePlayer(calcPlayer);

        // runnerH is found by the base the runner is currently heading to; the others are found
        // through GetRunnerAheadToBase for each base number.
        PlayerAIAttack runnerH = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4);                        // Home
        PlayerAIAttack runnerBase3 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(3));
        PlayerAIAttack runnerBase2 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(2));
        PlayerAIAttack runnerBase1 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));

        // With two outs on a batted ball, an out at first ends the inning, so first is tried
        // before anything else.
        if (CatchType == BALL_CATCH_TYPE.Hitball && runnerBase1 != null && !runnerBase1.isOut && gameInfo.outCount == 2) // 더블아우ㅅ시 1루 상황 무조건 아웃 상황
        {
            if (_ThrowOutPossible(Thrower, runnerBase1, (int)DEFENSE_ACTION_BASE.Base1))
            {
                return DEFENSE_ACTION_BASE.Base1;
            }
        }

        // With one out and runners ahead of second and first, a POSSIBLE double play from second
        // to first wins; any other DOUBLE_PLAY_TRY_LEVEL falls through.
        if (CatchType == BALL_CATCH_TYPE.Hitball && runnerBase2 != null && runnerBase1 != null && gameInfo.outCount == 1) // 1루 상황에서 원아웃 2루 상황 무조건 아웃 상황 (번트 또는 페이크 러닝 전제)
        {
            DOUBLE_PLAY_TRY_LEVEL dplTry = _DoublePlayPossible(Thrower, (int)DEFENSE_ACTION_BASE.Base2, (int)DEFENSE_ACTION_BASE.Base1);
            if (dplTry == DOUBLE_PLAY_TRY_LEVEL.POSSIBLE)
            {
                return DEFENSE_ACTION_BASE.Base2;
            }
        }

        // A live runner heading home is tried next, before any no-out double play.
        if (runnerH != null && !runnerH.isOut && _ThrowOutPossible(Thrower, runnerH, (int)DEFENSE_ACTION_BASE.BaseH))
        {
            return DEFENSE_ACTION_BASE.BaseH;
        }

        // No outs with all three runners present: a double play from third to second is tried
        // first, then one from third to first.
        if (CatchType == BALL_CATCH_TYPE.Hitball && runnerBase3 != null && runnerBase2 != null && runnerBase1 != null && gameInfo.outCount == 0)
        {
            DOUBLE_PLAY_TRY_LEVEL dplTry = _DoublePlayPossible(Thrower, (int)DEFENSE_ACTION_BASE.Base3, (int)DEFENSE_ACTION_BASE.Base2);
            if (dplTry == DOUBLE_PLAY_TRY_LEVEL.POSSIBLE)
            {
                return DEFENSE_ACTION_BASE.Base3;
            }
            else
            {
                dplTry = _DoublePlayPossible(Thrower, (int)DEFENSE_ACTION_BASE.Base3, (int)DEFENSE_ACTION_BASE.Base1);
                if (dplTry == DOUBLE_PLAY_TRY_LEVEL.POSSIBLE)
                {
                    return DEFENSE_ACTION_BASE.Base3;
                }
            }
        }
        // No outs with runners ahead of second and first: double play from second to first. With
        // the bases loaded, this is reached only after both attempts starting at third fail.
        if (CatchType == BALL_CATCH_TYPE.Hitball && runnerBase2 != null && runnerBase1 != null && gameInfo.outCount == 0)
        {
            DOUBLE_PLAY_TRY_LEVEL dplTry = _DoublePlayPossible(Thrower, (int)DEFENSE_ACTION_BASE.Base2, (int)DEFENSE_ACTION_BASE.Base1);
            if (dplTry == DOUBLE_PLAY_TRY_LEVEL.POSSIBLE)
            {
                return DEFENSE_ACTION_BASE.Base2;
            }
        }

        // Runners are then tried from third back to first, and each block returns as soon as it
        // applies.
        if (runnerBase3 != null && !runnerBase3.isOut)
        {
            // If the runner cannot be thrown out, an outfielder still throws to the base that
            // runner is bound for, while an infielder moves on to the next runner.
            if (_ThrowOutPossible(Thrower, runnerBase3, (int)DEFENSE_ACTION_BASE.Base3))
            {
                return DEFENSE_ACTION_BASE.Base3;
            }
            else if (runnerBase3.targetBase == (int)DEFENSE_ACTION_BASE.BaseH && !Thrower.IsInFielder)
            {
                // 러너가 원래 주자인 경우는 원래 해당 베이스에 송구하면 된다.
                return DEFENSE_ACTION_BASE.BaseH;
            }
        }
        // Same pattern for the runner ahead of second, with third as the outfielder's fallback.
        if (runnerBase2 != null && !runnerBase2.isOut)
        {
            if (_ThrowOutPossible(Thrower, runnerBase2, (int)DEFENSE_ACTION_BASE.Base2))
            {
                return DEFENSE_ACTION_BASE.Base2;
            }
            else if (runnerBase2.targetBase == (int)DEFENSE_ACTION_BASE.Base3 && !Thrower.IsInFielder)
            {
                // 러너가 원래 주자인 경우는 원래 해당 베이스에 송구하면 된다.
                return DEFENSE_ACTION_BASE.Base3;
            }
        }
        // Same pattern for the runner ahead of first, with second as the fallback.
        if (runnerBase1 != null && !runnerBase1.isOut)
        {
            if (_ThrowOutPossible(Thrower, runnerBase1, (int)DEFENSE_ACTION_BASE.Base1))
            {
                return DEFENSE_ACTION_BASE.Base1;
            }
            else if (runnerBase1.targetBase == (int)DEFENSE_ACTION_BASE.Base2 && !Thrower.IsInFielder)
            {
                // 러너가 원래 주자인 경우는 원래 해당 베이스에 송구하면 된다.
                return DEFENSE_ACTION_BASE.Base2;
            }
        }
        // 가장 아웃을 각각의 경우 확인했는데 아웃을 시킬 수 없다면 아웃확정이 없다.

        // 이대로 끝나면 송구 하지말자
        return DEFENSE_ACTION_BASE.None;
    }

    /// <summary>
    /// Runner가 극단적으로 가까우면 아웃이 불가능 할 지라도 송구를 하는 다른 방식의 Target 산출
    /// </summary>
    private DEFENSE_ACTION_BASE _CalcThrowTarget_EvenCantOut()
    {

        // Timing is ignored here. The method picks the most advanced runner who is still live, has
        // not reached a base and is in none of the excluded run states, checking home, third,
        // second and first in that order.
        PlayerAIAttack runnerH = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4);                        // Home
        PlayerAIAttack runnerBase3 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(3));
        PlayerAIAttack runnerBase2 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(2));
        PlayerAIAttack runnerBase1 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));


        // 위험하지 않은 주자부터 송구

        if (runnerH != null &&
            !runnerH.isOut &&
            !runnerH.isBaseReach &&
            runnerH.m_Player.runState != E_RUN_STATE.OnBatterBox &&
            runnerH.m_Player.runState != E_RUN_STATE.OnBase1B &&
            runnerH.m_Player.runState != E_RUN_STATE.OnBase2B &&
            runnerH.m_Player.runState != E_RUN_STATE.OnBaseH &&
            runnerH.m_Player.runState != E_RUN_STATE.Return1B &&
            runnerH.m_Player.runState != E_RUN_STATE.Return2B &&
            runnerH.m_Player.runState != E_RUN_STATE.Return3B)
        {
            // The excluded states differ per runner: runnerH's list omits OnBase3B, runnerBase3's
            // omits OnBase2B, and runnerBase2's omits OnBase1B, so a runner in his omitted state
            // still qualifies.
            return DEFENSE_ACTION_BASE.BaseH;
        }
        else if (runnerBase3 != null &&
            !runnerBase3.isOut &&
            !runnerBase3.isBaseReach &&
            runnerBase3.m_Player.runState != E_RUN_STATE.OnBatterBox &&
            runnerBase3.m_Player.runState != E_RUN_STATE.OnBase1B &&
            runnerBase3.m_Player.runState != E_RUN_STATE.OnBase3B &&
            runnerBase3.m_Player.runState != E_RUN_STATE.OnBaseH &&
            runnerBase3.m_Player.runState != E_RUN_STATE.Return1B &&
            runnerBase3.m_Player.runState != E_RUN_STATE.Return2B &&
            runnerBase3.m_Player.runState != E_RUN_STATE.Return3B)
        {
            // Third is chosen only when the runner heading home did not qualify, because the
            // else-if chain stops at the first match.
            return DEFENSE_ACTION_BASE.Base3;
        }
        else if (runnerBase2 != null &&
            !runnerBase2.isOut &&
            !runnerBase2.isBaseReach &&
            runnerBase2.m_Player.runState != E_RUN_STATE.OnBatterBox &&
            runnerBase2.m_Player.runState != E_RUN_STATE.OnBase2B &&
            runnerBase2.m_Player.runState != E_RUN_STATE.OnBase3B &&
            runnerBase2.m_Player.runState != E_RUN_STATE.OnBaseH &&
            runnerBase2.m_Player.runState != E_RUN_STATE.Return1B &&
            runnerBase2.m_Player.runState != E_RUN_STATE.Return2B &&
            runnerBase2.m_Player.runState != E_RUN_STATE.Return3B)
        {
            return DEFENSE_ACTION_BASE.Base2;
        }
        else if (runnerBase1 != null &&
            !runnerBase1.isOut &&
            !runnerBase1.isBaseReach &&
            runnerBase1.m_Player.runState != E_RUN_STATE.OnBatterBox &&
            runnerBase1.m_Player.runState != E_RUN_STATE.OnBase1B &&
            runnerBase1.m_Player.runState != E_RUN_STATE.OnBase2B &&
            runnerBase1.m_Player.runState != E_RUN_STATE.OnBase3B &&
            runnerBase1.m_Player.runState != E_RUN_STATE.OnBaseH &&
            runnerBase1.m_Player.runState != E_RUN_STATE.Return1B &&
            runnerBase1.m_Player.runState != E_RUN_STATE.Return2B &&
            runnerBase1.m_Player.runState != E_RUN_STATE.Return3B)
        {
            return DEFENSE_ACTION_BASE.Base1;
        }

        // 하나도 해당사항이 없다면.. 송구하지 못한다.
        return DEFENSE_ACTION_BASE.None;
    }


    /// <summary>
    /// 송구 베이스 중 베이스 간 간격이 타이트한 베이스가 있는지를 확인한다.
    /// </summary>
    private DEFENSE_ACTION_BASE _CalcThrowTarget_TightTarget()
    {
        // The thrower is taken from CatchPlayerPosition rather than from a parameter.
        DefenseAI Thrower = GetDefensePlayer(CatchPlayerPosition);
        PlayerAIAttack runnerH = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4);                        // Home
        PlayerAIAttack runnerBase3 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(3));
        PlayerAIAttack runnerBase2 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(2));
        PlayerAIAttack runnerBase1 = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));

        // 각각의 베이 러너들에 대한 송구 가능 여부를 체크하고 
        List<DEFENSE_ACTION_BASE> BaseAvailable = new List<DEFENSE_ACTION_BASE>();
        // BaseAvailable collects bases whose margin is under the tight threshold, whether the
        // throw would win or lose. BaseNoTight collects bases with a live runner who is either not
        // close or already in an on-base or OnBatterBox state. Home never goes into BaseNoTight.
        List<DEFENSE_ACTION_BASE> BaseNoTight = new List<DEFENSE_ACTION_BASE>();

        // 홈 처리
        if (runnerH != null && !runnerH.isOut && !runnerH.isScore)
        {
            // Only a runner between bases is timed; the bool result is ignored and only the margin
            // diffTime counts, so a close play is counted on either side of the call.
            if (!runnerH.isBaseReach                        // 베이스 닿았나?
                && runnerH.m_Player.runState != E_RUN_STATE.OnBatterBox
                && runnerH.m_Player.runState != E_RUN_STATE.OnBase1B
                && runnerH.m_Player.runState != E_RUN_STATE.OnBase2B
                && runnerH.m_Player.runState != E_RUN_STATE.OnBase3B
                && runnerH.m_Player.runState != E_RUN_STATE.OnBaseH)
            {
                float diffTime = 0;
                float flyTime = 0;
                _ThrowOutPossible(Thrower, runnerH, (int)DEFENSE_ACTION_BASE.BaseH, out diffTime, out flyTime);

                // Infielders use Throw_Tight_Diff for home, while other throwers use
                // Home_Throw_Tight_Diff.
                if (Thrower.IsInFielder)
                {
                    if (diffTime < DefenseConst_No_TBL.Throw_Tight_Diff)
                    {
                        BaseAvailable.Add(DEFENSE_ACTION_BASE.BaseH);
                    }
                }
                else
                {
                    if (diffTime < DefenseConst_No_TBL.Home_Throw_Tight_Diff)
                    {
                        BaseAvailable.Add(DEFENSE_ACTION_BASE.BaseH);
                    }
                }
            }
        }
        else
        {
            // Clearing a dead runner makes the later null checks treat that base as empty; the
            // same is done for each base below.
            runnerH = null;
        }

        //3루
        if (runnerBase3 != null && !runnerBase3.isOut && !runnerBase3.isScore)
        {
            if (!runnerBase3.isBaseReach
                && runnerBase3.m_Player.runState != E_RUN_STATE.OnBatterBox
                && runnerBase3.m_Player.runState != E_RUN_STATE.OnBase1B
                && runnerBase3.m_Player.runState != E_RUN_STATE.OnBase2B
                && runnerBase3.m_Player.runState != E_RUN_STATE.OnBase3B
                && runnerBase3.m_Player.runState != E_RUN_STATE.OnBaseH)
            {
                float diffTime = 0;
                float flyTime = 0;
                _ThrowOutPossible(Thrower, runnerBase3, (int)DEFENSE_ACTION_BASE.Base3, out diffTime, out flyTime);

                // Example with Throw_Tight_Diff 0.3: a margin of 0.2 makes third available, while
                // 0.5 makes it not tight.
                if (diffTime < DefenseConst_No_TBL.Throw_Tight_Diff)
                {
                    BaseAvailable.Add(DEFENSE_ACTION_BASE.Base3);
                }
                else
                {
                    BaseNoTight.Add(DEFENSE_ACTION_BASE.Base3);
                }
            }
            else
            {
                BaseNoTight.Add(DEFENSE_ACTION_BASE.Base3);
            }
        }
        else
        {
            runnerBase3 = null;
        }

        //2루
        if (runnerBase2 != null && !runnerBase2.isOut && !runnerBase2.isScore)
        {
            if (!runnerBase2.isBaseReach
                && runnerBase2.m_Player.runState != E_RUN_STATE.OnBatterBox
                && runnerBase2.m_Player.runState != E_RUN_STATE.OnBase1B
                && runnerBase2.m_Player.runState != E_RUN_STATE.OnBase2B
                && runnerBase2.m_Player.runState != E_RUN_STATE.OnBase3B
                && runnerBase2.m_Player.runState != E_RUN_STATE.OnBaseH)
            {
                float diffTime = 0;
                float flyTime = 0;
                _ThrowOutPossible(Thrower, runnerBase2, (int)DEFENSE_ACTION_BASE.Base2, out diffTime, out flyTime);

                if (diffTime < DefenseConst_No_TBL.Throw_Tight_Diff)
                {
                    BaseAvailable.Add(DEFENSE_ACTION_BASE.Base2);
                }
                else
                {
                    BaseNoTight.Add(DEFENSE_ACTION_BASE.Base2);
                }
            }
            else
            {
                BaseNoTight.Add(DEFENSE_ACTION_BASE.Base2);
            }
        }
        else
        {
            runnerBase2 = null;
        }

        //1루
        if (runnerBase1 != null && !runnerBase1.isOut && !runnerBase1.isScore)
        {
            if (!runnerBase1.isBaseReach
                && runnerBase1.m_Player.runState != E_RUN_STATE.OnBatterBox
                && runnerBase1.m_Player.runState != E_RUN_STATE.OnBase1B
                && runnerBase1.m_Player.runState != E_RUN_STATE.OnBase2B
                && runnerBase1.m_Player.runState != E_RUN_STATE.OnBase3B
                && runnerBase1.m_Player.runState != E_RUN_STATE.OnBaseH)
            {
                float diffTime = 0;
                float flyTime = 0;
                _ThrowOutPossible(Thrower, runnerBase1, (int)DEFENSE_ACTION_BASE.Base1, out diffTime, out flyTime);

                if (diffTime < DefenseConst_No_TBL.Throw_Tight_Diff)
                {
                    BaseAvailable.Add(DEFENSE_ACTION_BASE.Base1);
                }
                else
                {
                    BaseNoTight.Add(DEFENSE_ACTION_BASE.Base1);
                }
            }
            else
            {
                BaseNoTight.Add(DEFENSE_ACTION_BASE.Base1);
            }
        }
        else
        {
            runnerBase1 = null;
        }

        // 갯수를 파악
        if (BaseAvailable.Count > 0)
        {
            // 이들 중 더 앞 베이스를 우선하여 리턴한다.
            // 가장 큰 Enum값으로 리턴한다.
            DEFENSE_ACTION_BASE maxBase = DEFENSE_ACTION_BASE.None;
            // Picks the largest enum value. The int casts used in this class treat Base1..BaseH as
            // 1..4, so home outranks third, third outranks second, and so on.
            for (int i = 0; i < BaseAvailable.Count; i++)
            {
                if (maxBase < BaseAvailable[i])
                {
                    maxBase = BaseAvailable[i];
                }
            }


            // First, second and home are returned at once; third needs the extra check below.
            switch (maxBase)
            {
                case DEFENSE_ACTION_BASE.Base1:
                    return maxBase;
                case DEFENSE_ACTION_BASE.Base2:
                    return maxBase;
                case DEFENSE_ACTION_BASE.Base3:
                    {
                        // Third is returned when its runner is forced, when the thrower is an
                        // infielder, or when an outfielder has either no runner ahead of first or
                        // runners ahead of both first and second. With first occupied and second
                        // empty, control breaks out of the switch.
                        if (runnerBase3 != null && runnerBase3.isForce)  //forcePlay
                        {
                            return maxBase;
                        }
                        else
                        {
                            if (Thrower.IsInFielder)
                            {
                                return maxBase;
                            }
                            else
                            {
                                if( runnerBase1 != null)
                                {
                                    if( runnerBase2 != null)
                                    {
                                        return maxBase;
                                    }
                                }
                                else
                                {
                                    return maxBase;
                                }
                            }
                        }
                    }
                    break;
                case DEFENSE_ACTION_BASE.BaseH:
                    return maxBase;
                default:
                    break;
            }
        }


        // Reached only when no return happened above. With exactly one available base, the
        // per-base rules below decide; otherwise the result is None.
        if (BaseAvailable.Count == 1)
        {
            DEFENSE_ACTION_BASE result = DEFENSE_ACTION_BASE.None;

            switch (BaseAvailable[0])
            {
                case DEFENSE_ACTION_BASE.Base1:
                    // First alone is accepted only if a not-tight runner at third is in Return3B,
                    // or, when third has none, a not-tight runner at second is in Return2B. When
                    // neither base holds a not-tight runner, first is accepted outright.
                    if (BaseNoTight.Contains(DEFENSE_ACTION_BASE.Base3))
                    {
                        if (runnerBase3 != null)
                        {
                            if (runnerBase3.m_Player.runState == E_RUN_STATE.Return3B)
                            {
                                result = BaseAvailable[0];
                            }
                        }
                    }
                    else if (BaseNoTight.Contains(DEFENSE_ACTION_BASE.Base2))
                    {
                        if (runnerBase2 != null)
                        {
                            if (runnerBase2.m_Player.runState == E_RUN_STATE.Return2B)
                            {
                                result = BaseAvailable[0];
                            }
                        }
                    }
                    else
                    {
                        result = BaseAvailable[0];
                    }
                    break;
                case DEFENSE_ACTION_BASE.Base2:
                    // Second alone is blocked by a not-tight runner at third unless that runner is
                    // in Return3B.
                    if (BaseNoTight.Contains(DEFENSE_ACTION_BASE.Base3))
                    {
                        if (runnerBase3 != null)
                        {
                            if (runnerBase3.m_Player.runState == E_RUN_STATE.Return3B)
                            {
                                result = BaseAvailable[0];
                            }
                        }
                    }
                    else
                    {
                        result = BaseAvailable[0];
                    }
                    break;
                case DEFENSE_ACTION_BASE.Base3:
                    // Same rule for third as in the switch above.
                    if (runnerBase3 != null && runnerBase3.isForce)  //forcePlay
                    {
                        result = BaseAvailable[0];
                    }
                    else
                    {
                        if (Thrower.IsInFielder)
                        {
                            result = BaseAvailable[0];
                        }
                        else
                        {
                            if (runnerBase1 != null)
                            {
                                if (runnerBase2 != null)
                                {
                                    result = BaseAvailable[0];
                                }
                            }
                            else
                            {
                                result = BaseAvailable[0];
                            }
                        }
                    }
                    break;
                case DEFENSE_ACTION_BASE.BaseH:                   
                    result = BaseAvailable[0];
                    break;
                default:
                    break;
            }
            // None when the rules above rejected the single base.
            return result;
        }
        else
        {
            // Two or more available bases that reach this point give None.
            return DEFENSE_ACTION_BASE.None;
        }
    }

    /// <summary>
    /// 포스체크에 들어갔지만 진짜루닝이 아닌 페이크 루닝인 경우 송구하지 않고 대기하도록 체크
    /// </summary>
    public bool CheckLeadRunnerFakeRunning(DEFENSE_ACTION_BASE targetBase)
    {
        // A return of true means the lead runner is judged to be faking and the throw should wait;
        // false means the throw may go ahead.
        const bool RUNNER_RUNNING = false;
        bool FAKE_RUNNING = true;

        // A hold is already in progress: the method keeps holding until CurTime reaches
        // m_fRecheck_ThrowTime, then releases, and nothing else is re-evaluated meanwhile.
        if (Recheck_Throw)
        {
            if (m_fRecheck_ThrowTime <= CurTime)
            {
                return RUNNER_RUNNING; // Aim 체크할 때가 지났으면 
            }
            else
            {
                return !RUNNER_RUNNING; // 아직 Aim 체크 중이면 Fake로 Running
            }
        }

        // Only throws to third or home are examined; lower base values return false.
        if (targetBase < DEFENSE_ACTION_BASE.Base3)
        {
            return RUNNER_RUNNING; // 원아주자, 1,2루일때는 체크하지 않는다.
        }

        DefenseAI Thrower = GetDefensePlayer(CatchPlayerPosition);
        if (Thrower == null)
        {
            return RUNNER_RUNNING;
        }

        // A thrower at the Relay position never holds.
        if (Thrower.MyBase == DEFENSE_ACTION_BASE.Relay)
        {
            return RUNNER_RUNNING; // 릴레이인 경우는 들어오므로 체크 해야하는데 릴레이는 뿌리지 않는다.
        }

        switch (targetBase)
        {
            case DEFENSE_ACTION_BASE.Base3:
                {
                    // runnerY heads for third; he is a candidate only if he is live, not returning
                    // and not forced.
                    PlayerAIAttack runnerY = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(3));
                    if (runnerY != null && !runnerY.isOut && runnerY.m_Player.runState != E_RUN_STATE.Return3B
                        && !runnerY.isScore && !runnerY.isForce)
                    {
                        // The runner must still be more than 70% of the second-to-third spacing
                        // away from third; with a spacing of 30, he must be over 21 units from the
                        // bag.
                        if (Vector3.Distance(runnerY.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(3)) > Vector3.Distance(Utility.GetBasePos(2), Utility.GetBasePos(3)) * 0.7f)
                        {
                            // A runner heading for first (runnerV) is also required; without one,
                            // the method falls through to false.
                            PlayerAIAttack runnerV = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));
                            if (runnerV != null)
                            {
                                float fThrowTimeY = 0f;
                                float fThrowTimeV = 0f;
                                bool ExtMake3BaseOut = false;
                                bool ExtMake1BaseOut = false;

                                #region TagDoer exception
                                ////////////////////////////////////////////////////////
                                /// TAGGER CONDITION
                                /// 3. TagDoPlayer가 1루수면 반드시 아웃으로 간주한다.
                                ///
                                ////////////////////////////////////////////////////////
                                if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                                {
                                    // When TagDoPlayer has the first-base player's role, both
                                    // flags are set, and the out at first is assumed.
                                    ExtMake3BaseOut = true;
                                    ExtMake1BaseOut = true;
                                }
                                else
                                {
                                    // Otherwise the flag is whether runnerV can be thrown out at
                                    // first; comparing with FAKE_RUNNING equals comparing with
                                    // true. fThrowTimeV is filled from the out-difference
                                    // parameter.
                                    ExtMake3BaseOut = _ThrowOutPossible(Thrower, runnerV, (int)DEFENSE_ACTION_BASE.Base1, out fThrowTimeV) == FAKE_RUNNING;
                                }
                                #endregion

                                // fThrowTimeY is also filled from the out-difference parameter, so
                                // it holds how much the throw to third beats the runner by, not a
                                // reach time.
                                if (_ThrowOutPossible(Thrower, runnerY, (int)DEFENSE_ACTION_BASE.Base3, out fThrowTimeY) && ExtMake3BaseOut)
                                {
                                    // The hold time is that margin minus
                                    // Lead_Runner_Fake_Running_Throw_Buffer and
                                    // Default_Tag_Timing; e.g. 1.0 − 0.2 − 0.3 = 0.5 s. A zero or
                                    // negative result means no hold.
                                    float fTagTime = (fThrowTimeY - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer) - DefenseConst_No_TBL.Default_Tag_Timing;
                                    if (fTagTime > 0)
                                    {
                                        // These shared fields record the pending recheck, which
                                        // the early branch of this method reads on later calls.
                                        RechekcTargetBase = DEFENSE_ACTION_BASE.Base3;
                                        RecheckTargetRunner = runnerY;
                                        Recheck_Throw = true;
                                        m_fRecheck_ThrowTime = CurTime + fTagTime;

                                        if (ExtMake1BaseOut == false)
                                        {
                                            // Unless the first-base tag case applied, the thrower
                                            // takes the ball, triggers StartCheckRunner and turns
                                            // toward third, with 0.3 passed to SetRotate.
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());
                                            Thrower.Rotator.SetRotate(Utility.GetBasePos(3) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3f);
                                        }

                                        // True tells the caller to hold the throw.
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Every failed condition in this case breaks out of the switch and ends with
                // false.
                break;

            case DEFENSE_ACTION_BASE.BaseH:
                {
                    PlayerAIAttack runnerH = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4);
                    // Home: the runner heading home must be live and not forced.
                    if (runnerH != null && !runnerH.isOut && !runnerH.isScore && !runnerH.isForce) // 원아주자는 빼줘야 한다.
                    {
                        // Same 70% distance rule, measured against the third-to-home spacing.
                        if (Vector3.Distance(runnerH.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(4)) > Vector3.Distance(Utility.GetBasePos(3), Utility.GetBasePos(4)) * 0.7f)
                        {
                            // runnerT heads for second and runnerV for first. The branches below
                            // cover both runners, only runnerT, and only runnerV; with neither,
                            // nothing is held.
                            PlayerAIAttack runnerT = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(2));
                            PlayerAIAttack runnerV = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));
                            if (runnerT != null && runnerV != null)
                            {
                                float fThrowTimeH = 0f;
                                float fThrowTimeT = 0f;
                                float fThrowTimeV = 0f;
                                bool ExtMakeHomeBaseOut = false;
                                bool ExtMake3BaseOut = false;
                                bool ExtMake2BaseOut = false;
                                bool ExtMake1BaseOut = false;

                                #region TagDoer exception
                                ////////////////////////////////////////////////////////
                                /// TAGGER CONDITION
                                /// 3. TagDoPlayer가 1루수면 반드시 아웃으로 간주한다.
                                /// 4. TagDoPlayer가 2루수면 반드시 아웃으로 간주한다.
                                ///
                                ////////////////////////////////////////////////////////
                                if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                                {
                                    // A TagDoPlayer with the first-base player's role sets
                                    // ExtMake3BaseOut and ExtMake1BaseOut.
                                    ExtMake3BaseOut = true;
                                    ExtMake1BaseOut = true;
                                }
                                else
                                {
                                    // Otherwise ExtMake3BaseOut is whether runnerV can be thrown
                                    // out at first.
                                    ExtMake3BaseOut = _ThrowOutPossible(Thrower, runnerV, (int)DEFENSE_ACTION_BASE.Base1, out fThrowTimeV) == FAKE_RUNNING;
                                }
                                // Likewise, a TagDoPlayer with the second-base player's role sets
                                // ExtMakeHomeBaseOut and ExtMake2BaseOut; otherwise
                                // ExtMakeHomeBaseOut is whether runnerT can be thrown out at
                                // second.
                                if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base2))
                                {
                                    ExtMakeHomeBaseOut = true;
                                    ExtMake2BaseOut = true;
                                }
                                else
                                {
                                    ExtMakeHomeBaseOut = _ThrowOutPossible(Thrower, runnerT, (int)DEFENSE_ACTION_BASE.Base2, out fThrowTimeT);
                                }
                                #endregion

                                // The runner heading home must be out-able. The second-base flag
                                // is tried first, and the first-base flag only when the
                                // second-base flag is false.
                                if (_ThrowOutPossible(Thrower, runnerH, (int)DEFENSE_ACTION_BASE.BaseH, out fThrowTimeH))
                                {
                                    if (ExtMakeHomeBaseOut)
                                    {
                                        float fTagTime = (fThrowTimeH - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer) - DefenseConst_No_TBL.Default_Tag_Timing;
                                        if (fTagTime > 0)
                                        {
                                            RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                            RecheckTargetRunner = runnerH;
                                            Recheck_Throw = true;
                                            m_fRecheck_ThrowTime = CurTime + fTagTime;

                                            // The catch animation and the turn toward home are
                                            // skipped when ExtMake2BaseOut came from the tag case.
                                            if (ExtMake2BaseOut == false)
                                            {
                                                ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);
                                                Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());
                                                Thrower.Rotator.SetRotate(Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3f);
                                            }
                                            return true;
                                        }
                                    }
                                    else if (ExtMake3BaseOut)
                                    {
                                        // Same hold time, computed from the home margin held in
                                        // fThrowTimeH.
                                        float fTagTime = (fThrowTimeH - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer) - DefenseConst_No_TBL.Default_Tag_Timing;
                                        if (fTagTime > 0)
                                        {
                                            RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                            RecheckTargetRunner = runnerH;
                                            Recheck_Throw = true;
                                            m_fRecheck_ThrowTime = CurTime + fTagTime;

                                            // Here the animation is skipped when ExtMake1BaseOut
                                            // came from the tag case.
                                            if (ExtMake1BaseOut == false)
                                            {
                                                ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);
                                                Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());
                                                Thrower.Rotator.SetRotate(Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3f);
                                            }
                                            return true;
                                        }
                                    }
                                }
                            }
                            else if (runnerT != null && runnerV == null)
                            {
                                float fThrowTimeH = 0f;
                                float fThrowTimeT = 0f;
                                bool ExtMakeHomeBaseOut = false;
                                bool ExtMake3BaseOut = false;


                                #region TagDoer exception
                                ////////////////////////////////////////////////////////
                                /// TAGGER CONDITION
                                /// 4. TagDoPlayer가 2루수면 반드시 아웃으로 간주한다.
                                ///
                                ////////////////////////////////////////////////////////
                                if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base2))
                                {
                                    // Only runnerT: the second-base tag case sets both flags;
                                    // otherwise the home hold depends on an out at second.
                                    ExtMakeHomeBaseOut = true;
                                    ExtMake3BaseOut = true;
                                }
                                else
                                {
                                    ExtMakeHomeBaseOut = _ThrowOutPossible(Thrower, runnerT, (int)DEFENSE_ACTION_BASE.Base2, out fThrowTimeT);
                                }
                                #endregion

                                if (_ThrowOutPossible(Thrower, runnerH, (int)DEFENSE_ACTION_BASE.BaseH, out fThrowTimeH) && ExtMakeHomeBaseOut)
                                {
                                    float fTagTime = (fThrowTimeH - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer) - DefenseConst_No_TBL.Default_Tag_Timing;
                                    if (fTagTime > 0)
                                    {
                                        RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                        RecheckTargetRunner = runnerH;

                                        Recheck_Throw = true;
                                        m_fRecheck_ThrowTime = CurTime + fTagTime;

                                        // ExtMake3BaseOut is set only in the tag case, so the
                                        // animation plays whenever the out at second was computed.
                                        if (ExtMake3BaseOut == false)
                                        {
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());
                                            Thrower.Rotator.SetRotate(Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3f);
                                        }
                                        return true;
                                    }
                                }
                            }
                            else if (runnerT == null && runnerV != null)
                            {
                                float fThrowTimeH = 0f;
                                float fThrowTimeV = 0f;
                                bool ExtMakeHomeBaseOut = false;
                                bool ExtMake1BaseOut = false;

                                #region TagDoer exception
                                ////////////////////////////////////////////////////////
                                /// TAGGER CONDITION
                                /// 3. TagDoPlayer가 1루수면 반드시 아웃으로 간주한다.
                                ///
                                ////////////////////////////////////////////////////////
                                if (TagDoPlayer != null && TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                                {
                                    // Only runnerV: the first-base tag case sets both flags;
                                    // otherwise the home hold depends on an out at first.
                                    ExtMakeHomeBaseOut = true;
                                    ExtMake1BaseOut = true;
                                }
                                else
                                {
                                    ExtMakeHomeBaseOut = _ThrowOutPossible(Thrower, runnerV, (int)DEFENSE_ACTION_BASE.Base1, out fThrowTimeV) == FAKE_RUNNING;
                                }
                                #endregion

                                if (_ThrowOutPossible(Thrower, runnerH, (int)DEFENSE_ACTION_BASE.BaseH, out fThrowTimeH) && ExtMakeHomeBaseOut)
                                {
                                    float fTagTime = (fThrowTimeH - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer) - DefenseConst_No_TBL.Default_Tag_Timing;
                                    if (fTagTime > 0)
                                    {

                                        RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                                        RecheckTargetRunner = runnerH;
                                        Recheck_Throw = true;
                                        m_fRecheck_ThrowTime = CurTime + fTagTime;

                                        // ExtMake1BaseOut is true only in the tag case, so
                                        // otherwise the thrower takes the ball and turns toward
                                        // home.
                                        if (ExtMake1BaseOut == false)
                                        {
                                            ballMgr.CatchTheBall(Thrower.m_Player.playerThrowHand);
                                            Thrower.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString());
                                            Thrower.Rotator.SetRotate(Utility.GetBasePos(4) - Thrower.m_Player.GetFootStepPos_YZero(), 0.3f);
                                        }

                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
        }
        // No hold applies, so the throw may go ahead.
        return RUNNER_RUNNING;
    }
}

/**
@file		DefenseAIUtility
@brief		DefenseAI\ub9e4\ub2c8\uc800 \uad00\ub828 \uc720\ud2f8 \ubaa8\uc74c
*/

using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Match;

/// <summary>
/// Plans how the fielding side reacts to a batted or thrown ball. Static helpers estimate throw
/// timing and trajectories, roll whether a throw should bounce once, and give fielders base-cover,
/// relay or ball-following actions. The planning methods read shared state from the
/// DefenseAIManager and BallManager held by GameGlobal.Inst, such as the current time, the catching
/// fielder, the catch target time and whether the catch is done. SelectBaseCoverPlayer picks a
/// relay fielder and one cover fielder per base, then calls SetPlayerBaseCover to turn each cover
/// level into SetAction or ForceNextAction calls. CalculateThrow builds on CalcDistReachTime,
/// GetDistanceTime and CalculateBoundThrow, which share one horizontal motion model where the ball
/// covers vx·t − 1.5·t².
/// </summary>
public class DefenseAIUtility
{
    /// <summary>
    /// Each accessor here re-reads GameGlobal.Inst on every call and caches nothing, so results
    /// follow whatever the manager holds at that moment.
    /// </summary>
    static public DefenseAIManager manager
    {
        get
        {
            return GameGlobal.Inst.defenseAIMgr;
        }
    }

    static public BallManager ballMgr
    {
        get
        {
            return GameGlobal.Inst.ballMgr;
        }
    }

    /// <summary>
    /// Current defense clock; every time value in this class is either measured against it or
    /// returned as an offset from it.
    /// </summary>
    static public float CurTime
    {
        get
        {
            return manager.CurTime;
        }
    }

    static public E_PLAYER_POSITION CatchPlayerPosition
    {
        get
        {
            return manager.CatchPlayerPosition;
        }
    }

    static public bool BallCatchDone
    {
        get
        {
            return manager.BallCatchDone;
        }
    }

    static public E_PLAYER_POSITION ThrowTargetPlayer
    {
        get
        {
            return manager.ThrowTargetPlayer;
        }
    }

    static public float CatchTargetTime
    {
        get
        {
            return manager.CatchTargetTime;
        }
    }

    /// <summary>
    /// \uc2dc\uac04\uae30\uc900 \uc608\uc0c1 \uc1a1\uad6c \uc2dc\uac04
    /// </summary>
    /// <param name="nBase">base.</param>
    static public float CalcExpectedThrowTime(int nBase, bool bLog = true)
    {
        // Returns the seconds from CurTime until the ball could reach base nBase, including a
        // relay leg when one is chosen. It returns -1 when the manager, the catching fielder, its
        // player or the ball physics is absent, so callers must treat negative values as no
        // estimate. nBase is both cast to DEFENSE_ACTION_BASE and passed to
        // Match.Utility.GetBasePos, so the two numberings must agree.
        if (manager == null)
            return -1.0f;

        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
            return -1.0f;

        DefenseAI defCatcher = manager.GetDefensePlayer(CatchPlayerPosition);

        if (defCatcher == null || defCatcher.m_Player == null)
            return -1.0f;

        if (ballMgr == null || ballMgr.ballPhysics == null)
            return -1.0f;

        Vector3 vCatchTargetPos = ballMgr.ballPhysics.GetPosition(manager.CatchTargetTime);
        vCatchTargetPos.y = 0.0f;

        float fThrowDelayTime = -1;

        // playerPos is only used by the log line, and switches to the throw target when a two-leg
        // throw through that target is estimated.
        PlayerPosition playerPos = defCatcher.m_Player.position;
        E_PLAYER_POSITION RelayPlayer = E_PLAYER_POSITION.ePP_NONE;

        // Case one: the catching fielder is itself assigned to the queried base, so no throw is
        // needed. The result is zero once the catch is done, otherwise the time left until the
        // planned catch; CatchTargetTime 5.2 at CurTime 4.0 gives 1.2.
        if (defCatcher.MyBase == (DEFENSE_ACTION_BASE)nBase)
        {
            if (manager.BallCatchDone)
                fThrowDelayTime = 0.0f;
            else
            {
                fThrowDelayTime = CatchTargetTime - CurTime;
            }
        }
        else
        {
            // Case two: the ball is already held. With a planned throw target the estimate follows
            // that throw; otherwise it chooses between a direct throw and a relay by distance.
            if (BallCatchDone)      // \uacf5\uc744 \uc7a1\uc740 \ud6c4
            {
                DefenseAI TargetPlayer = manager.GetDefensePlayer(ThrowTargetPlayer);

                // The planned target is used only when ThrowTargetPlayer is set and also resolves
                // to a fielder.
                if (ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE && TargetPlayer != null)
                {
                    Vector3 targetstepPos = Vector3.zero;

                    // A relay or cut-man target is aimed at where it stands; any other target is
                    // aimed at the base it is assigned to.
                    if (TargetPlayer.ActionBase == DEFENSE_ACTION_BASE.Relay || TargetPlayer.ActionBase == DEFENSE_ACTION_BASE.CutMan)
                    {
                        targetstepPos = TargetPlayer.m_Player.GetFootStepPos_YZero();
                    }
                    else
                    {
                        targetstepPos = Match.Utility.GetBasePos((int)TargetPlayer.MyBase);
                    }

                    // Time still to wait before the throw starts. It comes from the simulated
                    // throw time in simulation-time mode, otherwise from the scheduled throw
                    // action start; ThrowActionStartTime 6.5 at CurTime 6.0 gives 0.5.
                    float fAIThrowThinkTime = 0.0f;

                    if (manager.SIMULATION_TIME_BASE)
                    {
                        fAIThrowThinkTime = manager.m_fSimul_ThrowTime - CurTime;
                    }
                    else
                    {
                        fAIThrowThinkTime = manager.ThrowActionStartTime - CurTime;
                    }

                    // If the target already covers the queried base, one throw from the catcher to
                    // that base is estimated. Otherwise the catcher throws to the target and the
                    // target throws on, and the two leg times are added. Only the first leg
                    // carries the think time; the second passes -1 and false, like the other
                    // follow-on legs here.
                    if (TargetPlayer.MyBase == (DEFENSE_ACTION_BASE)nBase)
                    {
                        fThrowDelayTime = Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), defCatcher.fThrowSpeed, fAIThrowThinkTime, manager.SIMULATION_TIME_BASE);
                    }
                    else
                    {
                        float fFirstThrow = Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), targetstepPos, defCatcher.fThrowSpeed, fAIThrowThinkTime, manager.SIMULATION_TIME_BASE);
                        float fSecondThrow = Match.Utility.GetExpectedThrowTimeNew(TargetPlayer.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), TargetPlayer.fThrowSpeed, -1.0f, false);

                        // Two-leg total, e.g. a first leg of 1.1 s and a second of 0.8 s give 1.9
                        // s.
                        fThrowDelayTime = fFirstThrow + fSecondThrow;

                        playerPos = TargetPlayer.m_Player.position;
                    }
                }
                else
                {
                    // With no planned target, the flat distance from the catcher's feet to the
                    // base, less the catch distance constant, decides the route. A relay is used
                    // only when that distance exceeds the catcher's D_DirectThrowLimit status and
                    // FindRelayPlayer yields a fielder that GetDefensePlayer resolves.
                    float fDist = Vector3.Distance(defCatcher.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase)) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

                    RelayPlayer = manager.FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);

                    DefenseAI RelayPlayerAI = manager.GetDefensePlayer(RelayPlayer);

                    if (fDist > defCatcher.m_Player.playerStatus.GetStatus(PlayerStatusType.D_DirectThrowLimit) && RelayPlayerAI != null)
                    {
                        float fFirstThrow;

                        // While the catch time is still ahead, this leg is written as that catch
                        // time plus a catcher-to-base throw, converted to an offset from CurTime.
                        // Once it has passed, the leg is the catcher-to-relay throw using the
                        // default delay less the normal-delay difference.
                        if (CatchTargetTime > CurTime)
                        {
                            fFirstThrow = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), defCatcher.fThrowSpeed, -1.0f, false) - CurTime;
                        }
                        else
                        {
                            fFirstThrow = Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), RelayPlayerAI.m_Player.GetFootStepPos_YZero(), defCatcher.fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Delay - DefenseConst_No_TBL.Normal_Throw_Delay_Diff, false);
                        }

                        float fSecondThrow = Match.Utility.GetExpectedThrowTimeNew(RelayPlayerAI.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), RelayPlayerAI.fThrowSpeed, -1.0f, false);

                        fThrowDelayTime = fFirstThrow + fSecondThrow;
                    }
                    else
                    {
                        // Cleared so the log line reports a direct throw.
                        RelayPlayer = E_PLAYER_POSITION.ePP_NONE;

                        // Same split as the relay case. It uses an absolute catch time plus throw
                        // time turned back into an offset, or a throw with the reduced default
                        // delay once the catch time has passed; catch at 7.0, throw 1.5, CurTime
                        // 6.0 gives 2.5.
                        if (CatchTargetTime > CurTime)
                        {
                            fThrowDelayTime = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), defCatcher.fThrowSpeed, -1.0f, false) - CurTime;
                        }
                        else
                        {
                            fThrowDelayTime = Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), defCatcher.fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Delay - DefenseConst_No_TBL.Normal_Throw_Delay_Diff, false);
                        }
                    }
                }
            }
            else
            {
                // Case three: the ball is not held yet. The throw is measured from the catcher's
                // feet or, for a Hitball catch, from the expected catch position.
                Vector3 FromPos = defCatcher.m_Player.GetFootStepPos_YZero();

                if (manager.CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE && manager.CatchType == BALL_CATCH_TYPE.Hitball)
                    FromPos = manager.BallCatchTargetPosition;

                // Flattened so the distance below ignores height, matching the YZero foot
                // positions it is compared with.
                FromPos.y = 0.0f;

                float fDist = Vector3.Distance(FromPos, Match.Utility.GetBasePos(nBase)) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

                RelayPlayer = manager.FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);

                DefenseAI RelayPlayerAI = manager.GetDefensePlayer(RelayPlayer);

                // Hitball catches keep -1 as the delay argument; other catch types use the default
                // delay less the normal-delay difference.
                float fBeforeDelay = -1.0f;

                if (manager.CatchType != BALL_CATCH_TYPE.Hitball)
                {
                    fBeforeDelay = DefenseConst_No_TBL.Default_Throw_Delay - DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
                }

                // Both legs here build on the absolute CatchTargetTime, so CurTime is subtracted
                // once at the end. Catch at 8.0, first leg 1.2, second leg 0.9 and CurTime 7.5
                // give 9.2 + 0.9 − 7.5 = 2.6.
                if (fDist > defCatcher.m_Player.playerStatus.GetStatus(PlayerStatusType.D_DirectThrowLimit) && RelayPlayerAI != null)
                {
                    float fFirstThrow = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(defCatcher.m_Player.GetFootStepPos_YZero(), RelayPlayerAI.m_Player.GetFootStepPos_YZero(), defCatcher.fThrowSpeed, fBeforeDelay, false);
                    float fSecondThrow = Match.Utility.GetExpectedThrowTimeNew(RelayPlayerAI.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), RelayPlayerAI.fThrowSpeed, -1.0f, false);

                    fThrowDelayTime = fFirstThrow + fSecondThrow - CurTime;
                }
                else
                {
                    RelayPlayer = E_PLAYER_POSITION.ePP_NONE;

                    fThrowDelayTime = CatchTargetTime + Match.Utility.GetExpectedThrowTimeNew(FromPos, Match.Utility.GetBasePos(nBase), defCatcher.fThrowSpeed, fBeforeDelay, false);
                    fThrowDelayTime = fThrowDelayTime - CurTime;
                }
            }
        }

        // The two log texts differ only by whether a relay fielder was picked. Both report the
        // player's position, the base number, the estimate, and the window from CurTime to CurTime
        // plus the estimate.
        if (bLog)
        {
            if (RelayPlayer == E_PLAYER_POSITION.ePP_NONE)
            {
                Debug.LogWarningFormat("[\uc1a1\uad6c][\uc608\uc0c1]\ud604\uc7ac {0} \uc120\uc218\uac00 {1}\ub8e8\uae4c\uc9c0 \uc1a1\uad6c\ud558\ub294\ub370 \uac78\ub9ac\ub294 \uc2dc\uac04 : {2}, \uc218\ube44 \uc9c4\ud589 \uc2dc\uac04 \uae30\uc900 {3}->{4}", playerPos, nBase, fThrowDelayTime, CurTime, CurTime + fThrowDelayTime);
            }
            else
            {
                Debug.LogWarningFormat("[\uc1a1\uad6c][\uc608\uc0c1]\ud604\uc7ac {0} \uc120\uc218\uac00 \uc911\uacc4\ub97c \uac70\uccd0\uc11c {1}\ub8e8\uae4c\uc9c0 \uc1a1\uad6c\ud558\ub294\ub370 \uac78\ub9ac\ub294 \uc2dc\uac04 : {2}, \uc218\ube44 \uc9c4\ud589 \uc2dc\uac04 \uae30\uc900 {3}->{4}", playerPos, nBase, fThrowDelayTime, CurTime, CurTime + fThrowDelayTime);
            }
        }
        return fThrowDelayTime;
    }

    /// <summary>
    /// Reports whether any runner slot from ePP_BATTER to ePP_RUNNER_3B, in enum order, holds a
    /// runner that is neither out nor scored and whose run state is standing on the given base.
    /// Null slots are skipped. Only Base1, Base2 and Base3 are checked; every other value, home
    /// included, returns false.
    /// </summary>
    static public bool SomeoneOnBase(DEFENSE_ACTION_BASE idx)
    {
        switch (idx)
        {
            case DEFENSE_ACTION_BASE.Base1:
                for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
                {
                    PlayerAIAttack runner = manager.playerMgr.runnerMgr.GetRunner(i);

                    if (runner != null && !runner.isOut && !runner.isScore && runner.m_Player.runState == E_RUN_STATE.OnBase1B)
                        return true;
                }
                break;
            case DEFENSE_ACTION_BASE.Base2:
                for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
                {
                    PlayerAIAttack runner = manager.playerMgr.runnerMgr.GetRunner(i);

                    if (runner != null && !runner.isOut && !runner.isScore && runner.m_Player.runState == E_RUN_STATE.OnBase2B)
                        return true;
                }
                break;
            case DEFENSE_ACTION_BASE.Base3:
                for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
                {
                    PlayerAIAttack runner = manager.playerMgr.runnerMgr.GetRunner(i);

                    if (runner != null && !runner.isOut && !runner.isScore && runner.m_Player.runState == E_RUN_STATE.OnBase3B)
                        return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// \ub3c4\ub2ec\uac70\ub9ac \uacc4\uc0b0
    /// </summary>
    /// <param name="fSpeed">F speed.</param>
    /// <param name="fAngle">F angle.</param>
    /// <param name="fTime">F time.</param>
    static public float CalcDistReachTime(float fSpeed, float fAngle, float fTime)
    {
        // Horizontal distance after fTime seconds, when horizontal speed starts at
        // fSpeed·cos(fAngle) and drops by 3 per second. The result is the average of start and end
        // speed times time, vx·t − 1.5·t². fAngle is in radians here, unlike GetDistanceTime.
        // Speed 30, angle 0 and time 1 give (30 − 3 + 30) / 2 · 1 = 28.5.
        float vxVelocity = fSpeed * Mathf.Cos(fAngle);

        float fDist = (vxVelocity - 3.0f * fTime + vxVelocity) / 2.0f * fTime;
        return fDist;
    }

    /// <summary>
    /// Inverse of CalcDistReachTime. It solves 3t² − 2·vx·t + 2·Dist = 0, which is the same vx·t −
    /// 1.5·t² model, and returns the smaller root: the first moment the ball covers Dist. LHAngle
    /// is in degrees. Dist 30, angle 0 and velocity 30 give a discriminant of 3600 − 720 = 2880 and
    /// t = (60 − 53.67) / 6 ≈ 1.06 s.
    /// </summary>
    static public float GetDistanceTime(float Dist, float LHAngle, float m_fVelocity)
    {
        float vxVelocity = Mathf.Cos(LHAngle * Mathf.Deg2Rad);

        float fTime = Dist / (m_fVelocity * vxVelocity);

        float vx = m_fVelocity * vxVelocity;
        float a = 3.0f;
        float b = -2.0f * vx;
        float c = 2.0f * Dist;

        // The model peaks at vx²/6 when t = vx/3. For a longer Dist the discriminant is negative
        // and Mathf.Sqrt yields NaN, so the caller receives NaN instead of a time.
        float x = ((-b) - Mathf.Sqrt((b * b) - (4.0f * a * c))) / (2.0f * a);

        return x;
    }

    /// <summary>
    /// Randomly decides whether a throw to targetBase is a one-bounce throw. Each base reads its
    /// own distance range and percent range from AIDefenseConstTBL, and any other base value
    /// returns false. A distance below the minimum always gives false.
    /// </summary>
    static public bool CheckOneBoundThrowCondition(DEFENSE_ACTION_BASE targetBase, float fDist)
    {
        float fMin, fMax, fMinRate, fMaxRate;

        switch (targetBase)
        {
            case DEFENSE_ACTION_BASE.Base1:
                fMin = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_DISTANCE_MIN);
                fMax = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_DISTANCE_MAX);
                fMinRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_RATE_MIN);
                fMaxRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO1B_RATE_MAX);
                break;
            case DEFENSE_ACTION_BASE.Base2:
                fMin = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_DISTANCE_MIN);
                fMax = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_DISTANCE_MAX);
                fMinRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_RATE_MIN);
                fMaxRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO2B_RATE_MAX);
                break;
            case DEFENSE_ACTION_BASE.Base3:
                fMin = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_DISTANCE_MIN);
                fMax = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_DISTANCE_MAX);
                fMinRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_RATE_MIN);
                fMaxRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TO3B_RATE_MAX);
                break;
            case DEFENSE_ACTION_BASE.BaseH:
                fMin = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_DISTANCE_MIN);
                fMax = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_DISTANCE_MAX);
                fMinRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_RATE_MIN);
                fMaxRate = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ONEBOUND_TOHOME_RATE_MAX);
                break;
            default:
                return false;
        }

        if (fDist < fMin)
            return false;

        // fLerp can exceed 1 beyond fMax, but Mathf.Lerp clamps its factor to 0..1, so the rate
        // stays at fMaxRate there. A range of 30–50 with rates 10–60 and a distance of 40 gives
        // fLerp 0.5 and a rate of 35.
        float fLerp = (fDist - fMin) / (fMax - fMin);
        float fRate = Mathf.Lerp(fMinRate, fMaxRate, fLerp);

        // With int arguments Random.Range returns 0 to 99, so fRate works as a percent chance; a
        // rate of 35 passes on rolls 0 to 34.
        float fRand = Random.Range(0, 100);

        if (fRand < fRate)
            return true;

        return false;
    }

    // fPower\uac00 \uc2e4\uc81c \uacc4\uc0b0\uc5d0 \uc4f0\uc774\ub294 Speed\uc784, caclulateThrow\uacc4\uc0b0 \ud6c4 BallPhysics\uc640 \ub9de\uc9c0 \uc54a\ub2e4\uba74 BallPhysics\ucabd\uc744 \uc218\uc815\ud574\uc57c \ud568.
    // \uace5\uc120\uacc4\uc0b0\uc2dd\uc5d0 BallPhysics\uc758 \uac12\uc774 \uac10\uc548\ub418\uc5b4 \uc788\uace0 \uadf8\ucabd\uc758 \uac12\uc744 \uc608\uc0c1 \uacc4\uc0b0\ud558\uae30 \ub54c\ubb38\uc774\ub2e4.
    static public int CalculateThrow(E_PLAYER_POSITION ThrowPlayer, E_PLAYER_POSITION TargetPlayer, Vector3 vBasePos, float fThrowPower, float fHeight, out Vector3 vTargetPos, out float fThrowSpeed, out float fTargetAngle, out float fTime, out float beforeDelay, out bool OpenBaseCatch)
    {
        // Plans a throw from ThrowPlayer to TargetPlayer aimed at vBasePos. It returns
        // TargetPlayer as an int, or -1 when the manager or either fielder cannot be resolved.
        // Outputs are zeroed first so that early returns leave defined values. The outputs are the
        // aim point, launch speed, launch angle in degrees, flight time, beforeDelay as the moment
        // the receiver should be at the base, and OpenBaseCatch when the receiver catches where it
        // stands.
        vTargetPos = Vector3.zero;
        fThrowSpeed = 0.0f;
        fTargetAngle = 0.0f;
        fTime = 0.0f;
        beforeDelay = 0.0f;
        OpenBaseCatch = false;

        if (manager == null)
            return -1;

        DefenseAI ThrowPlayerDef = manager.GetDefensePlayer(ThrowPlayer);
        DefenseAI TargetPlayerDef = manager.GetDefensePlayer(TargetPlayer);

        if (ThrowPlayerDef == null || TargetPlayerDef == null)
            return -1;

        // A relay target catches where it stands. So does a target in a base-clear, slow-approach,
        // roaming or give-up action when no live runner is still heading to its base, and in that
        // second case the aim point also moves to its feet.
        if (TargetPlayerDef.CurAction == DEFENSE_ACTION.eDR_RELAY)
        {
            beforeDelay = CurTime;
            OpenBaseCatch = true;
        }
        else if (TargetPlayerDef.CurAction != DEFENSE_ACTION.eDR_ON_BASE)       // \ud0c0\uac9f \uc120\uc218\uac00 \ubca0\uc774\uc2a4\uc5d0 \uc5c6\ub294 \uc0c1\ud0dc
        {
            switch (TargetPlayerDef.CurAction)
            {
                // \ud574\ub2f9 \ubca0\uc774\uc2a4\ub85c \uc624\ub294 \uc8fc\uc790\ub97c \ucc3e\ub294\ub2e4
                case DEFENSE_ACTION.eDR_BASE_CLEAR:
                case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                case DEFENSE_ACTION.eDR_BASE_ROAMING:
                case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                    PlayerAIAttack FindRunner = manager.GetBaseAheadRunner(TargetPlayerDef.MyBase, false);

                    if (FindRunner == null || FindRunner.isBaseReach || FindRunner.isScore || FindRunner.isOut)
                    {
                        beforeDelay = CurTime;
                        OpenBaseCatch = true;

                        vBasePos = TargetPlayerDef.m_Player.GetFootStepPos_YZero();
                    }
                    break;
            }
        }

        vTargetPos = vBasePos;

        // Throw distance is the flat distance to the aim point minus the catch distance constant,
        // the same reduction CalcExpectedThrowTime uses.
        float fDist = Vector3.Distance(ThrowPlayerDef.m_Player.GetFootStepPos_YZero(), vTargetPos) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

        float fThrowDist = fDist;

        float v = fThrowPower;
        // 4.905 is half of 9.81. The launch angle comes from sin θ = g·d / (2·v²); d 30 and v 30
        // give sin θ ≈ 0.0818 and θ ≈ 4.7°. Mathf.Asin returns NaN for input outside −1..1.
        float g = 4.905f;

        float sinAngle = g * fThrowDist / (2 * v * v);

        float theta1 = Mathf.Asin(sinAngle);
        float angle = theta1 * Mathf.Rad2Deg;

        // beforeDelay is cleared here, so the CurTime stored above does not survive. It is only
        // set again by the final block when OpenBaseCatch is false, and otherwise stays 0.
        beforeDelay = 0;

        fTime = GetDistanceTime(fThrowDist, angle, fThrowPower);
        fTargetAngle = angle;

        fThrowSpeed = fThrowPower;

        // Random aim spread grows with distance and caps at ±1 degree from 50 units on; a 25-unit
        // throw gets up to ±0.5°. Any branch below that recomputes the angle replaces this spread.
        float fRand = Mathf.Lerp(0.0f, 1.0f, fThrowDist / 50.0f);

        fTargetAngle = fTargetAngle + Random.Range(-1 * fRand, fRand);

        bool bOneBoundAble = false;

        // Physical bounce test. If the ball, moved by CalcDistReachTime up to the impact time from
        // PhysicsUtil, lands short of the throw distance, it can only arrive on a bounce. theta1
        // is passed in radians, as CalcDistReachTime expects.
        float fImpactTime = PhysicsUtil.CalcImpactTime(fThrowPower, angle, fHeight, 0.0f);

        if (CalcDistReachTime(fThrowPower, theta1, fImpactTime) < fThrowDist)
            bOneBoundAble = true;

        // A pitcher's throw on a steal and a pitcher hold each get a fixed-height throw from
        // CalculateBoundThrow and keep the physical bounce result above. Every other situation
        // replaces that result with the random roll of CheckOneBoundThrowCondition for the
        // receiver's base.
        if (manager.Situation == DEFENSE_SITUATION.Runner_Steal && manager.CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
        {
            vTargetPos = PhysicsUtil.RotateVectorToAngle(vTargetPos, -1.0f);

            // The steal throw aims at the rotated target and uses the distance to that rotated
            // point.
            CalculateBoundThrow(DefenseConst_No_TBL.Default_Medium_Throw_Height, fThrowPower, Vector3.Distance(ThrowPlayerDef.m_Player.GetFootStepPos_YZero(), vTargetPos), out v, out angle);
            fTargetAngle = angle;
            fThrowSpeed = v;

            fTime = GetDistanceTime(fThrowDist, fTargetAngle, fThrowSpeed);
        }
        else if (manager.Situation == DEFENSE_SITUATION.Pitcher_Hold)
        {
            CalculateBoundThrow(DefenseConst_No_TBL.Default_Toss_Height, fThrowPower, Vector3.Distance(ThrowPlayerDef.m_Player.GetFootStepPos_YZero(), vTargetPos), out v, out angle);

            fTargetAngle = angle;
            fThrowSpeed = v;

            fTime = GetDistanceTime(fThrowDist, fTargetAngle, fThrowSpeed);
        }
        else
        {
            bOneBoundAble = CheckOneBoundThrowCondition(TargetPlayerDef.MyBase, Vector3.Distance(ThrowPlayerDef.m_Player.GetFootStepPos_YZero(), vTargetPos));
        }

        // A bounce throw recomputes speed and angle for the default throw height, over the
        // distance shortened by the one-bound catch constant. It overrides any angle and speed set
        // above.
        if (bOneBoundAble)
        {
            CalculateBoundThrow(DefenseConst_No_TBL.Default_Throw_Height, fThrowPower, Vector3.Distance(ThrowPlayerDef.m_Player.GetFootStepPos_YZero(), vTargetPos) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate_OneBound, out v, out angle);
            fTargetAngle = angle;
            fThrowSpeed = v;

            fTime = GetDistanceTime(fThrowDist, fTargetAngle, fThrowSpeed);
        }

        // Unless the receiver catches in place, beforeDelay becomes the absolute time it should
        // stand on the base: run distance over DefenseRunSpeed, plus CurTime and the base-reach
        // end time. 10 units at speed 5 with CurTime 3.0 and end time 0.2 give 5.2.
        if (!OpenBaseCatch)
        {
            beforeDelay = Vector3.Distance(TargetPlayerDef.m_Player.GetFootStepPos_YZero(), vBasePos) / TargetPlayerDef.DefenseRunSpeed + CurTime + DefenseConst_No_TBL.Base_Reach_End_Time;

            // A receiver still in a diving, line-drive or ground-ball miss action must finish it
            // first, so its ReachTime plus one second, less CurTime, is added on top.
            if (TargetPlayerDef.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS || TargetPlayerDef.CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS || TargetPlayerDef.CurAction == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS)
                beforeDelay += TargetPlayerDef.ReachTime + 1.0f - CurTime;
        }

        return (int)TargetPlayer;
    }

    /// <summary>
    /// Turns a horizontal speed fSpeed and a distance into a launch speed and angle. It solves the
    /// same 3t² − 2v·t + 2d = 0 as GetDistanceTime for the flight time, then picks a vertical speed
    /// so that a ball starting fThrowHeight up returns to height zero at time t under a drop of
    /// 2.4525·t². Height 1.5, speed 30 and distance 30 give t ≈ 1.056, drop ≈ 2.73, vertical speed
    /// ≈ 1.17, FinalSpeed ≈ 30.02 and FinalAngle ≈ 2.2°. When the height exceeds the drop, the
    /// angle is negative.
    /// </summary>
    static public void CalculateBoundThrow(float fThrowHeight, float fSpeed, float fBaseDist, out float FinalSpeed, out float FinalAngle)
    {
        float a = 3;
        float b = -2.0f * fSpeed;
        float c = 2.0f * fBaseDist;

        float fTime = ((-b) - Mathf.Sqrt((b * b) - (4.0f * a * c))) / (2.0f * a);

        float t = fTime;

        float fYPos = -(4.905f / 2 * t * t);      // y\ucd95\ubc29\ud5a5 \uac70\ub9ac

        float fXDist = fThrowHeight + fYPos; // y\ucd95\ubc29\ud5a5 \uc22b\uc790

        float fDistTime = -fXDist / t;

        FinalSpeed = Mathf.Sqrt(fDistTime * fDistTime + fSpeed * fSpeed);

        float fRad = Mathf.Atan2(fDistTime, fSpeed);

        FinalAngle = fRad * Mathf.Rad2Deg;
    }


    /// <summary>
    /// Assigns roles once a ball is in play. A foul only sets watching actions and returns.
    /// Otherwise it derives a cover level per base from the hit type and filled runner slots, ranks
    /// fielders by distance to each base and to the catch point, picks a relay fielder for outfield
    /// catches and home runs, and picks one cover fielder per base. Actions are then issued in the
    /// order relay, home, third, second, first, pitcher, other infielders and outfielders.
    /// </summary>
    static public void SelectBaseCoverPlayer(BallPhysics Ball)
    {
        #region \ud30c\uc6b8\ubcfc \uc608\uc678\ucc98\ub9ac
        // On a foul, every fielder other than the one catching the ball is only set to watch it.
        if (manager.gameInfo.isFoul)
        {
            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_P)
            {
                DefenseAI defencePitcher = manager.GetDefensePlayer(E_PLAYER_POSITION.ePP_P);

                defencePitcher.SetAction(DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
            }

            for (int i = (int)E_PLAYER_POSITION.ePP_1B; i <= (int)E_PLAYER_POSITION.ePP_RF; i++)
            {
                if (CatchPlayerPosition != (E_PLAYER_POSITION)i)
                {
                    DefenseAI defencePlayer = manager.GetDefensePlayer((E_PLAYER_POSITION)i);

                    defencePlayer.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                }
            }

            return;
        }
        #endregion

        E_PLAYER_POSITION FindRelayPosition = E_PLAYER_POSITION.ePP_NONE;
        E_PLAYER_POSITION SecondBasePlayer = E_PLAYER_POSITION.ePP_NONE;

        E_PLAYER_POSITION OnBaseReachPlayer = E_PLAYER_POSITION.ePP_NONE;
        E_PLAYER_POSITION NearBasePlayer = E_PLAYER_POSITION.ePP_NONE;

        E_PLAYER_POSITION CatcherCoverPlayer = E_PLAYER_POSITION.ePP_NONE;

        E_BASE_COVER_LEVEL Cover1 = E_BASE_COVER_LEVEL.NONE;
        E_BASE_COVER_LEVEL Cover2 = E_BASE_COVER_LEVEL.NONE;
        E_BASE_COVER_LEVEL Cover3 = E_BASE_COVER_LEVEL.NONE;
        E_BASE_COVER_LEVEL CoverC = E_BASE_COVER_LEVEL.NONE;

        PlayerAIAttack Runner1B = manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
        PlayerAIAttack Runner2B = manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
        PlayerAIAttack Runner3B = manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);

        #region \ud0c0\uad6c\uc720\ud615\uc5d0 \ub530\ub978 CoverLevel \uc120\uc815
        // Cover levels start at NONE and are raised per hit type. On an easy infield fly or
        // infield line drive, first gets a walk. Second, third and home get one only when a runner
        // slot that could advance there is filled. A stealing runner on 1B, 2B or 3B raises
        // Cover1, Cover2 or Cover3 respectively to HARD_TO_BASE.
        switch (manager.HitBallCatchType)
        {
            case HITBALL_CATCH_TYPE.EasyInfieldFly:
            case HITBALL_CATCH_TYPE.InfieldLineDrive:
                Cover1 = E_BASE_COVER_LEVEL.WALK_TO_NEAR;

                if (Runner1B != null || Runner2B != null)
                {
                    Cover2 = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
                }
                else
                {
                    Cover2 = E_BASE_COVER_LEVEL.NONE;
                }

                if (Runner2B != null || Runner3B != null)
                {
                    Cover3 = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
                }
                else
                {
                    Cover3 = E_BASE_COVER_LEVEL.NONE;
                }

                if (Runner3B != null)
                {
                    CoverC = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
                }
                else
                {
                    CoverC = E_BASE_COVER_LEVEL.NONE;
                }

                if (Runner1B != null && Runner1B.isSteal)
                    Cover1 = E_BASE_COVER_LEVEL.HARD_TO_BASE;

                if (Runner2B != null && Runner2B.isSteal)
                    Cover2 = E_BASE_COVER_LEVEL.HARD_TO_BASE;

                if (Runner3B != null && Runner3B.isSteal)
                    Cover3 = E_BASE_COVER_LEVEL.HARD_TO_BASE;

                break;

            // On hard flies and ground balls, first is always covered hard. Second and third are
            // covered hard when the runner behind is forced or is the runner GetBaseAheadRunner
            // reports for that base. Home is covered hard when the 3B runner is forced, or when
            // the catcher fields with a runner on third. Unforced 2B or 3B runners then lift a
            // still-uncovered next base to HARD_TO_NEAR, and second finally falls back to
            // WALK_TO_NEAR.
            case HITBALL_CATCH_TYPE.HardInfieldFly:
            case HITBALL_CATCH_TYPE.EasyInfieldGround:
            case HITBALL_CATCH_TYPE.HardInfieldGround:
            case HITBALL_CATCH_TYPE.InfieldGroundHit:
                Cover1 = E_BASE_COVER_LEVEL.HARD_TO_BASE;

                if (Runner1B != null && Runner1B.isForce)
                {
                    Cover2 = E_BASE_COVER_LEVEL.HARD_TO_BASE;
                }
                else if (Runner1B != null && Runner1B == manager.GetBaseAheadRunner(DEFENSE_ACTION_BASE.Base2, false))
                {
                    Cover2 = E_BASE_COVER_LEVEL.HARD_TO_BASE;
                }

                if (Runner2B != null && Runner2B.isForce)
                {
                    Cover3 = E_BASE_COVER_LEVEL.HARD_TO_BASE;
                }
                else if (Runner2B != null && Runner2B == manager.GetBaseAheadRunner(DEFENSE_ACTION_BASE.Base3, false))
                {
                    Cover3 = E_BASE_COVER_LEVEL.HARD_TO_BASE;
                }

                if (Runner3B != null && Runner3B.isForce)
                {
                    CoverC = E_BASE_COVER_LEVEL.HARD_TO_BASE;
                }
                else if (Runner3B != null && CatchPlayerPosition == E_PLAYER_POSITION.ePP_C)
                {
                    CoverC = E_BASE_COVER_LEVEL.HARD_TO_BASE;
                }

                if (Runner2B != null && !Runner2B.isForce && Cover2 == E_BASE_COVER_LEVEL.NONE)
                {
                    Cover2 = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
                }

                if (Runner3B != null && !Runner3B.isForce && Cover3 == E_BASE_COVER_LEVEL.NONE)
                {
                    Cover3 = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
                }

                if (Cover2 == E_BASE_COVER_LEVEL.NONE)
                {
                    Cover2 = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
                }

                break;

            // Any other hit type leaves first uncovered and moves toward second and home. It moves
            // toward third hard when a 1B or 2B runner exists, and walking otherwise.
            default:
                Cover1 = E_BASE_COVER_LEVEL.NONE;
                Cover2 = E_BASE_COVER_LEVEL.HARD_TO_NEAR;

                if (Runner1B != null || Runner2B != null)
                {
                    Cover3 = E_BASE_COVER_LEVEL.HARD_TO_NEAR;
                }
                else
                {
                    Cover3 = E_BASE_COVER_LEVEL.WALK_TO_NEAR;
                }

                CoverC = E_BASE_COVER_LEVEL.WALK_TO_NEAR;

                break;
        }
        #endregion

        #region \ud648\uc5d0 \uac00\uae4c\uc6b4 \uc0ac\ub78c \uc120\uc815
        // Home goes to the catcher, unless the catcher is the one fielding and home needs
        // HARD_TO_BASE, in which case the pitcher takes it.
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_C)
        {
            if (CoverC == E_BASE_COVER_LEVEL.HARD_TO_BASE)
            {
                NearBasePlayer = E_PLAYER_POSITION.ePP_P;
            }
            else
            {
                NearBasePlayer = E_PLAYER_POSITION.ePP_C;
            }
        }
        else
        {
            NearBasePlayer = E_PLAYER_POSITION.ePP_C;
        }
        #endregion

        #region \ubca0\uc774\uc2a4\ubcc4 \uac70\ub9ac \uacc4\uc0b0
        // Despite the names, these maps hold flat distances, not times; lower means closer. Only
        // positions from ePP_P to ePP_SS in enum order are ranked. The catcher is never included,
        // the home-cover fielder is left out when home needs HARD_TO_BASE, and the pitcher has
        // margin constants added.
        Dictionary<E_PLAYER_POSITION, float> Base1BReachTime = new Dictionary<E_PLAYER_POSITION, float>();
        Dictionary<E_PLAYER_POSITION, float> Base2BReachTime = new Dictionary<E_PLAYER_POSITION, float>();
        Dictionary<E_PLAYER_POSITION, float> Base3BReachTime = new Dictionary<E_PLAYER_POSITION, float>();
        Dictionary<E_PLAYER_POSITION, float> BallCatchReachTime = new Dictionary<E_PLAYER_POSITION, float>();

        for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_SS; i++)
        {
            if (NearBasePlayer == i && CoverC == E_BASE_COVER_LEVEL.HARD_TO_BASE)   // \ud648 \ucee4\ubc84\ud560 \uc0ac\ub78c\uc740 \uc81c\uc678
                continue;

            if (i == E_PLAYER_POSITION.ePP_C)
                continue;

            float PitcherCheck1 = 0.0f;
            float PitcherCheck2 = 0.0f;

            if (i == E_PLAYER_POSITION.ePP_P)
            {
                PitcherCheck1 = DefenseConst_No_TBL.Pitcher_1Base_Dist_Check_Margin;
                PitcherCheck2 = DefenseConst_No_TBL.Pitcher_Base_Dist_Check_Margin;
            }

            float fBase1Dist = Vector3.Distance(manager.GetDefensePlayer(i).m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(1));
            float fBase2Dist = Vector3.Distance(manager.GetDefensePlayer(i).m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(2));
            float fBase3Dist = Vector3.Distance(manager.GetDefensePlayer(i).m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(3));

            Base1BReachTime.Add(i, PitcherCheck1 + fBase1Dist);
            Base2BReachTime.Add(i, PitcherCheck2 + fBase2Dist);
            Base3BReachTime.Add(i, PitcherCheck2 + fBase3Dist);

            // For a HomeRun catch type, the catch distance is measured to the ball's first impact
            // point; otherwise to the planned catch position.
            if (manager.HitBallCatchType == HITBALL_CATCH_TYPE.HomeRun)
            {
                BallCatchReachTime.Add(i, PitcherCheck2 + Vector3.Distance(manager.GetDefensePlayer(i).m_Player.GetFootStepPos_YZero(), Ball.GetImpactPosition(0)));
            }
            else
            {
                BallCatchReachTime.Add(i, PitcherCheck2 + Vector3.Distance(manager.GetDefensePlayer(i).m_Player.GetFootStepPos_YZero(), manager.BallCatchTargetPosition));
            }
        }

        // LINQ orderby is a stable ascending sort. These queries are deferred, so each ElementAt
        // below sorts the dictionary contents again.
        var OrderedBase1B = from pair in Base1BReachTime orderby pair.Value select pair;
        var OrderedBase2B = from pair in Base2BReachTime orderby pair.Value select pair;
        var OrderedBase3B = from pair in Base3BReachTime orderby pair.Value select pair;
        var OrderedCatchPosition = from pair in BallCatchReachTime orderby pair.Value select pair;
        #endregion

        #region \uacf5\uc744 \uc7a1\ub294 \uc0ac\ub78c\uc774 \uc678\uc57c\uc218\uc77c \uacbd\uc6b0 \uc911\uacc4 \uc120\uc218\ub97c \uc120\uc815\ud55c\ub2e4
        // When the ball is fielded outside the infield or the catch type is HomeRun, the ranked
        // fielder nearest the catch point becomes CatcherCoverPlayer, which is later given the
        // Relay base.
        if (!Match.Utility.IsInFielder(CatchPlayerPosition) || manager.HitBallCatchType == HITBALL_CATCH_TYPE.HomeRun)
        {
            var firstPair = OrderedCatchPosition.ElementAt(0);

            CatcherCoverPlayer = firstPair.Key;
        }
        #endregion

        #region \uc8fc\uc790 \uc720\ubb34\uc5d0 \ub530\ub978 \uc6b0\uc120 \ucee4\ubc84 \uc120\uc815
        // Priority pass for third: when it needs HARD_TO_BASE, the closest idle fielder other than
        // the ball catcher and the relay takes it. The loop keeps running but changes nothing once
        // a choice is made.
        if (Cover3 == E_BASE_COVER_LEVEL.HARD_TO_BASE)
        {
            for (int i = 0; i < Base3BReachTime.Count; i++)
            {
                if (OnBaseReachPlayer == E_PLAYER_POSITION.ePP_NONE)
                {
                    var pair = OrderedBase3B.ElementAt(i);

                    if (CatchPlayerPosition != pair.Key && CatcherCoverPlayer != pair.Key)
                    {
                        DefenseAI OnBaseReachDef = manager.GetDefensePlayer(pair.Key);

                        if (OnBaseReachDef != null && OnBaseReachDef.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            OnBaseReachPlayer = pair.Key;
                        }
                    }
                }
            }
        }

        bool IsSameSide = false;

        // Priority pass for second, also limited to idle fielders. A candidate is same-side when
        // its x has the same sign as the ball's left-right degree, that degree exceeds the minimum
        // angle, and the catch point lies beyond the minimum distance. A same-side pick keeps the
        // search open. A later candidate that is not same-side replaces it when the pick's
        // distance to second plus the margin exceeds its own; with the pick at 10 and margin 3, a
        // candidate at 12 wins and one at 14 does not.
        if (Cover2 == E_BASE_COVER_LEVEL.HARD_TO_BASE)
        {
            for (int i = 0; i < Base2BReachTime.Count; i++)
            {
                if (SecondBasePlayer == E_PLAYER_POSITION.ePP_NONE || IsSameSide)
                {
                    var pair = OrderedBase2B.ElementAt(i);

                    if (CatchPlayerPosition != pair.Key && OnBaseReachPlayer != pair.Key && CatcherCoverPlayer != pair.Key)
                    {
                        DefenseAI SecondDef = manager.GetDefensePlayer(pair.Key);

                        if (SecondDef != null && SecondDef.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            bool bSmae = false;

                            if (Ball.GetLRDegree() * SecondDef.m_Player.GetFootStepPos_YZero().x > 0.0f && Mathf.Abs(Ball.GetLRDegree()) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Angle && Vector3.Distance(Vector3.zero, manager.BallCatchTargetPosition) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Dist)
                            {
                                bSmae = true;
                            }

                            if (SecondBasePlayer != E_PLAYER_POSITION.ePP_NONE)
                            {
                                if (IsSameSide && !bSmae)
                                {
                                    float DistFirst = Vector3.Distance(Match.Utility.GetBasePos(2), manager.GetDefensePlayer(SecondBasePlayer).m_Player.GetFootStepPos_YZero());
                                    float DistSecond = Vector3.Distance(Match.Utility.GetBasePos(2), SecondDef.m_Player.GetFootStepPos_YZero());


                                    if (DistFirst + DefenseConst_No_TBL.Base_Same_Side_Dist_Check_Margin > DistSecond)
                                    {
                                        IsSameSide = bSmae;
                                        SecondBasePlayer = pair.Key;
                                    }
                                }
                            }
                            else
                            {
                                IsSameSide = bSmae;
                                SecondBasePlayer = pair.Key;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region \ucee4\ubc84\ud560 \uc0ac\ub78c \uc120\uc815

        // General pass for first, where FindRelayPosition holds the first-base choice. The closest
        // fielder not catching, relaying or covering second or third wins, and when first needs
        // HARD_TO_BASE it must also be idle.
        for (int i = 0; i < Base1BReachTime.Count; i++)
        {
            if (FindRelayPosition == E_PLAYER_POSITION.ePP_NONE)
            {
                var pair = OrderedBase1B.ElementAt(i);

                if (Cover1 == E_BASE_COVER_LEVEL.HARD_TO_BASE)
                {
                    if (CatchPlayerPosition != pair.Key && OnBaseReachPlayer != pair.Key && SecondBasePlayer != pair.Key && CatcherCoverPlayer != pair.Key)
                    {
                        DefenseAI FirstDef = manager.GetDefensePlayer(pair.Key);

                        if (FirstDef != null && FirstDef.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            FindRelayPosition = pair.Key;
                        }
                    }
                }
                else
                {
                    if (CatchPlayerPosition != pair.Key && OnBaseReachPlayer != pair.Key && SecondBasePlayer != pair.Key && CatcherCoverPlayer != pair.Key)
                    {
                        DefenseAI FirstDef = manager.GetDefensePlayer(pair.Key);

                        if (FirstDef != null)
                        {
                            FindRelayPosition = pair.Key;
                        }
                    }
                }
            }
        }

        // Reset so that a second-base pick kept from the priority pass ends the search at once.
        // Otherwise the same same-side rules run again, without the idle requirement and also
        // excluding the first-base choice.
        IsSameSide = false;

        for (int i = 0; i < Base2BReachTime.Count; i++)
        {
            if (SecondBasePlayer == E_PLAYER_POSITION.ePP_NONE || IsSameSide)
            {
                var pair = OrderedBase2B.ElementAt(i);

                if (CatchPlayerPosition != pair.Key && FindRelayPosition != pair.Key && OnBaseReachPlayer != pair.Key && CatcherCoverPlayer != pair.Key)
                {
                    DefenseAI SecondDef = manager.GetDefensePlayer(pair.Key);

                    if (SecondDef != null)
                    {
                        bool bSmae = false;

                        if (Ball.GetLRDegree() * SecondDef.m_Player.GetFootStepPos_YZero().x > 0.0f && Mathf.Abs(Ball.GetLRDegree()) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Angle && Vector3.Distance(Vector3.zero, manager.BallCatchTargetPosition) > DefenseConst_No_TBL.Base_Same_Side_Check_Min_Dist)
                        {
                            bSmae = true;
                        }

                        if (SecondBasePlayer != E_PLAYER_POSITION.ePP_NONE)
                        {
                            if (IsSameSide && !bSmae)
                            {
                                float DistFirst = Vector3.Distance(Match.Utility.GetBasePos(2), manager.GetDefensePlayer(SecondBasePlayer).m_Player.GetFootStepPos_YZero());
                                float DistSecond = Vector3.Distance(Match.Utility.GetBasePos(2), SecondDef.m_Player.GetFootStepPos_YZero());


                                if (DistFirst + DefenseConst_No_TBL.Base_Same_Side_Dist_Check_Margin > DistSecond)
                                {
                                    IsSameSide = bSmae;
                                    SecondBasePlayer = pair.Key;
                                }
                            }
                        }
                        else
                        {
                            IsSameSide = bSmae;
                            SecondBasePlayer = pair.Key;
                        }
                    }
                }
            }
        }

        // Third is filled here only when the priority pass left it empty, by the closest fielder
        // not holding another role.
        for (int i = 0; i < Base3BReachTime.Count; i++)
        {
            if (OnBaseReachPlayer == E_PLAYER_POSITION.ePP_NONE)
            {
                var pair = OrderedBase3B.ElementAt(i);

                if (CatchPlayerPosition != pair.Key && FindRelayPosition != pair.Key && SecondBasePlayer != pair.Key && CatcherCoverPlayer != pair.Key)
                {
                    DefenseAI ThirdDef = manager.GetDefensePlayer(pair.Key);

                    if (ThirdDef != null)
                    {
                        OnBaseReachPlayer = pair.Key;
                    }
                }
            }
        }
        #endregion

        #region \uc120\uc218\ubcc4 \ud589\ub3d9\uc120\uc815

        // Relay fielder: an idle one starts relaying at once, and a busy one switches to relaying
        // after its ReachTime plus the trace stop time.
        DefenseAI RelayPos = manager.GetDefensePlayer(CatcherCoverPlayer);

        if (RelayPos != null)
        {
            RelayPos.MyBase = DEFENSE_ACTION_BASE.Relay;

            if (RelayPos.CurAction == DEFENSE_ACTION.eDR_NONE)
            {
                RelayPos.SetAction(DEFENSE_ACTION.eDR_RELAY, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                RelayPos.ForceNextAction(DEFENSE_ACTION.eDR_RELAY, Vector3.zero, RelayPos.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, DEFENSE_ACTION_BASE.None);
            }
        }

        // With no catching fielder, the home fielder only watches the ball; otherwise it receives
        // the home cover level.
        DefenseAI CatcherPos = manager.GetDefensePlayer(NearBasePlayer);

        if (CatcherPos != null)
        {
            if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
            {
                CatcherPos.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                SetPlayerBaseCover(Ball, CatcherPos, DEFENSE_ACTION_BASE.BaseH, CoverC);
            }
        }

        // Third, second and first are passed to SetPlayerBaseCover in that order with their own
        // levels, each skipped when GetDefensePlayer returns null.
        DefenseAI ThirdPos = manager.GetDefensePlayer(OnBaseReachPlayer);

        if (ThirdPos != null)
        {
            SetPlayerBaseCover(Ball, ThirdPos, DEFENSE_ACTION_BASE.Base3, Cover3);
        }


        DefenseAI SecondPos = manager.GetDefensePlayer(SecondBasePlayer);

        if (SecondPos != null)
        {
            SetPlayerBaseCover(Ball, SecondPos, DEFENSE_ACTION_BASE.Base2, Cover2);
        }

        DefenseAI FirstPos = manager.GetDefensePlayer(FindRelayPosition);

        if (FirstPos != null)
        {
            SetPlayerBaseCover(Ball, FirstPos, DEFENSE_ACTION_BASE.Base1, Cover1);
        }

        // A pitcher with no other role watches the ball and gives up the base after the trace stop
        // time. A busy pitcher is queued to give up the base after ReachTime plus that time.
        DefenseAI PitcherPos = manager.GetDefensePlayer(E_PLAYER_POSITION.ePP_P);

        if (PitcherPos != null && CatchPlayerPosition != E_PLAYER_POSITION.ePP_P && FindRelayPosition != E_PLAYER_POSITION.ePP_P && NearBasePlayer != E_PLAYER_POSITION.ePP_P && OnBaseReachPlayer != E_PLAYER_POSITION.ePP_P && CatcherCoverPlayer != E_PLAYER_POSITION.ePP_P && SecondBasePlayer != E_PLAYER_POSITION.ePP_P)
        {
            if (PitcherPos.CurAction == DEFENSE_ACTION.eDR_NONE)
            {
                PitcherPos.SetAction(DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                PitcherPos.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, DEFENSE_ACTION_BASE.None);
            }
            else
            {
                PitcherPos.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, PitcherPos.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, DEFENSE_ACTION_BASE.None);
            }
        }

        // Infielders from ePP_1B through ePP_SS still in eDR_NONE after the steps above run toward
        // the nearest point on the ball's path for the infield trace time, then give up the base.
        for (E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_1B; role <= E_PLAYER_POSITION.ePP_SS; ++role)
        {
            DefenseAI def = manager.GetDefensePlayer(role);

            if (def == null || def.CurAction != DEFENSE_ACTION.eDR_NONE)
                continue;

            Vector3 FollowBallPos = PhysicsUtil.GetNearestPosition2(Ball, def.m_Player.GetFootStepPos_YZero());
            def.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, FollowBallPos, DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield, DEFENSE_ACTION.eDR_NONE);
            def.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield, -1.0f, DEFENSE_ACTION_BASE.None);
        }

        // Idle outfielders other than the ball catcher follow the ball to the planned catch point
        // by CatchTargetTime. For a HomeRun catch type, a fair home run instead uses the first
        // impact point and the fence-crossing time, and a fair ground double uses the first impact
        // point and its time.
        for (E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_LF; role <= E_PLAYER_POSITION.ePP_RF; ++role)
        {
            DefenseAI def = manager.GetDefensePlayer(role);

            if (def == null || def.CurAction != DEFENSE_ACTION.eDR_NONE || CatchPlayerPosition == role)
                continue;

            float fRestTime = CatchTargetTime;
            Vector3 targetPos = manager.BallCatchTargetPosition;

            if (manager.HitBallCatchType == HITBALL_CATCH_TYPE.HomeRun)
            {
                if (!manager.gameInfo.isFoul && manager.gameInfo.hitResult == HitResult.Homerun)
                {
                    targetPos = Ball.GetImpactPosition(0);
                    fRestTime = Ball.GetBallBounceItem(0).GetOverFenceTime();
                }
                else if (!manager.gameInfo.isFoul && manager.gameInfo.hitResult == HitResult.GroundDouble)
                {
                    targetPos = Ball.GetImpactPosition(0);
                    fRestTime = Ball.GetBallBounceItem(0).GetImpactTime();
                }

                def.SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, targetPos, fRestTime, DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                def.SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, targetPos, fRestTime, DEFENSE_ACTION.eDR_NONE);
            }
        }
        #endregion
    }

    /// <summary>
    /// Stores TargetBase as both MyBase and ActionBase, then turns CoverLevel into actions. A
    /// fielder flagged bSameSide heads for the base directly; any other fielder first runs toward
    /// the ball and queues the base action, except on HARD_TO_BASE. In each case an idle fielder
    /// acts now, and a busy one is queued after ReachTime plus the trace stop time.
    /// </summary>
    static private void SetPlayerBaseCover(BallPhysics Ball, DefenseAI Player, DEFENSE_ACTION_BASE TargetBase, E_BASE_COVER_LEVEL CoverLevel)
    {
        Player.MyBase = TargetBase;
        Player.ActionBase = TargetBase;

        bool bSameSide = false;

        if (Player.m_Player.playerRole == E_PLAYER_POSITION.ePP_C || TargetBase == DEFENSE_ACTION_BASE.BaseH)
        {
            bSameSide = true;
        }

        // The product is negative when the ball's left-right degree and the fielder's x have
        // opposite signs; a zero on either side leaves the flag unchanged.
        if (Ball.GetLRDegree() * Player.m_Player.GetFootStepPos_YZero().x < 0.0f)
        {
            bSameSide = true;
        }

        // This check comes after the base fields are set, so the catching fielder is still
        // recorded against TargetBase while its own action is left alone.
        if (CatchPlayerPosition == Player.m_Player.playerRole)
            return;

        if (bSameSide)
        {
            switch (CoverLevel)
            {
                case E_BASE_COVER_LEVEL.NONE:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
                // An idle fielder uses eDR_BASE_FAST_COVER, while a busy one is queued with the
                // WITHOUT_DELAY variant.
                case E_BASE_COVER_LEVEL.HARD_TO_BASE:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
                case E_BASE_COVER_LEVEL.HARD_TO_NEAR:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
                case E_BASE_COVER_LEVEL.WALK_TO_NEAR:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
            }
        }
        else
        {
            Vector3 FollowBallPos = PhysicsUtil.GetNearestPosition2(Ball, Player.m_Player.GetFootStepPos_YZero());

            // fDist is a time in seconds despite its name. It is the infield trace time when an
            // infielder fields the ball; otherwise it is Ball.GetZPosTime for the fielder's
            // distance from the origin, falling back to the infield trace time when that result is
            // zero or negative.
            float fDist = 0.0f;

            if (Match.Utility.IsInFielder(CatchPlayerPosition))
            {
                fDist = DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield;
            }
            else
            {
                fDist = Ball.GetZPosTime(Vector3.Distance(Vector3.zero, Player.m_Player.GetFootStepPos_YZero()));

                if (fDist <= 0.0f)
                    fDist = DefenseConst_No_TBL.Hit_Ball_Trace_Time_Infield;
            }

            switch (CoverLevel)
            {
                case E_BASE_COVER_LEVEL.NONE:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, FollowBallPos, fDist, DEFENSE_ACTION.eDR_NONE);
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, fDist, -1.0f, TargetBase);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
                // HARD_TO_BASE skips the run toward the ball and covers the base at once, with no
                // start delay even for an idle fielder.
                case E_BASE_COVER_LEVEL.HARD_TO_BASE:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
                case E_BASE_COVER_LEVEL.HARD_TO_NEAR:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            // An idle fielder chases the nearest ball point for fDist seconds,
                            // then switches to the base action queued with the same fDist.
                            Player.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, FollowBallPos, fDist, DEFENSE_ACTION.eDR_NONE);
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, fDist, -1.0f, TargetBase);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
                case E_BASE_COVER_LEVEL.WALK_TO_NEAR:
                    {
                        if (Player.CurAction == DEFENSE_ACTION.eDR_NONE)
                        {
                            Player.SetAction(DEFENSE_ACTION.eDR_START_TOWARD_BALL, FollowBallPos, fDist, DEFENSE_ACTION.eDR_NONE);
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, fDist, -1.0f, TargetBase);
                        }
                        else
                        {
                            Player.ForceNextAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, Player.ReachTime + DefenseConst_No_TBL.Hit_Ball_Trace_Stop_Time, -1.0f, TargetBase);
                        }
                    }
                    break;
            }
        }
    }
}

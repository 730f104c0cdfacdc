/*
 * Decides, for each fielder, which kinds of catch a batted ball allows. It samples points along
 * the ball's predicted path and compares the fielder's accelerated run time with the time the ball
 * reaches each point. Results go into per-position dictionaries keyed by E_PLAYER_POSITION, using
 * array index plus one, and each value is a catch time; most checks add a key only once, so the
 * first passing sample wins. The checks read each other's dictionaries: CheckBoundCatch does
 * nothing once FlyCatchDictionary has an entry, and the hustle and diving-miss checks skip
 * positions already holding other results, so they rely on running after those. Bounce item 0
 * serves catches before the first impact, and items from index 1 on serve bound catches.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class DefenseAIManager {

    #region 바운드 캐치
    /// <summary>
    /// Builds catchable segments from every later bounce, then walks each fielder across ten points
    /// per segment. A fielder whose run, shortened by Bound_Catch_Possible_Distance, beats the ball
    /// time less his delay is recorded as a running bound catch. An infielder who only makes it
    /// with Bound_Catch_Try_Distance taken off is recorded as a failed running catch. Infielders
    /// near a low ball can also get diving catch or diving fail entries. bOnlyOutfielder skips
    /// infielders, and bForceAfterFense keeps bounces flagged AfterFence.
    /// </summary>
    private void CheckBoundCatch(BallPhysics Ball, bool bOnlyOutfielder = false, bool bForceAfterFense = false)
    {
        if(FlyCatchDictionary.Count > 0)
            return;

        // 캐치 가능 범위. 바운드 시작 지점, 최고점
        List<BallBounceItem> listBounceItem = new List<BallBounceItem>();
        // These two lists stay index-aligned with listBounceItem: entry n in all three describes
        // the same segment, and each bounce adds two entries.
        List<Vector3> listBounceStartCatchableRangePos = new List<Vector3>();
        List<Vector3> listBounceEndCatchableRangePos = new List<Vector3>();

        // Starts at 1 because item 0, the flight before the first impact, is handled by the fly
        // checks; items that are null or have a NaN start height are skipped.
        for (int i = 1; i < PhysicsUtil.cfBallImpactCount; i++)
        {
            BallBounceItem item = Ball.GetBallBounceItem(i);
            if (item == null || float.IsNaN(item.m_v3StartPos.y))
                continue;

            // 펜스 뒤로 넘어간 놈은 캐치체크 진행하지 않기.
            if (item.AfterFence && !bForceAfterFense)
                continue;

            float StartCatchalbeStartTime, StartCatchableEndTime, MaxCatchableStartTime, MaxCatchableEndTime;
            // Uses the same 2.3 height limit as CheckFlyCatch; a bounce with no catchable range
            // contributes no segments.
            if (!item.GetCatchableRange(2.3f
                                        , out StartCatchalbeStartTime, out StartCatchableEndTime, out MaxCatchableStartTime, out MaxCatchableEndTime))
                continue;
            
            // If the rising range ends after the top range, both ranges are made to end together
            // and the top range starts at 0. For example, a start end of 1.2 and a max end of 1.0
            // become 1.0, and the second segment then starts at the position for (0 + 1.0) / 2 =
            // 0.5.
            if (StartCatchableEndTime > MaxCatchableEndTime)
            {
                StartCatchableEndTime = MaxCatchableEndTime;
                MaxCatchableStartTime = 0f;
            }

            // The first segment covers the rising catchable range of this bounce.
            listBounceStartCatchableRangePos.Add(item.CalcPosition(StartCatchalbeStartTime));
            listBounceEndCatchableRangePos.Add(item.CalcPosition(StartCatchableEndTime));
            listBounceItem.Add(item);
            // The second segment runs from the midpoint of the top range to its end, and it points
            // to the same bounce item.
            listBounceStartCatchableRangePos.Add(item.CalcPosition((MaxCatchableStartTime + MaxCatchableEndTime) / 2f));
            listBounceEndCatchableRangePos.Add(item.CalcPosition(MaxCatchableEndTime));
            listBounceItem.Add(item);
        }

        // Array index defender maps to position defender + 1 in every dictionary key below.
        for (int defender = 0; defender < m_DefensePlayerList.Length; defender++)
        {
            if (bOnlyOutfielder && m_DefensePlayerList[defender].IsInFielder)
                continue;

            float fDelay = 0f;

            // Index 1 never gets a bound catch; index 0 is considered but must subtract fDelay
            // from the ball time.
            if (defender == 1)
                continue;

            if (defender == 0)
                fDelay = DefenseConst_No_TBL.Default_CatcherPitcher_Delay;

            for (int nCountBound = 0; nCountBound < listBounceItem.Count; nCountBound++)
            {
                if (listBounceItem[nCountBound] == null)
                    continue;

                Vector3 vStartCatchingPos = new Vector3(listBounceStartCatchableRangePos[nCountBound].x, 0f, listBounceStartCatchableRangePos[nCountBound].z);
                Vector3 vEndCatchingPos = new Vector3(listBounceEndCatchableRangePos[nCountBound].x, 0f, listBounceEndCatchableRangePos[nCountBound].z);

                // Splits the segment, projected onto the ground, into tenths. For example, a
                // segment from x = 10 to x = 20 steps by 1, giving sample points at x = 10 through
                // 19.
                Vector3 vPosDif = (vEndCatchingPos - vStartCatchingPos) / 10f;
                // This step keeps the height, so vballCatchingPos can later be tested against the
                // diving height limit.
                Vector3 vBallPosDif = (listBounceEndCatchableRangePos[nCountBound] - listBounceStartCatchableRangePos[nCountBound]) / 10f;

                // 내야수 펜스 뒤쪽이면 패스.
                if (m_DefensePlayerList[defender].IsInFielder && Vector3.Distance(Vector3.zero, vStartCatchingPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                    continue;

                // Samples 0 to 9 only, so the segment end point itself is never tested.
                for (int nsubCatchCount = 0; nsubCatchCount < 10; nsubCatchCount++)
                {
                    // The very first point of the first segment is skipped.
                    if (nCountBound == 0 && nsubCatchCount == 0)
                        continue;

                    // Sample point on the ground, used for distances.
                    Vector3 vCatchingPos = vStartCatchingPos + vPosDif * nsubCatchCount;
                    Vector3 vballCatchingPos = listBounceStartCatchableRangePos[nCountBound] + vBallPosDif * nsubCatchCount;

                    // 공의 시작위치부터 캐치할 위치까지 날아가는 시간과 캐치가능 시간.
                    Vector3 vBallStartPos = listBounceItem[nCountBound].GetStartPos();
                    vBallStartPos.y = 0f;

                    float fBallMovingDist = Vector3.Distance(vBallStartPos, vCatchingPos);

                    // Ball time at the sample is the time to cover the ground distance from the
                    // bounce start, plus the bounce's own start time.
                    float fCatchTime = listBounceItem[nCountBound].GetZPosTime(fBallMovingDist) + listBounceItem[nCountBound].GetStartTime();

                    // 내야수 펜스 뒤쪽이면 패스.
                    if (m_DefensePlayerList[defender].IsInFielder 
                         && Vector3.Distance(Vector3.zero, vCatchingPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                        continue;

                    // 캐치가능 시간이 최소 잡는 시간보다 작으면 패스.
                    if (fCatchTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
                        continue;

                    // 계산된 시간이 0보다 작으면 패스
                    if (fCatchTime - fDelay < 0)
                        continue;

                    // 공이 튀어 오르면서 오를때만 사용하는 원정대신 땅을 지나갈때 직접 도달할 수 있는 시간을 측정해서 판단하도록 수정.
                    float fCatchDist = Vector3.Distance(m_DefensePlayerList[defender].m_Player.GetFootStepPos_YZero(), vCatchingPos);
                    float fReachTime = m_DefensePlayerList[defender].Calc_ReachTime_WithAccelerate(fCatchDist, -1, -1);

                    // A fielder only has to get within Bound_Catch_Possible_Distance of the point.
                    // For example, with a distance of 10, an allowance of 2, a ball time of 3.0
                    // and a delay of 0.5, running 8 must take under 2.5.
                    if (m_DefensePlayerList[defender].Calc_ReachTime_WithAccelerate(fCatchDist - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Possible_Distance), -1f, -1f) < fCatchTime - fDelay)
                    {
                        // Only the first passing sample is kept; CheckDetailBoundCatch supplies
                        // the estimated catch time that is stored.
                        if (!RunningBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(defender + 1)))
                        {
                            float estimateCatchTime;
                            CheckDetailBoundCatch(m_DefensePlayerList[defender], listBounceItem[nCountBound], vCatchingPos, vPosDif, fCatchTime, fDelay, out estimateCatchTime);
                            RunningBoundCatchDictionary.Add((E_PLAYER_POSITION)(defender + 1), estimateCatchTime);
                        }
                    }
                    else if (m_DefensePlayerList[defender].IsInFielder && defender >= 2 && m_DefensePlayerList[defender].Calc_ReachTime_WithAccelerate(fCatchDist - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Try_Distance), -1f, -1f) < fCatchTime - fDelay)
                    {
                        if(!RunningCatch_Fail_Dictionary.ContainsKey((E_PLAYER_POSITION)(defender+1)))
                            RunningCatch_Fail_Dictionary.Add((E_PLAYER_POSITION)(defender+1), fCatchTime);
                    }

                    // 회피 대쉬 (디빙 캐치)
                    if (defender >= 2)
                    {
                        // Diving entries are limited to infielders from index 2 on, where fDelay
                        // is 0, so the raw ball time is compared.
                        if (m_DefensePlayerList[defender].IsInFielder)
                        {
                            // 땅에 닿을 것 같은 위치에 잡으려 시도. 바운스는 하나의 위치에만 적용!
                            if (vballCatchingPos.y < AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Possible_Height))
                            {
                                // Needs more than 1.5 of distance and a ball time above
                                // Diving_Catch_Possible_Time before a diving catch is considered.
                                if (fCatchDist > 1.5f && fCatchTime > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Possible_Time))
                                {
                                    // 아직 한발 더 뛸 수 있을 시간이 있으면 한발더 뛰어서 잡기.
                                    float fDiving_PossibleDist = fCatchDist - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Possible_Distance);

                                    if (m_DefensePlayerList[defender].Calc_ReachTime_WithAccelerate(fDiving_PossibleDist, -1f, -1f) < fCatchTime)
                                    {
                                        // The vector given here runs from the catch point to the
                                        // fielder.
                                        BALL_CATCH_DIRECTION eCatchType
                                            = m_DefensePlayerList[defender].Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_DefensePlayerList[defender].Position - vCatchingPos);

                                        // Only forehand or backhand directions qualify for a
                                        // diving catch.
                                        if (eCatchType == BALL_CATCH_DIRECTION.BackHand || eCatchType == BALL_CATCH_DIRECTION.ForeHand)
                                        {
                                            if (!DivingBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(defender + 1)))
                                            {
                                                DivingBoundCatchDictionary.Add((E_PLAYER_POSITION)(defender + 1), fCatchTime);
                                            }
                                        }
                                    }
                                }

                                // This test runs whether or not the diving catch above passed, so
                                // one fielder can hold both a diving catch and a diving fail
                                // entry.
                                if(m_DefensePlayerList[defender].Calc_ReachTime_WithAccelerate(fCatchDist - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Distance), -1f, -1f) < fCatchTime)
                                {
                                    BALL_CATCH_DIRECTION eCatchType
                                            = m_DefensePlayerList[defender].Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_DefensePlayerList[defender].Position - vCatchingPos);

                                    if (eCatchType == BALL_CATCH_DIRECTION.BackHand || eCatchType == BALL_CATCH_DIRECTION.ForeHand)
                                    {
                                        if(!DivingCatch_Fail_Dictionary.ContainsKey((E_PLAYER_POSITION)(defender + 1)))
                                            DivingCatch_Fail_Dictionary.Add((E_PLAYER_POSITION)(defender + 1), fCatchTime);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 플라이 캐치
    /// <summary>
    /// Returns true when the fielder can run to the ground point under the ball in less than fTime
    /// - fDelay. For example, with fTime 2.0 and fDelay 0.3, the run must take under 1.7. Off-floor
    /// points are refused unless bOutSide is set.
    /// </summary>
    public bool CheckReachPossible(DefenseAI player, Vector3 vBallPos, float fTime, float fDelay = 0f, bool bOutSide = false)
    {
        // 아웃라인 밖에 플라이볼 안잡기. 외야 뒤쪽 플라이볼 잡으려 하는 경우가 있음.
        if (!Match.Utility.IsFloor(vBallPos) && !bOutSide)
            return false;

        // 계산된 시간이 0보다 작으면 패스
        if (fTime < fDelay )
            return false;

        // Distance is measured on the ground from the fielder's footstep position to the ball's
        // x/z.
        float fDist = Vector3.Distance(player.m_Player.GetFootStepPos_YZero(), new Vector3(vBallPos.x, 0f, vBallPos.z));

        if (player.Calc_ReachTime_WithAccelerate(fDist, -1f, -1f) < fTime - fDelay)
        {
            return true;
        }

        return false;
    }

    //비행 캐치 체크
    public void CheckFlyCatch(BallPhysics Ball)
    {
        // Records, for every fielder, a fly catch on the first sampled point of flight item 0 that
        // he can reach. Indices 0 and 1 carry the catcher-pitcher delay.
        float fGroundTimeStart, fGroundTimeEnd, fAirTimeStart, fAirTimeEnd;

        BallBounceItem item = Ball.GetBallBounceItem(0);

        float fFirstHeight = 2.3f; // 캐치 되는 높이 제한
        
        if (!item.GetCatchableRange(fFirstHeight, out fGroundTimeStart, out fGroundTimeEnd, out fAirTimeStart, out fAirTimeEnd))
            return;

        // Slots 0 to 9 hold the ground-side range and slots 10 to 19 the air range. Because the
        // inner loop walks slots in that order, a reachable ground-side sample is chosen before
        // any air sample.
        float[] fCalcCatchTimeList = new float[20];
        Vector3[] fCalcCatchPosList = new Vector3[20];
        for (int nCount = 0; nCount < 10; nCount++)
        {
            float fTime = fGroundTimeStart + (fGroundTimeEnd - fGroundTimeStart) / 10f * nCount;
            fCalcCatchTimeList[nCount] = fTime;
            fCalcCatchPosList[nCount] = item.CalcPosition(fTime);

            float fAirTime = fAirTimeStart + (fAirTimeEnd - fAirTimeStart) / 10f * nCount;
            fCalcCatchTimeList[10 + nCount] = fAirTime;
            fCalcCatchPosList[10 + nCount] = item.CalcPosition(fAirTime);
        }

        for (int defender = 0; defender < m_DefensePlayerList.Length; defender++)
        {
            float fTmpDelay = 0f;
            if (defender < 2)
                fTmpDelay = DefenseConst_No_TBL.Default_CatcherPitcher_Delay;

            for (int CalcCount = 0; CalcCount < 20; CalcCount++)
            {
                // 계산 가능한 시간이 아니면 패스
                if (fCalcCatchTimeList[CalcCount] < DefenseConst_No_TBL.Min_Normal_Catch_Time)
                    continue;

                // 이미 계산되었으면 패스
                if (FlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(defender + 1)))
                    continue;

                if (CheckReachPossible(m_DefensePlayerList[defender], fCalcCatchPosList[CalcCount], fCalcCatchTimeList[CalcCount], fTmpDelay, false))
                {
                    FlyCatchDictionary.Add((E_PLAYER_POSITION)(defender + 1), fCalcCatchTimeList[CalcCount]);
                }
            }
        }
    }

    //비행 불리한 캐치
    public void CheckDivingFlyCatch(BallPhysics Ball)
    {
        // Records diving fly catches for indices 2 and up on flight item 0, using a catch height
        // of 1 and only the air range. A sample is kept when the fielder, excused the last
        // Diving_Catch_Possible_Distance, gets there before the ball, the point is on the floor,
        // and it is not behind him.
        if (!IsEnableTryDivingFlyCatch())
            return;

        BallBounceItem item = Ball.GetBallBounceItem(0);

        float fHeight = 1f;

        float fGroundTimeStart, fGroundTimeEnd, fAirTimeStart, fAirTimeEnd;

        if (!item.GetCatchableRange(fHeight, out fGroundTimeStart, out fGroundTimeEnd, out fAirTimeStart, out fAirTimeEnd))
            return;

        float[] fCalcCatchTimeList = new float[10];
        Vector3[] fCalcCatchPosList = new Vector3[10];
        for (int nCount = 0; nCount < 10; nCount++)
        {
            float fAirTime = fAirTimeStart + (fAirTimeEnd - fAirTimeStart) / 10f * nCount;
            fCalcCatchTimeList[nCount] = fAirTime;
            fCalcCatchPosList[nCount] = item.CalcPosition(fAirTime);
            // Heights are zeroed so that distances from Position are measured on the ground.
            fCalcCatchPosList[nCount].y = 0f;
        }

        for (int nCount = 2; nCount < m_DefensePlayerList.Length; nCount++)
        {
            for (int CalcCount = 0; CalcCount < 10; CalcCount++)
            {
                // 계산 가능한 시간이 아니면 패스
                if (fCalcCatchTimeList[CalcCount] <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Possible_Time))
                    continue;

                if (fCalcCatchTimeList[CalcCount] <= DefenseConst_No_TBL.Min_Diving_Catch_Time)
                    continue;

                float fCatchDist = Vector3.Distance(m_DefensePlayerList[nCount].Position, fCalcCatchPosList[CalcCount]);
                // Points already within the diving allowance are skipped. Beyond it, the allowance
                // is taken off the run. For example, a distance of 6 with an allowance of 2 needs
                // 4 covered in less than the sample time.
                if (fCatchDist <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Possible_Distance))
                    continue;

                fCatchDist -= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Possible_Distance);
                
                // 이미 계산되었으면 패스
                if (DivingFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                    continue;

                float fDecBallTime = fCalcCatchTimeList[CalcCount];
                float fReachTime = m_DefensePlayerList[nCount].Calc_ReachTime_WithAccelerate(fCatchDist, -1f, -1f);

                if (fReachTime < fDecBallTime && Match.Utility.IsFloor(fCalcCatchPosList[CalcCount]))
                {
                    BALL_CATCH_DIRECTION eCatchType = m_DefensePlayerList[nCount].Is_Forehand_Or_BackHand_Or_Front_Or_Back(fCalcCatchPosList[CalcCount] - m_DefensePlayerList[nCount].Position);

                    if (eCatchType != BALL_CATCH_DIRECTION.Back)
                    {
                        DivingFlyCatchDictionary.Add((E_PLAYER_POSITION)nCount + 1, fCalcCatchTimeList[CalcCount]);
                    }
                }
            }
        }
    }

    //비행 너무늦었을 때
    private void Check_Infielder_HustlePlay(BallPhysics Ball)
    {
        // Checks indices 2 to 5 for a failed jump catch. The fielder is taken only if he holds no
        // fly, line-drive, diving or jump result and is not the current catcher. His nearest point
        // on the ball path must be reachable with Jump_Catch_Hustle_Dist excused, and the ball
        // height there must fall in the jump-try band.
        for (int nCount = 2; nCount < 6; nCount++)
        {
            if (FlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (LineDriveFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (DivingFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (JumpFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (JumpCatch_Fail_Dictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;

            Vector3 vNewBestCatchPos;
            float fCatchTime;
            // NearestPosition 검출
            if (CatchPlayerPosition != (E_PLAYER_POSITION)(nCount + 1)
                    && PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[nCount].Position, out vNewBestCatchPos, out fCatchTime))
            {
                vNewBestCatchPos.y = 0f;
                float fDist = Vector3.Distance(m_DefensePlayerList[nCount].Position, vNewBestCatchPos);
                float Run_Possible_Dist = fDist - DefenseConst_No_TBL.Jump_Catch_Hustle_Dist;
                // Clamped at 0 so that a fielder already inside the hustle distance needs no run.
                Run_Possible_Dist = Run_Possible_Dist < 0 ? 0 : Run_Possible_Dist;

                if (m_DefensePlayerList[nCount].Calc_ReachTime_WithAccelerate(Run_Possible_Dist, -1f, -1f) < fCatchTime)
                {
                    // Both heights scale between best and worst constants by the fielder's
                    // C_Defense status.
                    float fHighHeight = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Jump_Catch_Height)
                                                                 , AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Jump_Catch_Height)
                    , m_DefensePlayerList[nCount].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));

                    float fJumpTryHeight = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_JUMP_CATCH_TRY)
                                                                    , AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_JUMP_CATCH_TRY)
                    , m_DefensePlayerList[nCount].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));


                    float fMinHeight = fJumpTryHeight;
                    float fMaxHeight = fHighHeight;

                    float fBallHeight = Ball.GetPosition(fCatchTime).y;

                    // The ball must be above fHighHeight and at or below fJumpTryHeight. For
                    // example, with 2.5 and 3.0, a ball at 2.8 qualifies. The Add cannot meet a
                    // duplicate key because positions already in JumpCatch_Fail_Dictionary were
                    // skipped at the top.
                    if (fBallHeight > fMaxHeight && fBallHeight <= fMinHeight)
                    {
                        E_PLAYER_POSITION curDefender = (E_PLAYER_POSITION)(nCount + 1);
                        JumpCatch_Fail_Dictionary.Add(curDefender, fCatchTime);
                    }
                }
            }
        }
    }

    //땅볼 플라이 캐치 miss 캐치
    private void CheckDivingMissInFielder(BallPhysics Ball)
    {
        // For indices 2 to 8 without an earlier catch result, it first tests the nearest point on
        // the ball path, then ten air samples of flight item 0 below Diving_Catch_Try_Height. It
        // uses Diving_Miss_Possible with a status-scaled try distance, and any hit records a
        // diving catch fail.
        for (int nCount = 2; nCount < 9; nCount++)
        {
            if (FlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (DivingFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (LineDriveFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (LineDriveBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (DivingBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;

            // Calc_BestPosition.
            Vector3 vNewBestCatchPos;
            float fCatchTime;

            // Try distance scales between BEST_DIVING_OUT_CATCH_TRY and WORST_DIVING_OUT_CATCH_TRY
            // by C_Defense.
            float fTurnPossibleDistance = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_DIVING_OUT_CATCH_TRY)
                                                                   , AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_DIVING_OUT_CATCH_TRY)
                    , m_DefensePlayerList[nCount].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));


            if (PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[nCount].Position, out vNewBestCatchPos, out fCatchTime)
                    && Diving_Miss_Possible(Ball, m_DefensePlayerList[nCount], fTurnPossibleDistance, vNewBestCatchPos, fCatchTime))
            {
                E_PLAYER_POSITION curDefender = (E_PLAYER_POSITION)(nCount + 1);
                if (!DivingCatch_Fail_Dictionary.ContainsKey(curDefender))
                {
                    DivingCatch_Fail_Dictionary.Add(curDefender, fCatchTime);
                    DivingFlyCatchDictionary.Remove(curDefender);
                }
            }

            float fFirstHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height);

            float fGroundTimeStart, fGroundTimeEnd, fAirTimeStart, fAirTimeEnd;

            BallBounceItem item = Ball.GetBallBounceItem(0);
            // The range depends only on the ball and is rebuilt for each fielder. If it fails, the
            // method returns, so no later fielder is checked.
            if (!item.GetCatchableRange(fFirstHeight, out fGroundTimeStart, out fGroundTimeEnd, out fAirTimeStart, out fAirTimeEnd))
                return;

            float[] fCalcCatchTimeList = new float[10];
            Vector3[] fCalcCatchPosList = new Vector3[10];
            for (int CalcCount = 0; CalcCount < 10; CalcCount++)
            {
                float fAirTime = fAirTimeStart + (fAirTimeEnd - fAirTimeStart) / 10f * CalcCount;
                fCalcCatchTimeList[CalcCount] = fAirTime;
                fCalcCatchPosList[CalcCount] = item.CalcPosition(fAirTime);
                fCalcCatchPosList[CalcCount].y = 0f;
            }

            for (int CalcCount = 0; CalcCount < 10; CalcCount++)
            {
                vNewBestCatchPos = fCalcCatchPosList[CalcCount];
                fCatchTime = fCalcCatchTimeList[CalcCount];

                

                // The ContainsKey guard keeps only the first failing time, whether it came from
                // the nearest point or a sample.
                if (Diving_Miss_Possible(Ball, m_DefensePlayerList[nCount], fTurnPossibleDistance, vNewBestCatchPos, fCatchTime))
                {
                    E_PLAYER_POSITION curDefender = (E_PLAYER_POSITION)(nCount + 1);
                    if (!DivingCatch_Fail_Dictionary.ContainsKey(curDefender))
                    {
                        DivingCatch_Fail_Dictionary.Add(curDefender, fCatchTime);
                        // Catch_Fail 은 Diving_Miss 판정까지 받았으니 DivingFlyCatch_dic 에서는 삭제해준다.
                        DivingFlyCatchDictionary.Remove(curDefender);
                    }
                }
            }
        }
    }

    //뜬공 플라이 캐치 miss 캐치
    private void CheckDivingMissOutFielder(BallPhysics Ball)
    {
        // Repeats the diving-miss test for indices 6 to 8 only. Unlike the other version, a
        // nearest-point hit here does not remove the fielder from DivingFlyCatchDictionary.
        for (int nCount = 6; nCount < 9; nCount++)
        {
            if (FlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (DivingFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (LineDriveFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (LineDriveBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;
            if (DivingBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nCount + 1)))
                continue;

            // Calc_BestPosition.
            Vector3 vNewBestCatchPos;
            float fCatchTime;

            float fTurnPossibleDistance = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_DIVING_OUT_CATCH_TRY)
                                                                   , AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_DIVING_OUT_CATCH_TRY)
                    , m_DefensePlayerList[nCount].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));

            if (PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[nCount].Position, out vNewBestCatchPos, out fCatchTime)
                    && Diving_Miss_Possible(Ball, m_DefensePlayerList[nCount], fTurnPossibleDistance, vNewBestCatchPos, fCatchTime))
            {
                E_PLAYER_POSITION curDefender = (E_PLAYER_POSITION)(nCount + 1);
                if (!DivingCatch_Fail_Dictionary.ContainsKey(curDefender))
                {
                    DivingCatch_Fail_Dictionary.Add(curDefender, fCatchTime);
                }
            }

            float fFirstHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height);

            float fGroundTimeStart, fGroundTimeEnd, fAirTimeStart, fAirTimeEnd;

            BallBounceItem item = Ball.GetBallBounceItem(0);
            // As in the other version, a missing catchable range ends the whole method, not just
            // this fielder.
            if (!item.GetCatchableRange(fFirstHeight, out fGroundTimeStart, out fGroundTimeEnd, out fAirTimeStart, out fAirTimeEnd))
                return;

            float[] fCalcCatchTimeList = new float[10];
            Vector3[] fCalcCatchPosList = new Vector3[10];
            for (int CalcCount = 0; CalcCount < 10; CalcCount++)
            {
                float fAirTime = fAirTimeStart + (fAirTimeEnd - fAirTimeStart) / 10f * CalcCount;
                fCalcCatchTimeList[CalcCount] = fAirTime;
                fCalcCatchPosList[CalcCount] = item.CalcPosition(fAirTime);
                fCalcCatchPosList[CalcCount].y = 0f;
            }

            for (int CalcCount = 0; CalcCount < 10; CalcCount++)
            {
                vNewBestCatchPos = fCalcCatchPosList[CalcCount];
                fCatchTime = fCalcCatchTimeList[CalcCount];

                

                if (Diving_Miss_Possible(Ball, m_DefensePlayerList[nCount], fTurnPossibleDistance, vNewBestCatchPos, fCatchTime))
                {
                    E_PLAYER_POSITION curDefender = (E_PLAYER_POSITION)(nCount + 1);
                    if (!DivingCatch_Fail_Dictionary.ContainsKey(curDefender))
                    {
                        DivingCatch_Fail_Dictionary.Add(curDefender, fCatchTime);

                        // Catch_Fail 은 Diving_Miss 판정까지 받았으니 DivingFlyCatch_dic 에서는 삭제해준다.
                        DivingFlyCatchDictionary.Remove(curDefender);
                    }
                }
            }
        }
    }

    //공격수 판단도 최대한 동일하게 가기. 판단에서 걸리면 진짜로 그렇게 성공되게...
    private bool Diving_Miss_Possible(BallPhysics Ball, DefenseAI Player, float fTryDistance, Vector3 vPos, float fTime)
    {
        // 공이 땅에 닿은 뒤의 시간이면 패스
        if (fTime > Ball.GetImpactTime(0))
            return false;

        // Returns true only for a point the fielder cannot reach running but can reach by diving.
        // The point must come before the first impact, be below Diving_Catch_Try_Height, be on the
        // floor and not be behind him. It must also lie beyond fTryDistance with a ball time above
        // Diving_Catch_Try_Time.
        if (Ball.GetPosition(fTime).y > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height))
            return false;

        if (!Match.Utility.IsFloor(vPos))
            return false;

        BALL_CATCH_DIRECTION eCatchType = Player.Is_Forehand_Or_BackHand_Or_Front_Or_Back(vPos - Player.Position);

        if (eCatchType == BALL_CATCH_DIRECTION.Back)
            return false;

        float fDist = Vector3.Distance(Player.Position, vPos);

        if (fDist <= fTryDistance)
            return false;

        if (fTime <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Time))
            return false;

        // The remaining distance is the part that must still be run before the dive.
        fDist -= fTryDistance;

        // bNormalReach is true when a full run arrives too late. For example, with a distance of
        // 8, a try distance of 3 and a ball time of 2.0: a full run taking 2.4 is too late, while
        // running 5 in 1.7 less a try time of 0.3 gives 1.4, which is under 2.0, so the result is
        // true.
        bool bNormalReach = Player.Calc_ReachTime_WithAccelerate(Vector3.Distance(Player.Position, vPos), -1f, -1f) > fTime;
        bool bMussReach = Player.Calc_ReachTime_WithAccelerate(fDist, -1f, -1f) - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Time) < fTime;

        if(bNormalReach && bMussReach)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}

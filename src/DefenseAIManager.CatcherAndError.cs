/*
 * Chooses which fielder goes after a batted ball and sets up the defence after a fielding error,
 * including rebuilding the ball's path from the moment of the error. The ground-ball picker reads
 * per-player timing dictionaries filled elsewhere (line-drive, running, stop-and-bound, diving,
 * fence). It takes the lowest time, applies yield margins for the pitcher and certain infield
 * pairs, and then writes CatchPlayerPosition and CatchTargetTime and gives the chosen player an
 * action. The error paths share CatchErrorPlayerPosition, CatchErrorTargetTime, FumblePlayer and
 * the Fumble/Muf flags. They rebuild the ball with CreateFumbleBall or CreateMufBall, recompute
 * catch times with CheckBackupTime, and finish through SettingAfterFumbleBall or
 * Setting_AfterCatchPlayerSelect.
 */
#define PARAMETER_CHECK

#region using
using System;
using System.Collections.Generic;
using UnityEngine;
using Match;
#endregion

public partial class DefenseAIManager
{
    /// <summary>
    /// Picks the ground-ball catcher in a fixed order: line-drive bounce entries win outright and
    /// end the method; otherwise running catches, then diving catches, are compared by time; a
    /// fence play, if any, is assigned last and overrides CatchPlayerPosition and CatchTargetTime.
    /// divingFailPlayer is left out of the line-drive and running choices so a player whose dive
    /// failed is not picked again.
    /// </summary>
    private void CalcBestGroundCatcher(BallPhysics Ball, E_PLAYER_POSITION divingFailPlayer = E_PLAYER_POSITION.ePP_NONE)
    {
        // Best time found so far across the running and diving checks; starting at MaxValue means
        // the first running candidate is always accepted.
        float toTime = float.MaxValue;

        #region CheckFullLine (内野単ライナー・外野フルライン)
        // Any line-drive bounce entry takes priority: the running, diving and fence checks are
        // skipped because of the return below.
        if (LineDriveBoundCatchDictionary.Count > 0)
        {
            float minTime = float.MaxValue;
            E_PLAYER_POSITION playerPosition = E_PLAYER_POSITION.ePP_NONE;
            foreach (E_PLAYER_POSITION player in LineDriveBoundCatchDictionary.Keys)
            {
                if (player == divingFailPlayer)
                {
                    continue;
                }

                float btime;
                LineDriveBoundCatchDictionary.TryGetValue(player, out btime);
                // Strict less-than, so on equal times the key enumerated first keeps the catch.
                if (btime < minTime)
                {
                    minTime = btime;
                    playerPosition = player;
                }
            }

            CatchTargetTime = minTime;
            CatchPlayerPosition = playerPosition;
            DefenseAI defenseAI = GetDefensePlayer(playerPosition);
            // The line-drive catch is set with a zero target position; only the time is passed.
            defenseAI.SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL, Vector3.zero, minTime, DEFENSE_ACTION.eDR_NONE);

            return;
        }
        #endregion

        E_PLAYER_POSITION player_Bound_Run = E_PLAYER_POSITION.ePP_NONE;
        E_PLAYER_POSITION player_Diving = E_PLAYER_POSITION.ePP_NONE;

        #region CheckRun
        if (RunningBoundCatchDictionary.Count > 0)
        {
            float minTime = float.MaxValue;
            foreach (E_PLAYER_POSITION player in RunningBoundCatchDictionary.Keys)
            {
                // First base yields to second base unless first base is faster by more than
                // First_Defense_Time. Example: 1B 1.0, 2B 1.3, constant 0.5: 1.0 + 0.5 = 1.5 >
                // 1.3, so 1B is skipped and 2B competes alone.
                if (player == E_PLAYER_POSITION.ePP_1B && RunningBoundCatchDictionary.ContainsKey(E_PLAYER_POSITION.ePP_2B))
                {
                    float p1_time;
                    float p2_time;
                    RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_1B, out p1_time);
                    RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_2B, out p2_time);

                    if (p1_time + AIDefenseConstTBL.GetData(AIDefenseConstantsType.First_Defense_Time) > p2_time)
                    {
                        continue;
                    }
                }

                // Third base yields to short in the same way, but only with fewer than two outs
                // and a runner on second (ePP_RUNNER_2B present).
                if (player == E_PLAYER_POSITION.ePP_3B && RunningBoundCatchDictionary.ContainsKey(E_PLAYER_POSITION.ePP_SS) && gameInfo.outCount < 2 && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null)
                {
                    float p3_time;
                    float pss_time;
                    RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_3B, out p3_time);
                    RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_SS, out pss_time);

                    if (p3_time + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Third_Defense_Time) > pss_time)
                    {
                        continue;
                    }
                }

                float btime;
                RunningBoundCatchDictionary.TryGetValue(player, out btime);

                if (player == divingFailPlayer)
                {
                    continue;
                }

                // The pitcher takes the lead only if his time plus Pitcher_Catch_Yield_Time_Diff
                // still beats the current best, but his raw time is stored. Example: best 1.0,
                // yield 0.3, pitcher 0.8 gives 1.1, no change; pitcher 0.6 gives 0.9, so he leads
                // with minTime 0.6.
                if (player == E_PLAYER_POSITION.ePP_P)
                {
                    if (btime + DefenseConst_No_TBL.Pitcher_Catch_Yield_Time_Diff < minTime)
                    {
                        minTime = btime;
                        player_Bound_Run = player;
                    }
                }
                else if (player_Bound_Run == E_PLAYER_POSITION.ePP_P)
                {
                    // While the pitcher leads, any other fielder within the yield margin takes
                    // over. Example: pitcher 0.6, yield 0.3, SS 0.85 < 0.9, so SS replaces him.
                    if (btime < minTime + DefenseConst_No_TBL.Pitcher_Catch_Yield_Time_Diff)
                    {
                        minTime = btime;
                        player_Bound_Run = player;
                    }
                }
                else if (btime < minTime)
                {
                    minTime = btime;
                    player_Bound_Run = player;
                }
                else if (btime == minTime)
                {
                    // Equal times: the tie goes to whichever player is closer to the ball's
                    // position at that time.
                    if (player == E_PLAYER_POSITION.ePP_P)
                        continue;

                    if (player_Bound_Run == E_PLAYER_POSITION.ePP_P)
                        player_Bound_Run = player;

                    Vector3 CatchPos = Ball.GetPosition(btime);
                    if (Vector3.Distance(GetDefensePlayer(player).Position, CatchPos) < Vector3.Distance(GetDefensePlayer(player_Bound_Run).Position, CatchPos))
                    {
                        player_Bound_Run = player;
                        minTime = btime;
                    }
                }
            }

            // toTime is still MaxValue at this point, so this holds whenever some running
            // candidate was found.
            if (player_Bound_Run != E_PLAYER_POSITION.ePP_NONE && toTime >= minTime)
            {
                CatchPlayerPosition = player_Bound_Run;
                toTime = minTime;

                // An infielder who also has a stop-and-bound entry cannot reach the ball in time
                // on the run. CatchPlayerPosition stays on him, but toTime becomes his
                // stop-and-bound time and the running flag is cleared, so a later diving candidate
                // can still beat that time.
                if (Match.Utility.IsInFielder(player_Bound_Run) && StopAndBoundCatchDictionary.ContainsKey(player_Bound_Run))
                {
                    //打球が間に合わない
                    player_Bound_Run = E_PLAYER_POSITION.ePP_NONE;
                    divingFailPlayer = CatchPlayerPosition;
                    StopAndBoundCatchDictionary.TryGetValue(divingFailPlayer, out toTime);
                }
            }
            else
            {
                // No running candidate: the flag is reset so the action choice at the end treats
                // this as not a running catch.
                player_Bound_Run = E_PLAYER_POSITION.ePP_NONE;
            }
        }

        #endregion

        #region CheckDiving
        if (DivingBoundCatchDictionary.Count > 0)
        {
            float minTime = float.MaxValue;
            foreach (E_PLAYER_POSITION player in DivingBoundCatchDictionary.Keys)
            {
                // Only infielders are considered for a diving stop.
                if (!Match.GameUtil.IsInFielder(player))
                    continue;

                // A player who already has a running option is never chosen to dive.
                if (RunningBoundCatchDictionary.ContainsKey(player))
                    continue;

                float btime;
                DivingBoundCatchDictionary.TryGetValue(player, out btime);
                Vector3 CatchPos = Ball.GetPosition(btime);

                // Same rule as the running check: lowest time wins, and ties go to whoever is
                // closer to the ball at that time.
                if (btime < minTime)
                {
                    minTime = btime;
                    player_Diving = player;
                }
                else if (btime == minTime && Vector3.Distance(GetDefensePlayer(player).Position, CatchPos) < Vector3.Distance(GetDefensePlayer(player_Diving).Position, CatchPos))
                {
                    player_Diving = player;
                    minTime = btime;
                }
            }

            if (player_Diving != E_PLAYER_POSITION.ePP_NONE)
            {
                // A dive replaces the running choice only when strictly earlier; on equal times
                // the running (or stop-and-bound) choice stays.
                if (toTime > minTime)
                {
                    CatchPlayerPosition = player_Diving;
                    toTime = minTime;
                }
            }
            else
            {
                player_Diving = E_PLAYER_POSITION.ePP_NONE;
            }
        }
        #endregion

        // CatchPlayerPosition is not reset by this method, so if no candidate was found above it
        // keeps whatever value it held before the call.
        if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
        {
            Vector3 ballCatchPosition;
            // Times past the end of the simulated flight use the ball's final position; y is
            // zeroed so the target lies on the ground.
            if (toTime < Ball.GetLiveTime())
            {
                ballCatchPosition = Ball.GetPosition(toTime);
            }
            else
            {
                ballCatchPosition = Ball.GetPosition(Ball.GetLiveTime());
            }
            ballCatchPosition.y = 0f;

            CatchTargetTime = toTime;

            // This matches only when the diving check won, because players with a running option
            // were kept out of the diving pool.
            if (player_Diving == CatchPlayerPosition)
            {
                GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL, ballCatchPosition, toTime, DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, ballCatchPosition, toTime, DEFENSE_ACTION.eDR_NONE);
            }
        }

        #region CheckFence
        // The fence check runs after the ground action has been set and reassigns
        // CatchPlayerPosition to the fence player with the smallest CatchReachTime.
        if (FencePlayDictionary.Count > 0)
        {
            float minTime = float.MaxValue;
            DefenseFencePlay fencePlay;
            //フェンスまで届く可能性がある選手を探す
            foreach (E_PLAYER_POSITION player in FencePlayDictionary.Keys)
            {
                FencePlayDictionary.TryGetValue(player, out fencePlay);
                if (fencePlay.CatchReachTime < minTime)
                {
                    minTime = fencePlay.CatchReachTime;
                    CatchPlayerPosition = player;
                }
            }
            //捕球者のボール情報設定
            FencePlayDictionary.TryGetValue(CatchPlayerPosition, out fencePlay);
            Vector3 ballCatchPosition;
            // The catch point is clamped to the ball's live time and flattened to the ground, as
            // in the ground-ball case.
            if (fencePlay.CatchTime < Ball.GetLiveTime())
            {
                ballCatchPosition = Ball.GetPosition(fencePlay.CatchTime);
            }
            else
            {
                ballCatchPosition = Ball.GetPosition(Ball.GetLiveTime());
            }
            ballCatchPosition.y = 0f;
            // The fence player first tracks the ball until FirstStopTime. He also receives the
            // DirectCatch value, and a forced reach-before-ball catch from CatchStartTime to
            // CatchTime is queued as the follow-up when the return fails.
            GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING, Vector3.zero, fencePlay.FirstStopTime, DEFENSE_ACTION.eDR_NONE);
            GetDefensePlayer(CatchPlayerPosition).AddValueDelegate(DefenseValueType.FensePlayDirect, fencePlay.DirectCatch);
            //返球失敗時の次動作設定
            GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL, ballCatchPosition, fencePlay.CatchStartTime, fencePlay.CatchTime, DEFENSE_ACTION_BASE.None);
            // For a fence play the team's target time is the fence CatchTime, not the ground time
            // set earlier.
            CatchTargetTime = fencePlay.CatchTime;
        }
        #endregion

    }
    /// <summary>
    /// 野手捕球者選択
    /// </summary>
    /// <param name="Dic">内野の場合は内野のみの辞書(高を除く)、外野の場合は外野のみの辞書</param>
    /// <param name="Ball"></param>
    /// <returns></returns>
    private E_PLAYER_POSITION CalcBestFlyCatcher(Dictionary<E_PLAYER_POSITION, float> Dic, BallPhysics Ball)
    {
        // Returns the position of the fielder who should take a fly. Each entry's value is the
        // time the ball is at that player's catch point. Reach time is measured from the player's
        // current position to the ball's ground point at that time, and the lowest reach time
        // wins, with pitcher yield rules. Returns ePP_NONE when Dic is empty or every entry is
        // skipped.
        E_PLAYER_POSITION bestPlayer = E_PLAYER_POSITION.ePP_NONE;

        if (Dic.Count > 0)
        {

            bool bIsTimeOver = false;
            float minTime = float.MaxValue;
            float minDist = float.MaxValue;

            foreach (E_PLAYER_POSITION player in Dic.Keys)
            {
                bool bIsTimeOverPlayer = false;
                float paramtime;
                Dic.TryGetValue(player, out paramtime);
                Vector3 ballPos = Ball.GetPosition(paramtime);
                ballPos.y = 0;
                float dist = Vector3.Distance(GetDefensePlayer(player).Position, ballPos);
                float reachTime = GetDefensePlayer(player).Calc_ReachTime_WithAccelerate(dist, -1f, -1f);
                // Reach time for stopping 2 units short of the ball point, used only for the
                // spare-time test below.
                float limitReachTime = GetDefensePlayer(player).Calc_ReachTime_WithAccelerate(dist - 2f, -1f, -1f);

                // An infielder is dropped when the ball lands farther from the origin than
                // Infielder_Distance_Limit and any outfielder is in the candidates, so outfielders
                // handle deep flies.
                if (Match.Utility.IsInFielder(player) && Vector3.Distance(Vector3.zero, ballPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                {
                    if (Dic.ContainsKey(E_PLAYER_POSITION.ePP_LF) || Dic.ContainsKey(E_PLAYER_POSITION.ePP_RF) || Dic.ContainsKey(E_PLAYER_POSITION.ePP_CF))
                    {
                        continue;
                    }
                }

                // Already within 2 units: dist - 2 would be negative, so the full reach time is
                // used instead.
                if (dist < 2f)
                {
                    limitReachTime = reachTime;
                }

                // The player has spare time when he gets within 2 units more than one second
                // before the ball arrives. Example: paramtime 4.0, limitReachTime 2.5: 3.0 > 2.5,
                // so it is marked.
                if (paramtime - 1.0f > limitReachTime)//余裕持ち
                {
                    bIsTimeOverPlayer = true;
                }

                // The pitcher as challenger: with no leader yet he falls through to the plain
                // comparison below. He is skipped if the leader reaches as fast or faster. If
                // faster and within Infield_Fly_Pitcher_Dist he takes it at once. Otherwise he is
                // skipped unless he beats the leader by more than Infield_Fly_Pitcher_Yield and
                // the leader has no spare time, in which case the plain comparison gives it to
                // him.
                if (player == E_PLAYER_POSITION.ePP_P)
                {
                    if (bestPlayer != E_PLAYER_POSITION.ePP_NONE)
                    {
                        if (minTime <= reachTime)
                            continue;
                        else if (minTime > reachTime)
                        {
                            if (dist < DefenseConst_No_TBL.Infield_Fly_Pitcher_Dist)
                            {
                                minTime = reachTime;
                                minDist = dist;
                                bIsTimeOver = bIsTimeOverPlayer;
                                bestPlayer = player;
                                continue;
                            }
                            else if (minTime <= reachTime + DefenseConst_No_TBL.Infield_Fly_Pitcher_Yield)
                                continue;
                            else if (bIsTimeOver)
                                continue;
                        }
                    }
                }
                else if (bestPlayer == E_PLAYER_POSITION.ePP_P)
                {
                    // With the pitcher leading: a fielder at least as fast takes over. If the
                    // pitcher is within Infield_Fly_Pitcher_Dist he keeps it. Otherwise a fielder
                    // no slower than the pitcher by more than the yield, or one with spare time,
                    // takes over. Any other case reaches the plain comparison, which cannot pass
                    // because reachTime > minTime.
                    if (reachTime <= minTime)
                    {
                        minTime = reachTime;
                        minDist = dist;
                        bIsTimeOver = bIsTimeOverPlayer;
                        bestPlayer = player;
                        continue;
                    }
                    else if (minDist < DefenseConst_No_TBL.Infield_Fly_Pitcher_Dist)
                        continue;
                    else if (reachTime <= minTime + DefenseConst_No_TBL.Infield_Fly_Pitcher_Yield)
                    {
                        minTime = reachTime;
                        minDist = dist;
                        bIsTimeOver = bIsTimeOverPlayer;
                        bestPlayer = player;
                        continue;
                    }
                    else if (bIsTimeOverPlayer)
                    {
                        minTime = reachTime;
                        minDist = dist;
                        bIsTimeOver = bIsTimeOverPlayer;
                        bestPlayer = player;
                        continue;
                    }
                }

                // Plain comparison: strictly lower reach time wins, so the earlier-enumerated
                // player keeps a tie.
                if (reachTime < minTime)
                {
                    minTime = reachTime;
                    minDist = dist;
                    bIsTimeOver = bIsTimeOverPlayer;
                    bestPlayer = player;
                }
            }

        }

        return bestPlayer;
    }
    /// <summary>
    /// エラーのボール軌道を作成
    /// </summary>
    /// <param name="Ball"></param>
    /// <param name="fErrorTime"></param>
    public void CreateAfterError_Ball(BallPhysics Ball, float fErrorTime, float fLH, float fLR, float force)
    {
        // Rebuilds the ball's path after an error at fErrorTime, using new vertical and horizontal
        // angles (fLH, fLR) and a new force. If the error falls in a bounce segment, that segment
        // is cut at the error and every later bounce slot is refilled, then the roll slots. If it
        // falls in a roll segment, the later roll slots are refilled. The ball's live time is
        // advanced segment by segment so it ends at the new path's end.
        int nImpactNo;

        // nImpactNo receives the index of the bounce segment that contains fErrorTime.
        if (Ball.IsBounce(fErrorTime, out nImpactNo))
        {
            // Live time and the current segment's end are pulled back to the error, so the new
            // segments start exactly there.
            Ball.SetLiveTime(fErrorTime);
            BallBounceItem capBound = Ball.GetBallBounceItem(nImpactNo);
            capBound.SetEndTime(fErrorTime);
            Vector3 startPos;
            float mass;

            startPos = Ball.GetPosition(fErrorTime);
            mass = Ball.GetMass();
            float lh = fLH;
            float lr = fLR;
            float impactforce = PhysicsUtil.ConvertForce(force);
            // This initial direction only reaches the roll loop if no bounce slots remain after
            // nImpactNo; otherwise each bounce replaces it.
            Quaternion rotate = Quaternion.LookRotation(Vector3.back);

            //エラー時点から最大値までのボールバウンド情報を作成する
            for (int i = nImpactNo + 1; i < PhysicsUtil.cfBallImpactCount; i++)
            {
                //ボール情報を所得する
                BallBounceItem capBallBound = Ball.GetBallBounceItem(i);
                // Every bounce slot after the cut one is overwritten up to cfBallImpactCount, each
                // starting where the previous one hit.
                capBallBound.Initialize();
                //接地判定
                bool isAir = (Match.Utility.IsFloor(startPos) == false);
                //初期化
                capBallBound.Initialize();
                //重さを設定
                capBallBound.SetMass(mass);
                // The first new bounce uses the given error angles; each later one uses the angles
                // the previous bounce left at its impact.
                capBallBound.SetLHDegree(lh);
                capBallBound.SetLRDegree(lr);
                capBallBound.SetRotate(Quaternion.Euler(0, lr, 0));
                capBallBound.SetStartPos(startPos);
                // Each bounce starts at the running live time, which the step below advances by
                // that bounce's impact time.
                capBallBound.SetStartTime(Ball.GetLiveTime());
                capBallBound.AddForce(impactforce, true, false, i);

                //次のボール情報計算用の値を取得する(エラーが原因で、速い球の方が余分にボールがバウンドしてしまうため
                lr = capBallBound.GetImpactLRDegree();
                // Angles carried to the next bounce come from this bounce's impact.
                lh = capBallBound.GetImpactLHDegree();

                //次のボール情報計算用の値を取得する
                startPos = capBallBound.GetImpactPos();
                rotate = Quaternion.Euler(0f, lr, 0f);
                Ball.SetLiveTime(Ball.GetLiveTime() + capBallBound.GetImpactTime());
                //地上付けたし(バウンド回数)
                if (i < (PhysicsUtil.cfBallImpactCount - 1))
                {
                    // Force is reduced only between bounces, not after the last slot. A no-bound
                    // throw is scaled by cfThrowFirstBound. If this bounce started off the floor,
                    // force is only held to a minimum of 0.2. Otherwise it is reduced by
                    // CalcAttenValue for the surface hit; a surface not listed leaves the force
                    // unchanged.
                    if (capBallBound.m_bIsThrowNoBoundBall == true)
                    {
                        impactforce *= PhysicsUtil.cfThrowFirstBound;
                    }
                    else
                    {
                        if (isAir == true)
                        {
                            if (impactforce < 0.2f)
                            {
                                impactforce = 0.2f;
                            }
                        }
                        else
                        {
                            switch (capBallBound.GetImapctMeshAttribute())
                            {
                                case MeshAttribute.NN_Normal:
                                case MeshAttribute.HR_HomerunChecker:
                                case MeshAttribute.Max:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundNormal);
                                    break;
                                case MeshAttribute.IR_WireMesh:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundWire);
                                    break;
                                case MeshAttribute.HD_Cement:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundCement);
                                    break;
                                case MeshAttribute.HD_Stand:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundStand);
                                    break;
                                case MeshAttribute.FS_Fence:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundFence);
                                    break;
                                case MeshAttribute.WB_Web:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundWeb);
                                    break;
                                case MeshAttribute.MD_Mound:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundMound);
                                    break;
                                // Stadium hits use the same coefficient as the web surface.
                                case MeshAttribute.OT_Stadium:
                                    impactforce *= Ball.CalcAttenValue(lh, PhysicsUtil.cfBoundWeb);
                                    break;
                            }
                        }
                    }
                }
            }
            // Rolling continues from the last bounce's impact point, time and force; the
            // deceleration is set equal to the force.
            for (int i = 0; i < PhysicsUtil.cfBallRollCount; i++)
            {
                BallRollItem capBallRoll = Ball.GetBallRollItem(i);

                //ボール情報を所得する
                //初期化
                capBallRoll.Initialize();
                //重さを設定
                capBallRoll.SetMass(mass);
                //方向を設定
                capBallRoll.SetRotate(rotate);
                //折り返し点を設定
                capBallRoll.SetStartPos(startPos);
                //折り返し時刻を設定
                capBallRoll.SetStartTime(Ball.GetLiveTime());
                //減速力を設定
                capBallRoll.SetAcceleration(-1f * impactforce);
                //折り返し方向を設定(ベクトルを直接指定した軌道計算を行う
                capBallRoll.SetLRDegree(lr);
                //転がり開始
                bool cbRun = capBallRoll.AddConvertForce(impactforce);

                //ボールの停止判定
                if (cbRun == false)
                {
                    // The ball stops within this segment; the remaining roll slots are left as
                    // they are.
                    break;
                }

                //次のボール情報計算用の値を取得する
                lr = capBallRoll.GetImpactLRDegree();
                startPos = capBallRoll.GetImpactPos();
                impactforce = capBallRoll.GetImpactForce();
                rotate = Quaternion.Euler(0, lr, 0);
                Ball.SetLiveTime(Ball.GetLiveTime() + capBallRoll.GetImpactTime());


                // No collision means the roll ended in the open, so no more segments are needed. A
                // collision continues the roll with the force scaled by the fence factor (fence or
                // web) or the normal factor.
                if (!capBallRoll.GetCollision())
                {
                    break;
                }
                else
                {
                    MeshAttribute attr = capBallRoll.GetImpactMeshAttribute();
                    if (attr == MeshAttribute.FS_Fence || attr == MeshAttribute.WB_Web)
                    {
                        impactforce *= PhysicsUtil.cfRollingFence;
                    }
                    else
                    {
                        impactforce *= PhysicsUtil.cfRollingNormal;
                    }
                }

            }
        }
        // Roll case: nImpactNo is now the index of the roll segment that contains fErrorTime, and
        // only the later roll slots are rebuilt.
        if (Ball.IsRoll(fErrorTime, out nImpactNo))
        {
            Ball.SetLiveTime(fErrorTime);
            BallRollItem capRoll = Ball.GetBallRollItem(nImpactNo);
            capRoll.SetEndTime(fErrorTime);
            Vector3 startPos;
            float mass;

            startPos = Ball.GetPosition(fErrorTime);
            mass = Ball.GetMass();
            float lh = fLH;
            float lr = fLR;
            float impactforce = PhysicsUtil.ConvertForce(force);
            // Here the starting direction is taken from fLR, unlike the bounce case, which starts
            // from a fixed back-facing rotation.
            Quaternion rotate = Quaternion.Euler(0, lr, 0);

            //エラー時点から最大値までのボールバウンド情報を作成する
            for (int i = nImpactNo + 1; i < PhysicsUtil.cfBallRollCount; i++)
            {
                // Slots are filled from the one after the cut segment up to cfBallRollCount.
                BallRollItem capBallRoll = Ball.GetBallRollItem(i);

                //ボール情報を所得する
                //初期化
                capBallRoll.Initialize();
                //重さを設定
                capBallRoll.SetMass(mass);
                //方向を設定
                capBallRoll.SetRotate(rotate);
                //折り返し点を設定
                capBallRoll.SetStartPos(startPos);
                //折り返し時刻を設定
                capBallRoll.SetStartTime(Ball.GetLiveTime());
                //減速力を設定
                capBallRoll.SetAcceleration(-1f * impactforce);
                //折り返し方向を設定(ベクトルを直接指定した軌道計算を行う
                capBallRoll.SetLRDegree(lr);

                //転がり開始
                bool cbRun = capBallRoll.AddConvertForce(impactforce);

                //ボールの停止判定
                if (cbRun == false)
                {
                    break;
                }

                //次のボール情報計算用の値を取得する
                lr = capBallRoll.GetImpactLRDegree();
                startPos = capBallRoll.GetImpactPos();
                impactforce = capBallRoll.GetImpactForce();
                rotate = Quaternion.Euler(0, lr, 0);
                // Live time is set to the segment's end time here, whereas the bounce-case roll
                // loop adds the impact time to the running total.
                Ball.SetLiveTime(capBallRoll.GetEndTime());


                if (!capBallRoll.GetCollision())
                {
                    break;
                }
                else
                {
                    MeshAttribute attr = capBallRoll.GetImpactMeshAttribute();
                    if (attr == MeshAttribute.FS_Fence || attr == MeshAttribute.WB_Web)
                    {
                        impactforce *= PhysicsUtil.cfRollingFence;
                    }
                    else
                    {
                        impactforce *= PhysicsUtil.cfRollingNormal;
                    }
                }

            }
        }
    }
    /// <summary>
    /// 高フライ用守備シナリオを作成
    /// </summary>
    /// <param name="ErrorPlayer"></param>
    /// <param name="Ball"></param>
    /// <param name="fErrorTime"></param>
    public void MakeDefenseSenario_DropFlyBall(E_PLAYER_POSITION ErrorPlayer, BallPhysics Ball, float fErrorTime)
    {
        // Handles a dropped fly: the error player and time are recorded first, because the
        // reselection and the muffed-ball build below read them. The catch time is then computed
        // for the reselected catcher, starting Fumble_Delay after the error, on the newly built
        // ball.
        CatchErrorPlayerPosition = ErrorPlayer;
        CatchErrorTargetTime = fErrorTime;

        //フライキャッチャー再選択
        Setting_AfterCatchPlayerSelect(true);

        CreateMufBall();
        float catchTime = CheckBackupTime(Ball, CatchPlayerPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, GetDefensePlayer(CatchPlayerPosition).TargetPosition);
        CatchTargetTime = catchTime;
        //エラー後の捕球動作設定
        GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime, DEFENSE_ACTION_BASE.None);

        // A dropped fly is always classed as a short outfield hit, and MufPlay marks the play as a
        // muff.
        HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
        MufPlay = true;
    }
    /// <summary>
    /// エラーが発生した時の守備シナリオを作成する
    /// </summary>
    /// <param name="catchAction"></param>
    /// <param name="errorAction"></param>
    public void Receive_Error_DefenseSenario(DEFENSE_ACTION catchAction, DEFENSE_ACTION errorAction)
    {
        // Applies an error action that has been received. It reads CatchErrorPlayerPosition,
        // CatchPlayerPosition, CatchErrorTargetTime and BallCatchTargetPosition as set earlier,
        // and does nothing without ball physics.
        BallPhysics Ball = ballMgr.ballPhysics;
        if (Ball == null)
        {
            return;
        }

        DefenseAI errorDefenseAI = GetDefensePlayer(CatchErrorPlayerPosition);
        DefenseAI catchDefenseAI = GetDefensePlayer(CatchPlayerPosition);

        Vector3 ballErrorPosition = Ball.GetPosition(CatchErrorTargetTime);
        ballErrorPosition.y = 0;

        //トンネル処理
        if (errorAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
        {
            // When the tunnelling player is the registered fumbler, the full fumble path runs: new
            // fumble ball, then follow-up actions for all fielders.
            if (CatchErrorPlayerPosition == FumblePlayer)
            {
                FumblePlay = true;
                errorDefenseAI.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, ballErrorPosition, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
                CreateFumbleBall();
                SettingAfterFumbleBall();
            }
            else
            {
                // Otherwise the error player tunnels and gets detail type 1, and the chosen
                // catcher goes for the ball with catchAction. After reselection the error player
                // resumes his queued NextAction Tunnel_Delay after the error, at his own base.
                errorDefenseAI.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, ballErrorPosition, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);

                errorDefenseAI.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);
                catchDefenseAI.SetAction(catchAction, BallCatchTargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
                Setting_AfterCatchPlayerSelect(true);

                errorDefenseAI.ForceNextAction(errorDefenseAI.NextAction, Vector3.zero, CatchErrorTargetTime + DefenseConst_No_TBL.Tunnel_Delay, -1f, errorDefenseAI.MyBase);

            }
        }
        else if (errorAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
        {
            // For a muffed fly the catcher is briefly switched to the error player so that the
            // reselection runs from his point of view. It is then restored before the muffed ball
            // is built and the original catcher is sent after it from the error time.
            errorDefenseAI.SetAction(DEFENSE_ACTION.eDR_MUF_FLY_BALL, ballErrorPosition, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
            E_PLAYER_POSITION tmpPos = CatchPlayerPosition;
            CatchPlayerPosition = CatchErrorPlayerPosition;
            Setting_AfterCatchPlayerSelect(true);
            CatchPlayerPosition = tmpPos;
            CreateMufBall();
            MufPlay = true;
            GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime, CatchTargetTime, DEFENSE_ACTION_BASE.None);

        }
    }
    /// <summary>
    /// 後逸設定
    /// </summary>
    private void SettingAfterFumbleBall()
    {
        // Sets follow-up actions after a fumble. An infield fumbler is handled here; an outfield
        // fumbler is handled in the else branch. The catcher always goes for
        // BallCatchTargetPosition by CatchTargetTime, and his start is delayed by Fumble_Delay
        // only when he is the fumbler himself, since he must first recover.
        if (Match.Utility.IsInFielder(FumblePlayer))
        {
            if (FumblePlayer == CatchPlayerPosition)
            {
                GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime, DEFENSE_ACTION_BASE.None);
            }
            else
            {
                GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime, CatchTargetTime, DEFENSE_ACTION_BASE.None);
            }

            // When another fielder takes the ball, the fumbler's role depends on who that is: an
            // infield catcher leaves him to cover or follow, and an outfield catcher turns him
            // into the relay man (detail type 1).
            if (CatchPlayerPosition != FumblePlayer)
            {
                if (Match.Utility.IsInFielder(CatchPlayerPosition))
                {
                    GetDefensePlayer(FumblePlayer).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 0);

                    // If the new infield catcher had been rushing to cover a base, the pitcher
                    // takes over that base by copying the catcher's ActionBase. A fumbler other
                    // than the pitcher then follows the ball; if the pitcher is the fumbler, his
                    // cover starts only after Fumble_Delay.
                    if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER)
                    {
                        if (FumblePlayer != E_PLAYER_POSITION.ePP_P)
                        {
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).MyBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ActionBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                            GetDefensePlayer(FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime, DEFENSE_ACTION_BASE.None);
                        }
                        else
                        {
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).MyBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ActionBase = GetDefensePlayer(CatchPlayerPosition).ActionBase;
                            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, -1f, DEFENSE_ACTION_BASE.None);
                        }

                    }
                    else
                    {
                        GetDefensePlayer(FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime, DEFENSE_ACTION_BASE.None);
                    }

                }
                else
                {
                    GetDefensePlayer(FumblePlayer).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);

                    GetDefensePlayer(FumblePlayer).MyBase = DEFENSE_ACTION_BASE.Relay;
                    GetDefensePlayer(FumblePlayer).ActionBase = DEFENSE_ACTION_BASE.Relay;

                    GetDefensePlayer(FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_RELAY, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime, DEFENSE_ACTION_BASE.None);
                }
            }

            float tSpinTime = CatchTargetTime;
            Vector3 ballCatchPosition = BallCatchTargetPosition;
            // Every outfielder except the catcher is queued to follow the ball to the catch point
            // by the catch time.
            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_LF)
            {
                GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, ballCatchPosition, tSpinTime, false);
            }
            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_CF)
            {
                GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, ballCatchPosition, tSpinTime, false);
            }
            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_RF)
            {
                GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, ballCatchPosition, tSpinTime, false);
            }

            // The final catcher is also recorded for judging the play.
            m_CatchPlayer_ForJudge = CatchPlayerPosition;
        }
        else
        {
            // Outfield fumble: the fumbler, if still the catcher, restarts after Fumble_Delay; any
            // other catcher starts at once.
            if (Match.Utility.IsInFielder(FumblePlayer) == false)
            {
                if (CatchPlayerPosition == FumblePlayer)
                {
                    GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, CatchTargetTime, DEFENSE_ACTION_BASE.None);
                }
                else
                {
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, BallCatchTargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
                }

                Vector3 pos = BallCatchTargetPosition;
                pos.y = 0f;

                // Hit length is measured from base 2's position to the catch point on the ground.
                // Example: a distance greater than Long_Hit_Dist gives OutfieldHit_Long; otherwise
                // it is OutfieldHit_Short.
                float orgDistance = Vector3.Distance(Match.Utility.GetBasePos(2), pos);
                if (orgDistance > DefenseConst_No_TBL.Long_Hit_Dist)
                {
                    HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Long;
                }
                else
                {
                    HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
                }

                // Failed-dive records are cleared before reselection so earlier failures do not
                // exclude anyone from the new chase.
                DivingCatch_Fail_Dictionary.Clear();
                Setting_AfterCatchPlayerSelect(true);
            }
        }
    }
    /// <summary>
    /// ファンブルシナリオを作成する
    /// </summary>
    /// <param name="ErrorPlayer"></param>
    /// <param name="Ball"></param>
    /// <param name="fErrorTime"></param>
    public void MakeDefenseSenario_FumbleBall(E_PLAYER_POSITION ErrorPlayer, BallPhysics Ball, float fErrorTime)
    {
        // Sets up a fumble. CatchErrorTargetTime must already hold the error time, because the
        // fumbler's own recovery time is measured from it plus Fumble_Delay. The fumbler starts as
        // catcher, and other fielders replace him if their backup time on the new fumble ball is
        // shorter.
        FumblePlay = true;
        FumblePlayer = ErrorPlayer;
        E_PLAYER_POSITION tmpCatchPlayerPos = ErrorPlayer;

        CreateFumbleBall();
        float orgCatchTime = CheckBackupTime(Ball, tmpCatchPlayerPos, CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, GetDefensePlayer(tmpCatchPlayerPos).TargetPosition);

        if (Match.GameUtil.IsInFielder(tmpCatchPlayerPos))
        {
            CatchPlayerPosition = tmpCatchPlayerPos;
            CatchTargetTime = orgCatchTime;

            //捕球者をエラーボールの位置で再設定
            for (E_PLAYER_POSITION player = E_PLAYER_POSITION.ePP_P; player <= E_PLAYER_POSITION.ePP_RF; player++)
            {
                if (player == E_PLAYER_POSITION.ePP_C)
                    continue;

                if (player == tmpCatchPlayerPos)
                    continue;

                DefenseAI defenseAI = GetDefensePlayer(player);

                float dist = defenseAI.Calc_ReachDist_WithAccelerate(fErrorTime, -1f);
                float distOrg = Vector3.Distance(defenseAI.TargetPosition, defenseAI.OrigPosition);

                if (dist > distOrg)
                    dist = distOrg;

                // If TargetPosition equals OrigPosition, Unity's Normalize gives a zero vector and
                // the distance cap is zero, so the start point is OrigPosition.
                Vector3 V02 = defenseAI.TargetPosition - defenseAI.OrigPosition;

                Vector3 newTargetPos = Vector3.Normalize(V02) * dist + defenseAI.OrigPosition;

                float newCatchTime = CheckBackupTime(Ball, player, fErrorTime, newTargetPos);

                // Replacing the fumbler needs a lead greater than Fumble_Orig_Catch_Time_Diff;
                // after that, any strictly faster player replaces the current one. Example:
                // fumbler 3.0, margin 0.5: SS 2.7 gives 3.2, no change; SS 2.4 gives 2.9 < 3.0, SS
                // takes it.
                if (newCatchTime < CatchTargetTime)
                {
                    if (CatchPlayerPosition == tmpCatchPlayerPos)
                    {
                        if (newCatchTime + (DefenseConst_No_TBL.Fumble_Orig_Catch_Time_Diff) < CatchTargetTime)
                        {
                            CatchPlayerPosition = player;
                            CatchTargetTime = newCatchTime;
                        }
                    }
                    else
                    {
                        CatchPlayerPosition = player;
                        CatchTargetTime = newCatchTime;
                    }
                }
            }

            SettingAfterFumbleBall();
        }
        else
        {
            CatchPlayerPosition = tmpCatchPlayerPos;
            CatchTargetTime = orgCatchTime;

            //捕球者をエラーボールの位置で再設定
            for (E_PLAYER_POSITION player = E_PLAYER_POSITION.ePP_LF; player <= E_PLAYER_POSITION.ePP_RF; player++)
            {
                if (player != tmpCatchPlayerPos)
                {
                    float newCatchTime = CheckBackupTime(Ball, player, fErrorTime, GetDefensePlayer(player).Position);

                    if (newCatchTime < CatchTargetTime)
                    {
                        CatchPlayerPosition = player;
                        CatchTargetTime = newCatchTime;
                    }
                }
            }

            SettingAfterFumbleBall();
        }
    }
}

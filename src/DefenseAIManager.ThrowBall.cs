/*
 * Decides and launches defensive throws once a fielder holds the ball. DecideThrowTarget picks a
 * destination base, or a relay, from the catching position and the state of the runners.
 * MakeDefenseSenario_ThrowBall turns that pick, or a user's base button, into one of four
 * outcomes: the fielder runs to the base himself, throws directly, throws while moving, or makes a
 * deliberate error throw. Button presses that arrive before the catch or the base arrival is
 * finished are parked in Reserved_ThrowTarget and replayed on a later call with no button. OnSteal
 * stages a steal, gives the catcher the ball and calls the throw logic itself, and each chosen
 * action is also sent over the match protocol in a network game.
 */
using System;
using Match;
using UnityEngine;

//====================================================================================//
// Description        : [Start] 수비 상황별 AI 본체
//====================================================================================//
public partial class DefenseAIManager
{
    //====================================================================================//
    // Description        : [Method] 송구 타겟 판정
    //====================================================================================//
    public DEFENSE_ACTION_BASE DecideThrowTarget(bool bForce = false)
    {
        // Unless forced, a user-controlled team with auto throw off gets no AI target, so only
        // button input drives its throws; OnSteal passes true to skip this guard.
        if (bForce == false
            && gameMgr.defenseTeam.isControl == true
            && gameMgr.defenseTeam.autoDefThrow == false)
        {
            return DEFENSE_ACTION_BASE.None;
        }

        // Positions outside the two case groups, such as none, fall through the switch and return
        // None.
        DEFENSE_ACTION_BASE DecideBase = DEFENSE_ACTION_BASE.None;
        switch (CatchPlayerPosition)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
                // Infield catch: start from the best target for this catcher, then refine it
                // through the checks below in order.
                DecideBase = CalcBestThrowTarget(CatchPlayerPosition);
                // Description : 강제 진루나 장타 상황 페이크 상황 던지지 않는다
                if (CheckLeadRunnerFakeRunning(DecideBase) == true)
                {
                    return DEFENSE_ACTION_BASE.None;
                }
                // A ball received from the pitcher (the steal setup) replaces the best target with
                // one that is thrown even when no out looks possible, so the catcher tries to
                // throw on a steal.
                if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall) // 투수가 던진 공이면
                {
                    DecideBase = _CalcThrowTarget_EvenCantOut(); // 무조건 송구..
                }

                // Description : 아웃 놓칠 가능성이 없다면 계산 다시.
                if (DecideBase == DEFENSE_ACTION_BASE.None)
                {
                    // This second pass runs only when every earlier step left no target.
                    DecideBase = _CalcThrowTarget_TightTarget();
                }

                // 땅볼 송구시의 포지션의 타겟이 1루일 경우 앞에 러너가 없으면 다른 곳으로 송구를 한다.
                if (GetDefensePlayer(CatchPlayerPosition).ActionBase == DEFENSE_ACTION_BASE.Relay &&
                    DecideBase == DEFENSE_ACTION_BASE.Base1)
                {
                    // A fielder whose own role is Relay may throw to first only when the runner
                    // ahead of that base is returning to first; any other run state, or no such
                    // runner, cancels the throw.
                    PlayerAIAttack BaseAheadRunner = GetBaseAheadRunner(DecideBase);
                    if (BaseAheadRunner != null)
                    {
                        if (BaseAheadRunner.m_Player.runState != E_RUN_STATE.Return1B)
                        {
                            DecideBase = DEFENSE_ACTION_BASE.None;
                        }
                    }
                    else
                    {
                        DecideBase = DEFENSE_ACTION_BASE.None;
                    }
                }

                break;
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:

                // Description : 러너가 없고 타자가 아웃이면 1/3 확률로 베이스 커버
                if (playerMgr.GetAliveRunnerCount() == 0 &&
                    playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER).isOut == true)
                {
                    // Range(0f, 3f) exceeds 1 over two thirds of its span, so Reaction_Base_Cover
                    // is picked about one time in three and None otherwise.
                    DecideBase = UnityEngine.Random.Range(0f, 3f) > 1f ? DEFENSE_ACTION_BASE.None : DEFENSE_ACTION_BASE.Reaction_Base_Cover;
                }
                else // Description : 장내에 살아남은 러너가 있는 상황
                {
                    DecideBase = CalcBestThrowTarget(CatchPlayerPosition);

                    // 타겟이 없거나 1루면 계산 다시. 그래도 없으면 중계 송구
                    if (DecideBase == DEFENSE_ACTION_BASE.None || DecideBase == DEFENSE_ACTION_BASE.Base1)
                    {
                        // An outfielder whose best pick is nothing or first base retries with the
                        // tight-target calculation and, failing that, throws to the relay man
                        // rather than holding the ball.
                        DecideBase = _CalcThrowTarget_TightTarget();
                        if (DecideBase == DEFENSE_ACTION_BASE.None)
                        {
                            DecideBase = DEFENSE_ACTION_BASE.Relay;
                        }
                    }

                    // 땅볼 송구시의 포지션의 타겟이 1루일 경우 앞에 러너가 없으면 다른 곳으로 송구를 한다.
                    if (DecideBase == DEFENSE_ACTION_BASE.Base1)
                    {
                        // Same first-base rule as the infield branch, but an outfielder falls back
                        // to Relay instead of None, so an outfield catch with live runners leaves
                        // this branch with a target that is never None.
                        PlayerAIAttack BaseAheadRunner = GetBaseAheadRunner(DecideBase);
                        if (BaseAheadRunner != null)
                        {
                            if (BaseAheadRunner.m_Player.runState != E_RUN_STATE.Return1B)
                            {
                                DecideBase = DEFENSE_ACTION_BASE.Relay;
                            }
                        }
                        else
                        {
                            DecideBase = DEFENSE_ACTION_BASE.Relay;
                        }
                    }

                }
                break;
        }

        return DecideBase;
    }

    //====================================================================================//
    // Description        : [Method] 송구 처리 시나리오 
    //====================================================================================//
    public void MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE userButtonBase = DEFENSE_ACTION_BASE.None)
    {
        // 컨트롤하는 팀도 아니고 AI도 아니면 기본 송구를 하지 않는다.
        if (gameMgr.defenseTeam.isControl == false
            && gameMgr.defenseTeam.isAI == false)
        {
            // A team that is neither user-controlled nor AI gets no throw at all.
            return;
        }

        // With nobody holding the ball, a button press during a steal is stored; the replay branch
        // below consumes it when OnSteal later calls this method with None.
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
        {
            // Description : 공을 잡은 수비수가 없을 때 송구 버튼이 예약
            // 도루에서만 사용하는 Reserved_ThrowTarget.. 일단 도루에서만 처리
            if(gameInfo.isSteal)
                Reserved_ThrowTarget = userButtonBase;

            return;
        }

        // Description : 공을 잡은 포지션의 플레이어
        DefenseAI throwPlayer = GetDefensePlayer(CatchPlayerPosition);
        
        // Nothing can be thrown without a fielder object for the catching position.
        if (throwPlayer == null)
        {
            return;
        }

        // Description : 사용자 입력이면 체크해서 ㄱㄱ
        if (userButtonBase != DEFENSE_ACTION_BASE.None)
        {
            // A throw is already heading to a receiver: a different base pressed now is stored for
            // the follow-up instead of redirecting the ball, and pressing the base that receiver
            // already covers is ignored.
            if (ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE)
            {
                if (GetDefensePlayer(ThrowTargetPlayer).ActionBase != userButtonBase)
                {
                    Reserved_ThrowTarget = userButtonBase;
                }
                return;
            }
            else if (CatchType == BALL_CATCH_TYPE.BaseStep && !m_baseReachDone) // 아직 베이스 로드 도착이 안된 상황
            {
                if (throwPlayer.ActionBase != userButtonBase)
                {
                    Reserved_ThrowTarget = userButtonBase;
                }
                return;
            }
            else if (!BallCatchDone)
            {
                if (throwPlayer.ActionBase != userButtonBase)
                {
                    Reserved_ThrowTarget = userButtonBase;
                }
                return;
            }
            else if (throwPlayer.CurAction == DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW
                    || throwPlayer.ForcedNextAction == DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW)
            {
                // 이미 송구 중이니까 무시한다.
                return;
            }
            else if (throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_CATCH_THROW_BALL
                     && throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL
                     && throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL
                     && throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP
                     && throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT
                     && throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_TAG
                     && throwPlayer.GetDefenseAction() != DEFENSE_ACTION.eDR_NONE)
            {
                if (throwPlayer.ActionBase != userButtonBase)
                {
                    Reserved_ThrowTarget = userButtonBase;
                }
                return;
            }
            else if ((CatchType == BALL_CATCH_TYPE.BaseStep && !m_baseReachDone)
                     || (((CatchType == BALL_CATCH_TYPE.Hitball) || (CatchType == BALL_CATCH_TYPE.ThrowBall) || (CatchType == BALL_CATCH_TYPE.ThrowBall_Error)) && !BallCatchDone))
            {
                // 아직 처리할 수 없는 송구 입력은 예약된 송구 타겟으로 세팅해두고 나중에 처리한다.
                Reserved_ThrowTarget = userButtonBase;
                return;
            }
        }
        // In상황 땅볼 이후에 버튼이 입력
        else if (userButtonBase == DEFENSE_ACTION_BASE.None && Reserved_ThrowTarget != DEFENSE_ACTION_BASE.None)
        {
            // A call with no button replays a stored press once and clears it, so the same
            // reserved base is not used twice.
            userButtonBase = Reserved_ThrowTarget;
            Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;
        }

        // Cleared before the later early returns, so a call that ends without a throw leaves no
        // receiver recorded; OnSteal checks this to see whether a throw happened.
        ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

        DEFENSE_ACTION_BASE target = DEFENSE_ACTION_BASE.None;

        // Three outs end the half inning, so nothing is thrown.
        if( gameMgr.gameInfo.outCount >= 3 )
        {
            return;
        }

        // 잡힌 파울 플라이(FlyOut)는 살아 있는 공 : 잡은 야수가 송구한다 (외야수는 투수에게 돌려준다)
        if (gameMgr.gameInfo.isFoul && gameMgr.gameInfo.hitResult != HitResult.FlyOut)
        {
            // Any other foul ball is dead, so the method exits.
            return;
        }

        // A user team with auto throw off reaches the target logic only with a button, either
        // pressed now or replayed from the reservation.
        if (!gameMgr.defenseTeam.isAI)
        {
            if (gameMgr.defenseTeam.autoDefThrow == false)
            {
                if (userButtonBase == DEFENSE_ACTION_BASE.None)
                    return;
            }
        }

        #region 타겟 설정 및 다시 유브 보내기

        if (userButtonBase != DEFENSE_ACTION_BASE.None)
        {
            target = userButtonBase;

            // 유저가 자기 포지션에 해당하는 베이스를 눌렀다면 송구하지 않는다.
            // 잡고 대기 중일 때는 앞 주자가 있으면 송구한다.
            if (target == throwPlayer.ActionBase
                && target != DEFENSE_ACTION_BASE.Relay
                && throwPlayer.OnBaseCatch)
            {
                // Pressing the base one already stands on normally drops the target; a fielder
                // waiting after the catch keeps it only while a runner is heading to that base.
                if (throwPlayer.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
                {
                    PlayerAIAttack aheadRunner = GetBaseAheadRunner(userButtonBase);
                    if (aheadRunner == null)
                        target = DEFENSE_ACTION_BASE.None;
                }
                else
                {
                    target = DEFENSE_ACTION_BASE.None;
                }
            }
        }
        else
        {
            // The AI uses the same own-base rule without the waiting-state condition: its own base
            // stays the target only when a runner is heading there.
            target = DecideThrowTarget();
            if (target == throwPlayer.ActionBase
                && target != DEFENSE_ACTION_BASE.Relay)
            {
                if (GetBaseAheadRunner(target) == null)
                    target = DEFENSE_ACTION_BASE.None;
            }
        }


        // Outfield throws are adjusted for distance: a base beyond the fielder's direct-throw
        // limit becomes a relay, and a relay man who is very close, while the fielder is near the
        // infield, cancels the throw.
        if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_LF
            || CatchPlayerPosition == E_PLAYER_POSITION.ePP_CF
            || CatchPlayerPosition == E_PLAYER_POSITION.ePP_RF)
        {
            switch (target)
            {
                case DEFENSE_ACTION_BASE.Base1:
                case DEFENSE_ACTION_BASE.Base2:
                case DEFENSE_ACTION_BASE.Base3:
                case DEFENSE_ACTION_BASE.BaseH:
                    // Example: with a D_DirectThrowLimit of 60 and a fielder 75 units from the
                    // base, the base is saved in ActionBase and the target becomes Relay; the
                    // relay branch below reads that saved base, and BaseH makes it look for a home
                    // cutoff man.
                    float distTarget = Vector3.Distance(throwPlayer.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)target));
                    if (distTarget > throwPlayer.m_Player.playerStatus.GetStatus(Match.PlayerStatusType.D_DirectThrowLimit))
                    {
                        throwPlayer.ActionBase = target;
                        target = DEFENSE_ACTION_BASE.Relay;
                    }
                    break;

                case DEFENSE_ACTION_BASE.Relay:
                    E_PLAYER_POSITION findCutRole = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
                    if (findCutRole != E_PLAYER_POSITION.ePP_NONE)
                    {
                        DefenseAI RelayPlayer = GetDefensePlayer(findCutRole);
                        if (RelayPlayer != null)
                        {
                            float distRelayer = Vector3.Distance(throwPlayer.m_Player.GetFootStepPos_YZero(), RelayPlayer.m_Player.GetFootStepPos_YZero());
                            // When both distance checks pass the target becomes None, which the
                            // base branch further down turns into a return throw to the pitcher
                            // for this outfielder.
                            if (distRelayer <= DefenseConst_No_TBL.To_Realy_Throw_Min_Dist)
                            {
                                // Vector2.zero converts to the Vector3 origin, so this is the
                                // fielder's distance from the field origin.
                                if (Vector3.Distance(Vector2.zero, throwPlayer.m_Player.GetFootStepPos_YZero()) <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                                {
                                    target = DEFENSE_ACTION_BASE.None;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        // The default aim point is the base position; the relay and pitcher branches below replace
        // it with a player's position.
        Vector3 targetPosition = Utility.GetBasePos((int)target);

        // Description : 송구를 받는 포지션
        E_PLAYER_POSITION RecieveRole = E_PLAYER_POSITION.ePP_NONE;

        // Description : 송구 타겟 베이스가 포지션 송구일 경우
        if (target == DEFENSE_ACTION_BASE.Relay)
        {
            // An infielder relays only when his own role is Relay, forwarding to the home cutoff
            // man; otherwise no receiver exists and the method returns without a throw.
            if (throwPlayer.IsInFielder)
            {
                if (throwPlayer.MyBase == DEFENSE_ACTION_BASE.Relay)
                    RecieveRole = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN);
                else
                    RecieveRole = E_PLAYER_POSITION.ePP_NONE;
            }
            else
            {
                RecieveRole = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
                
                // For an outfielder whose stored base is home, a home cutoff man, if present,
                // takes the throw, and both the target and the fielder's ActionBase become CutMan.
                if( throwPlayer.ActionBase == DEFENSE_ACTION_BASE.BaseH )
                {
                    var role = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN);
                    if( role != E_PLAYER_POSITION.ePP_NONE )
                    {
                        throwPlayer.ActionBase = DEFENSE_ACTION_BASE.CutMan;
                        target = DEFENSE_ACTION_BASE.CutMan;
                        RecieveRole = role;
                    }
                }
            }

            // 중계할 야수가 없으면 외야수는 공을 투수에게 돌려준다 (IsEnableTurnEnd 가 기다리는 송구)
            if (RecieveRole == E_PLAYER_POSITION.ePP_NONE && !throwPlayer.IsInFielder)
                RecieveRole = E_PLAYER_POSITION.ePP_P;
            // Only infielders can reach this return, because outfielders were given the pitcher
            // just above.
            if (RecieveRole == E_PLAYER_POSITION.ePP_NONE)
            {
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                return;
            }

            // The receiver's destination is the aim point, so the ball meets him where he is
            // going; a stopped receiver is aimed at where he stands.
            targetPosition = GetDefensePlayer(RecieveRole).TargetPosition;
            if (GetDefensePlayer(RecieveRole).GetValueDelegate(DefenseValueType.Stop) == true)
            {
                targetPosition = GetDefensePlayer(RecieveRole).m_Player.GetFootStepPos_YZero();
            }
        }
        else
        { 
            // Base targets go to whoever covers that base.
            RecieveRole = FindBasePlayer(target);
            // 송구할 베이스가 없는 외야수도 공을 투수에게 돌려준다
            if ((target == DEFENSE_ACTION_BASE.None || RecieveRole == E_PLAYER_POSITION.ePP_NONE) && !throwPlayer.IsInFielder)
            {
                target = DEFENSE_ACTION_BASE.Relay;
                RecieveRole = E_PLAYER_POSITION.ePP_P;
                targetPosition = GetDefensePlayer(RecieveRole).m_Player.GetFootStepPos_YZero();
            }
        }

        // The throw logic needs a positive receiver who is not the catcher himself; otherwise a
        // set target makes the fielder run to the base at the end of the method.
        if (RecieveRole > 0 && RecieveRole != CatchPlayerPosition)
        {
            if (target != DEFENSE_ACTION_BASE.None)
            {
                // Description : 목적지에서 중계하는 사람의 거리
                float distRelayerToDest = Vector3.Distance(targetPosition, GetDefensePlayer(RecieveRole).m_Player.GetFootStepPos_YZero());
                // Description : 목적지에서 나한테의 거리
                float distDestToMe = Vector3.Distance(targetPosition, throwPlayer.Position);
                // Description : 목적지에서 중계하는 사람의 FullTime
                float relayFullTime = distRelayerToDest / GetDefensePlayer(RecieveRole).DefenseRunSpeed + CurTime;
                // 공을 잡고 서있는 상태라면.. 지연 타임은 없다
                float arriveDelayTime = 0f;
                // A fielder still in the hit-catch motion adds the time left until
                // HitCatchDelayTime, which is an absolute time, so he is not judged ready before
                // the motion ends.
                if (CatchType == BALL_CATCH_TYPE.Hitball &&
                    throwPlayer.GetValueDelegate(DefenseValueType.OnCatchMotion) == true)
                {
                    // 타구 잡은 공이면 잡고 넘어진 시간을 기다려준다
                    arriveDelayTime = throwPlayer.HitCatchDelayTime - CurTime;
                }

                // The self-cover delay is added in every case, then dropped to zero for a fielder
                // already waiting with the ball, who can move at once.
                arriveDelayTime += DefenseConst_No_TBL.Base_Self_Cover_Delay;

                if (throwPlayer.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
                {
                    arriveDelayTime = 0f;
                }

                // Description : 받는 수비가 베이스에 도착하는 시간보다 내가 먼저 도착할 수 있다면 직접 베이스로 간다.
                // 타구에 대한 판단 후 베이스로 이동하는 속도가 아주 약간 늦으니까 시간기준으로 판정한다.
                float meArriveFullTime = CurTime + distDestToMe / throwPlayer.DefenseRunSpeed + arriveDelayTime + DefenseConst_No_TBL.Base_Self_Cover_Check_Margin;

                // checkBackup becomes false when a runner heading to the target base is not in a
                // force-out state; the negated value passed below marks that case, which is the
                // same test that picks a tag for a moving throw.
                bool checkBackup = true;

                PlayerAIAttack aheadRunner = GetBaseAheadRunner(target);
                if (aheadRunner != null && !aheadRunner.isBaseCatchOutState)
                {
                    checkBackup = false;
                }

                // Self-cover rule: if the receiver is not already on the base and the catcher is
                // within 2 units of the aim point or would get there first, the catcher takes the
                // ball there himself. Example: 6 units at speed 6 is 1 second plus delay and
                // margin, against 10 units at speed 5, or 2 seconds, for the receiver; the catcher
                // covers when delay plus margin is under 1 second. Relay targets never take this
                // path.
                if (GetDefensePlayer(RecieveRole).GetDefenseAction() != DEFENSE_ACTION.eDR_ON_BASE
                    && (distDestToMe < 2f || meArriveFullTime < relayFullTime) && target != DEFENSE_ACTION_BASE.Relay)
                {
                    float runToBaseTime = distDestToMe / throwPlayer.DefenseRunSpeed + arriveDelayTime;

                    // BaseReachTargetTime is an absolute time on the CurTime clock.
                    BaseReachTargetTime = CurTime + runToBaseTime;

                    // 내가 먼저 도착할 수 있다 -> 그냥 내가 커버하고 처리하면 끝
                    Setup_Defender_RunTo_Base( CatchPlayerPosition, throwPlayer.Position, target, BaseReachTargetTime, arriveDelayTime, RecieveRole, !checkBackup );

                    // The same arguments are sent over the network so the peer sets up the same
                    // run.
                    if (gameMgr.isNetworkGame)
                        Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE( CatchPlayerPosition, throwPlayer.Position, target, BaseReachTargetTime, arriveDelayTime, RecieveRole, !checkBackup );
                }
                else
                {
                    Vector3 throwPosition;
                    float throwPower;
                    float throwAngle;
                    float throwFlyTime;
                    float throwArrivalTime;
                    float throwMotionEndTime;
                    bool bMirroring;
                    // Defaults for a throw whose motion does not override them.
                    float throwActionTime = DefenseConst_No_TBL.Normal_Throw_Action_Time;
                    float throwSpeed = throwPlayer.fThrowSpeed;

                    // 받는 수비가 중계 중이면 중계 송구로 바꾸고 원래 타겟은 예약해둔다
                    if (GetDefensePlayer(RecieveRole).GetDefenseAction() == DEFENSE_ACTION.eDR_RELAY && target != DEFENSE_ACTION_BASE.Relay)
                    {
                        // Only a user-controlled team keeps the original base for a later
                        // no-button call to replay; otherwise the base is dropped and the ball
                        // simply goes to the relay man.
                        if (gameMgr.defenseTeam.isControl)
                            Reserved_ThrowTarget = target;

                        target = DEFENSE_ACTION_BASE.Relay;
                    }

                    // Set before CalculateThrow, whose return value may replace RecieveRole;
                    // ThrowTargetPlayer keeps this value, and the throw setup and the network
                    // message use it.
                    ThrowTargetPlayer = RecieveRole;

                    // Description : 송구 시작 시간 계산
                    float throwStartTime = CurTime + DefenseConst_No_TBL.Default_Throw_Delay;
                    // By default the throw starts a fixed delay after now; a fielder still
                    // finishing a hit catch, or a ball from the pitcher, starts at
                    // HitCatchDelayTime instead.
                    if (CatchType == BALL_CATCH_TYPE.Hitball)
                    {
                        if (throwPlayer.GetValueDelegate(DefenseValueType.OnCatchMotion) == true)
                            throwStartTime = throwPlayer.HitCatchDelayTime;
                    }
                    else if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
                    {
                        throwStartTime = throwPlayer.HitCatchDelayTime;
                    }

                    // Simulation timing uses the catch delay time whenever it lies ahead of now; a
                    // past value falls back to the default delay after now.
                    if (SIMULATION_TIME_BASE == true)
                    {
                        throwStartTime = throwPlayer.HitCatchDelayTime;
                        if (throwStartTime < CurTime)
                            throwStartTime = CurTime + DefenseConst_No_TBL.Default_Throw_Delay;
                    }

                    // A nonzero motion code selects a special throw whose speed, arc and timing
                    // are adjusted by the code groups below; zero takes the basic throw branch.
                    throwPlayer.FastThrowMotion = ThrowCalculator.Decide_Throw_Motion_New(throwPlayer, target, targetPosition, throwStartTime);

                    float releaseHeight = 0f;
                    // Motion codes are grouped by a speed factor from the constants table, one
                    // each for the jump, knee, side and turn groups; the toss group keeps full
                    // speed and only sets a release height of 1.
                    if (throwPlayer.FastThrowMotion != 0)
                    {
                        float chooseSpeed = throwSpeed;
                        float throwHeight = DefenseConst_No_TBL.Default_Throw_Height;
                        switch (throwPlayer.FastThrowMotion)
                        {
                            case 1401:
                                chooseSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.BaseJump_Throw_Speed);
                                break;
                            case 1001:
                            case 1002:
                            case 1301:
                                chooseSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Knee_Throw_Speed);
                                break;
                            case 701:
                            case 401:
                            case 402:
                            case 501:
                            case 503:
                            case 1101:
                                chooseSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Side_Throw_Speed);
                                break;
                            case 703:
                            case 704:
                                chooseSpeed *= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Turn_Throw_Speed);
                                break;
                            case 602: // 토스
                            case 603:
                            case 604:
                            case 605:
                            case 606:
                            case 608:
                            case 609:
                            case 610:
                                releaseHeight = 1f;
                                break;
                            default:
                                break;
                        }

                        // Here CalculateThrow gets the default throw height; releaseHeight feeds
                        // only the toss and high-throw recalculations below.
                        RecieveRole = ( E_PLAYER_POSITION )DefenseAIUtility.CalculateThrow( CatchPlayerPosition, RecieveRole, targetPosition, chooseSpeed, throwHeight, out throwPosition, out throwPower, out throwAngle, out throwFlyTime, out throwArrivalTime, out bMirroring );

                        switch( throwPlayer.FastThrowMotion )
                        {
                            case 602: // 토스
                            case 603:
                            case 604:
                            case 605:
                            case 606:
                            case 608:
                            case 609:
                            case 610:
                                // Tosses replace the computed power and angle with an arc timed
                                // from distance: Lerp clamps dist / Toss_Dist_New to 0..1, so a
                                // toss at half that distance flies for the midpoint of the min and
                                // max times, and anything farther takes the max.
                                float dist = Vector3.Distance( targetPosition, throwPlayer.m_Player.GetFootStepPos_YZero() );
                                float flyTime = Mathf.Lerp( DefenseConst_No_TBL.Toss_Fly_Time_Min, DefenseConst_No_TBL.Toss_Fly_Time_Max, dist / DefenseConst_No_TBL.Toss_Dist_New );
                                PhysicsUtil.CalcDegreeAndVel_ByTime( releaseHeight, dist, flyTime, out throwPower, out throwAngle );
                                throwFlyTime = flyTime;
                                break;

                            // The high-throw codes fly for the fixed Easy_Throw_Ball_Reach_Time
                            // from release height 0 whatever the distance, and power and angle are
                            // derived from that time.
                            case 1201:
                            case 1202: // 높은 송구 적용
                                float dist2 = Vector3.Distance( targetPosition, throwPlayer.m_Player.GetFootStepPos_YZero() );
                                PhysicsUtil.CalcDegreeAndVel_ByTime( releaseHeight, dist2, DefenseConst_No_TBL.Easy_Throw_Ball_Reach_Time, out throwPower, out throwAngle );
                                throwFlyTime = DefenseConst_No_TBL.Easy_Throw_Ball_Reach_Time;
                                break;

                            default:
                                break;
                        }

                        // Description : 송구 시작 시간 보정
                        if (SIMULATION_TIME_BASE == true)
                            throwStartTime -= DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
                        else
                            switch( throwPlayer.FastThrowMotion )
                            {
                                // Outside simulation timing a toss starts at once, the listed
                                // side-arm and knee codes start earlier by Fast_Throw_Delay_Diff
                                // and all other codes by Normal_Throw_Delay_Diff; simulation
                                // timing always subtracts the normal difference.
                                case 602: // 토스
                                case 603:
                                case 604:
                                case 605:
                                case 606:
                                case 608:
                                case 609:
                                case 610:
                                    throwStartTime = CurTime;
                                    break;
                                case 501://사이드암
                                case 503:
                                case 701:
                                case 703:
                                case 1301: // 무릎스로
                                case 1302:
                                case 1101: // 사이드암 옆으로 던지기
                                case 1401: // 무릎스로
                                    throwStartTime -= DefenseConst_No_TBL.Fast_Throw_Delay_Diff;
                                    break;
                                default:
                                    throwStartTime -= DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
                                    break;
                            }

                        switch (throwPlayer.FastThrowMotion)
                        {
                            case 602: // 토스
                            case 603:
                            case 604:
                            case 605:
                            case 606:
                            case 608:
                            case 609:
                            case 610:
                                // The action time feeds the arrival check below; tosses and the
                                // long-distance code change it, every other code uses the normal
                                // value.
                                throwActionTime = DefenseConst_No_TBL.Toss_Action_Time;
                                break;
                            case 901://롱다이 장거리는 액션 타임 늘림.
                                throwActionTime = DefenseConst_No_TBL.Long_Dist_Throw_Action_Time;
                                break;
                            default:
                                throwActionTime = DefenseConst_No_TBL.Normal_Throw_Action_Time;
                                break;
                        }

                        // Description : 공이 도착하는 절대 시간 체크
                        throwMotionEndTime = throwArrivalTime;
                        // If the ball would arrive before start plus flight plus action, the
                        // motion ends at the start time. Example: start 1.0, fly 0.8 and action
                        // 0.4 sum to 2.2, so an arrival of 2.0 ends the motion at 1.0. In
                        // simulation timing an arrival of 3.0 instead moves the start to 3.0 − 0.8
                        // − 0.4 = 1.8, and the motion ends there.
                        if (throwArrivalTime < throwStartTime + throwFlyTime + throwActionTime || SIMULATION_TIME_BASE == true)
                        {
                            if (SIMULATION_TIME_BASE == true && throwArrivalTime > throwStartTime + throwFlyTime + throwActionTime)
                            {
                                throwStartTime = throwArrivalTime - throwFlyTime - throwActionTime;
                            }

                            throwMotionEndTime = throwStartTime;
                        }
                        // 공을 잡고서 모션을 취하고 나서 실제 도착하는 시간이 길 경우
                        else
                        {
                            // Description : 이동하며 송구하기
                            PlayerAIAttack aheadRunnerBase = GetBaseAheadRunner(target);
                            // A later arrival makes the fielder throw while moving; a successful
                            // calculation sets up that throw and returns, and a failed one falls
                            // through to the normal throw with the arrival time as the motion end.
                            bool bOk = CalculateMoveThrow(CatchPlayerPosition, RecieveRole, targetPosition, throwStartTime, aheadRunnerBase, out Vector3 vLandingPos, out float fLandingTime, out float fResultPower, out float fResultAngle);

                            if (bOk)
                            {
                                MOVE_CATCH_TYPE catchType = MOVE_CATCH_TYPE.Step;

                                // 앞 주자가 베이스 포스 아웃 상태가 아니면 태그
                                if (aheadRunnerBase != null && !aheadRunnerBase.isBaseCatchOutState)
                                    catchType = MOVE_CATCH_TYPE.Tag;

                                Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, target, vLandingPos, throwStartTime - CurTime, fLandingTime, fResultAngle, fResultPower, 
                                    catchType, bMirroring, THROW_ERROR_TYPE.none);

                                if (gameMgr.isNetworkGame)
                                    Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(CatchPlayerPosition, ThrowTargetPlayer, target, vLandingPos, throwStartTime - CurTime, fResultAngle, fResultPower, (byte)catchType, 0, fLandingTime, bMirroring);

                                return;
                            }
                        }
                    }
                    // Description : 기본 송구 동작인 경우..
                    else
                    {
                        // Basic throw: base speed, default height, and a motion end equal to the
                        // computed arrival time.
                        RecieveRole = (E_PLAYER_POSITION)DefenseAIUtility.CalculateThrow(CatchPlayerPosition, RecieveRole, targetPosition, throwSpeed, DefenseConst_No_TBL.Default_Throw_Height, out throwPosition, out throwPower, out throwAngle, out throwFlyTime, out throwArrivalTime, out bMirroring);
                        throwMotionEndTime = throwArrivalTime;
                    }

                    // Errors are judged only after the throw is computed, because the error
                    // scenario reuses its angle, power and timing.
                    bool bError = CheckThrowErrorPossible(throwPlayer, target, bMirroring);
                    if (bError == true)
                    {
                        // Description : 에러 타입
                        THROW_ERROR_TYPE errorType = THROW_ERROR_TYPE.none;
                        // Description : 저글 에러
                        float _juglePer = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.JUG_ERR_PROTAGE_MIN),
                                                             AIDefenseConstTBL.GetData(AIDefenseConstantsType.JUG_ERR_PROTAGE_MAX),
                                                             throwPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));

                        // Description : 송구 에러
                        float _throwErrorPer = 0f;
                        // Both chances scale between a table minimum and maximum by the thrower's
                        // C_Defense status; infield and outfield throws use separate ranges.
                        if (throwPlayer.IsInFielder)
                        {
                            _throwErrorPer = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELD_THR_ERR_PROTAGE_MIN),
                                                                AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELD_THR_ERR_PROTAGE_MAX),
                                                                throwPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
                        }
                        else
                        {
                            _throwErrorPer = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.OUTFIELD_THR_ERR_PROTAGE_MIN),
                                                                AIDefenseConstTBL.GetData(AIDefenseConstantsType.OUTFIELD_THR_ERR_PROTAGE_MAX),
                                                                throwPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
                        }

                        // Description : 각 확률 주사위
                        bool juglePer = UnityEngine.Random.Range(0f, 100f) < _juglePer;
                        // Each percentage is compared with a roll in 0..100, so a value of 5 means
                        // a 5% chance.
                        bool throwPer = UnityEngine.Random.Range(0f, 100f) < _throwErrorPer;

                        // Description : 잡은 후 일정 시간이 지나면 저글 실패.
                        if (CatchedTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.JUG_ERR_TIME_LIMIT) < CurTime)
                        {
                            // A juggle is possible only within JUG_ERR_TIME_LIMIT after the catch;
                            // later throws can only go wild.
                            Debug.LogFormat("저글링 취소입니다.");
                            juglePer = false;
                        }

                        // A juggle outranks a throwing error when both rolls succeed.
                        if (juglePer)
                        {
                            errorType = THROW_ERROR_TYPE.Juggle;
                        }
                        else if (throwPer)
                        {
                            // Range(0, 100) on ints yields 0..99, so 51..99 gives High and 0..50
                            // gives LeftRight.
                            errorType = UnityEngine.Random.Range(0, 100) > 50 ? THROW_ERROR_TYPE.High : THROW_ERROR_TYPE.LeftRight;
                        }

                        if (errorType != THROW_ERROR_TYPE.none)
                        {
                            // The start argument is the time until the motion ends, counted from
                            // now, which matches the delay the normal setup receives.
                            MakeDefenseSenario_ThrowError(errorType, this.CatchPlayerPosition, this.ThrowTargetPlayer, target, throwPosition, throwMotionEndTime - CurTime, throwAngle, throwPower);
                            return;
                        }
                    }

                    // Normal throw: the same relative delay, no landing time and no moving catch
                    // type.
                    Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, target, throwPosition, throwMotionEndTime - CurTime, 0f, throwAngle, throwPower, MOVE_CATCH_TYPE.None, bMirroring, THROW_ERROR_TYPE.none);
                    if (gameMgr.isNetworkGame)
                        Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(CatchPlayerPosition, ThrowTargetPlayer, target, throwPosition, throwMotionEndTime - CurTime, throwAngle, throwPower, (byte)MOVE_CATCH_TYPE.None, 0, 0f, bMirroring);
                }
            }
        }
        else if (target != DEFENSE_ACTION_BASE.None)
        {
            // The receiver is missing or is the catcher himself, so the fielder carries the ball
            // to the target base.
            Setting_RunTo_Base(throwPlayer, target);
        }
        #endregion
    }

    /// <summary>
    /// Returns true only when every guard passes: no forced advance, the team below its error cap,
    /// a base rather than a relay target, the mirroring flag off, no high-throw code, a throw along
    /// the runner's path, and a distance of at least Min_Throw_Error_Dist.
    /// </summary>
    private bool CheckThrowErrorPossible(DefenseAI ThrowPlayer, DEFENSE_ACTION_BASE TargetBase, bool bOpenBaseCatch)
    {
        // 강제 진루 상황일 때는 작동 안함..
        if (gameMgr.gameForce.isActive == true)
            return false;

        // 해당 팀이 최대 에러 횟수에 도달했으면 에러 X
        if (Utility.IsErrorMaxCount(ThrowPlayer.m_Player.isHomeTeam))
            return false;

        // 중계 플레이에는 작동 안함
        if (TargetBase == DEFENSE_ACTION_BASE.Relay)
            return false;

        // The caller passes its bMirroring result here, so a mirrored throw never errs.
        if (bOpenBaseCatch == true)
            return false;

        // 높은 송구에는 에러 X
        if (ThrowPlayer.FastThrowMotion == 1201 || ThrowPlayer.FastThrowMotion == 1202)
            return false;

        // 송구 방향이 러너가 지나가는 위치로 던지는 공인지 판정
        bool bCheckTight = ThrowCalculator.Calc_TightThrow(ThrowPlayer, TargetBase);
        // A throw that does not cross the runner's path cannot become an error.
        if( !bCheckTight )
            return false;

        // - Description : 해당 베이스와 수비포지션의 거리가 일정 수치 안에 있을 경우 송구 에러가 발생하지 않는다.
        if (Vector3.Distance(ThrowPlayer.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)TargetBase)) < DefenseConst_No_TBL.Min_Throw_Error_Dist)
            return false;
        
        return true;
    }
    //====================================================================================//
    // Description        : [Method] 송구 에러 처리 시나리오( 무조건 실패 시킨다 )
    //====================================================================================//
    private void MakeDefenseSenario_ThrowError(THROW_ERROR_TYPE errorType, E_PLAYER_POSITION throwPlayerRole,
        E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition, 
        float fThrowStartTime, float fThrowAngle, float fThrowSpeed)
    {
        // The receiver is pushed into fast cover without delay unless he is already on the base or
        // covering it.
        DefenseAI throwTargetPlayer = GetDefensePlayer(throwTargetRole);
        if (throwTargetPlayer.CurAction != DEFENSE_ACTION.eDR_ON_BASE && throwTargetPlayer.CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
            throwTargetPlayer.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero);

        // Description : 캐치 타입 701 선수는 저글링 에러 대신 송구 에러
        if (GetDefensePlayer(throwPlayerRole).CatchType == 701)
        {
            // A thrower with catch type 701 never juggles; the juggle becomes a High or LeftRight
            // error with the same 51..99 / 0..50 split.
            if (errorType == THROW_ERROR_TYPE.Juggle)
                errorType = UnityEngine.Random.Range(0, 100) > 50 ? THROW_ERROR_TYPE.High : THROW_ERROR_TYPE.LeftRight;
        }

        // Clearing FastThrowMotion gives the bad throw the default motion; only the juggle sets
        // its own code below.
        GetDefensePlayer(throwPlayerRole).FastThrowMotion = 0;
        // Description : 베이스까지 제대로 가는 송구를 했으나
        targetPosition = Utility.GetBasePos((int)targetBase);
        // The passed aim point is discarded and the base itself becomes the aim; LeftRight shifts
        // it 2 units along the throw line rotated by 90 degrees.
        if (errorType == THROW_ERROR_TYPE.LeftRight)
        {
            Vector3 dir = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(targetPosition - GetDefensePlayer(throwPlayerRole).m_Player.GetFootStepPos_YZero(), 90f));
            targetPosition += dir * 2f;
        }
        else if (errorType == THROW_ERROR_TYPE.High)
        {
            // High: asin of 4.905 × distance / (2 × speed²) gives an angle in radians, 57.29578
            // turns it into degrees, and sqrt(distance)/15 + 2.5 degrees is added. Example:
            // distance 25 and speed 25 give 0.0981, about 5.63 degrees, plus 2.83 for about 8.46
            // degrees.
            float distance = Vector3.Distance(GetDefensePlayer(throwPlayerRole).m_Player.GetFootStepPos_YZero(), targetPosition);

            float sinValue = (4.905f * distance) / (2f * fThrowSpeed * fThrowSpeed);
            float resultAni = Mathf.Asin(sinValue);
            fThrowAngle = resultAni * 57.29578f;

            fThrowAngle += Mathf.Sqrt(distance) / 15f + 2.5f;
        }
        else if (errorType == THROW_ERROR_TYPE.Juggle)
        {
            // Description : 저글 전용 모션 적용
            GetDefensePlayer(throwPlayerRole).FastThrowMotion = 1501;
        }

        // The setup reads the CatchPlayerPosition and ThrowTargetPlayer fields, which the shown
        // caller also passes as the role arguments; mirroring is off and the error type goes with
        // the throw.
        Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, targetBase, targetPosition, fThrowStartTime, 0f, fThrowAngle, fThrowSpeed, MOVE_CATCH_TYPE.None, false, errorType);

        if (gameMgr.isNetworkGame)
            Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(CatchPlayerPosition, ThrowTargetPlayer, targetBase, targetPosition, fThrowStartTime, fThrowAngle, fThrowSpeed, 0, (byte)errorType, 0f, false);
    }
    //====================================================================================//
    // Description        : [Start] 수비 상황별 시뮬레이션 시나리오
    //====================================================================================//
    #region 수비 상황별 시뮬레이션 시나리오 
    //====================================================================================//
    // Description        : [Method] 도루 시나리오
    //====================================================================================//
    public void OnSteal()
    {
        // Starts a steal at the pitch: it resets the play clock, puts the corner and second-base
        // infielders on their bases and makes the catcher either tag at home or throw.
        Debug.LogWarningFormat("[도루]도루 상황 시작 투수 투구 시작시점 기준 : {0}", GlobalTime);
        // Description : 도루 상황에선 DoubpePlay 는 없다
        DoublePlaySituation = false;

        // Description : 시나리오 타입 설정
        Situation = DEFENSE_SITUATION.Runner_Steal;

        // Description : 현재 때리거나 던진 이후의 시간 초기화
        CurTime = 0f;

        // The play clock was zeroed just above, so every time set below is measured from the start
        // of the steal.
        SetPlay(true);

        // Description : * 1루, 2루, 3루 수비수 도루 상황에 들어가는 설정..
        for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_1B; pos <= E_PLAYER_POSITION.ePP_3B; ++pos)
        {
            DefenseAI _throwPlayer = GetDefensePlayer(pos);

            // Each of 1B, 2B and 3B takes the base whose value is its position's integer minus 2,
            // and starts on that base facing the origin in the on-base state, ready to catch
            // there.
            _throwPlayer.MyBase = (DEFENSE_ACTION_BASE)((int)pos - 3 + 1);
            _throwPlayer.ActionBase = (DEFENSE_ACTION_BASE)((int)pos - 3 + 1);
            _throwPlayer.m_Player.SetPosition(Utility.GetBasePos((int)_throwPlayer.ActionBase));
            _throwPlayer.m_Player.LookAt(Vector3.zero);

            _throwPlayer.SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero);
            _throwPlayer.OnBaseCatch = true;
        }

        // The pitcher and shortstop only watch the ball during a steal.
        GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero);

        GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero);

        // The catcher counts as having just caught the pitch; PitcherThrowBall makes
        // DecideThrowTarget use the throw-even-without-out target and sets the throw start to
        // HitCatchDelayTime.
        CatchPlayerPosition = E_PLAYER_POSITION.ePP_C;
        DefenseAI throwPlayer = GetDefensePlayer(CatchPlayerPosition);

        throwPlayer.MyBase = throwPlayer.ActionBase = DEFENSE_ACTION_BASE.BaseH;
        CatchType = BALL_CATCH_TYPE.PitcherThrowBall;

        // Forced, so a user-controlled team with auto throw off still gets an AI pick here.
        DEFENSE_ACTION_BASE target = DecideThrowTarget(true);

        // CurTime is 0 here, so the catch time is the start of the steal.
        CatchedTime = CurTime;
        BallCatchDone = true;

        // A home target means the play is at the plate, and the catcher tags instead of throwing.
        if (target == DEFENSE_ACTION_BASE.BaseH)
        {
            if (SIMULATION_TIME_BASE)
            {
                CatchTargetTime = m_fSimul_PitcherThrowEndTime - m_fSimul_PitcherThrowCheckTimer;
            }

            SetupTag(throwPlayer);
            CatchType = BALL_CATCH_TYPE.BaseStep_Tag;
        }
        else
        {
            // With CurTime at 0, this delay is also the absolute start time that the throw setup
            // reads.
            throwPlayer.HitCatchDelayTime = DefenseConst_No_TBL.Default_Throw_Delay;

            // 포수가 아닌 선수면 반응 시간을 적용
            if (throwPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) < 0f)
            {
                // A negative D_Position status replaces the default delay with the non-catcher
                // reaction time; in simulation timing that reaction time is added on top of the
                // simulated start instead.
                throwPlayer.HitCatchDelayTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
            }

            if (SIMULATION_TIME_BASE)
            {
                // The simulated pitch end minus the check timer places the catch on the steal
                // clock, and the default throw delay follows it.
                throwPlayer.HitCatchDelayTime = m_fSimul_PitcherThrowEndTime - m_fSimul_PitcherThrowCheckTimer + DefenseConst_No_TBL.Default_Throw_Delay;

                if (throwPlayer.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) < 0f)
                {
                    throwPlayer.HitCatchDelayTime += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
                }
            }

            // nCommonType is 0 for a left-handed batter and 1 otherwise.
            throwPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), playerMgr.batter.isLeftHand ? 0 : 1);
            throwPlayer.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStealSituation.ToString(), false, 0);

            // The catcher looks for a target until half a second after now.
            throwPlayer.SetAction(DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET, Vector3.zero, CurTime + 0.5f);

            // Called with no button, so a press stored during the steal is replayed here;
            // otherwise the AI target is used, and a user team with auto throw off and nothing
            // stored gets no throw.
            MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
            // ThrowTargetPlayer stays None when no throw was set up, including the self-run path,
            // and the catcher then leaves the look action.
            if (ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
            {
                throwPlayer.SetAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero);
            }

            // The catcher's own base stays home whatever the throw decision did to his ActionBase.
            throwPlayer.MyBase = DEFENSE_ACTION_BASE.BaseH;
        }
    }
    #endregion

    public void Decide_RunnerHold() { }
}

/*
 * Handles the moment a fielder takes the ball, whether a batted ball or a throw, and chooses what
 * the defence does next. CatchBall runs its main block only while BallCatchDone is unset. It
 * stamps CatchedTime, attaches the ball, plays camera, sound and commentary, charges errors, sends
 * reports and runner reactions, and builds the next throw scenario. A throw caught on the
 * receiver's own base leads to OnBaseCatchTrySenario, which chooses between tagging, throwing on
 * and end-of-play animations. Other fielders are told of the catch at the end of CatchBall, but
 * early returns skip that notice.
 */
using UnityEngine;


public partial class DefenseAIManager {

    #region 캐치 모션
    /// <summary>
    /// In a simulation-time-based match the call does nothing unless ifSimulTimeBase is true.
    /// Passing TryNextScenario as false suppresses building the next scenario in both the hit-ball
    /// and throw cases.
    /// </summary>
    public void CatchBall(bool TryNextScenario = true, bool ifSimulTimeBase = false)
    {
        // 시뮬레이션 경기면 ReportCpetureBallTiming을 통해서만 호출될 수 있습니다.
        if (SIMULATION_TIME_BASE)
        {
            // 시뮬레이션 경기 상에서 FlyBallReady가 실행될 수 없는 상황입니다. (병살 처리에서 실행됨)
            if (!ifSimulTimeBase)
                return;

            if(DoublePlaySituation == true)
                Debug.LogWarningFormat("[병살] 병살 상황 수비수 실제 공 캐치 시간 : {0}", CurTime);
        }
        
        Debug.LogWarningFormat("[송구][실제]수비수 실제 공 캐치 시간 : {0}, 투수 투구 시작시점 기준 : {1}", CurTime, GlobalTime);
        //만약 BallCatchDone 이 체크되어 있으면 넘어간다. 
        if (!BallCatchDone)
        {
            // Setting the flag here means later calls skip this whole block and go straight to the
            // notice loop at the end.
            CatchedTime = CurTime;
            BallCatchDone = true;
            if (GetDefensePlayer(m_CatchPlayer_ForJudge) != null)
            {
                if (m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
                {
                    // CatchType is read from the CatchPlayerPosition defender, while the ball is
                    // attached to m_CatchPlayer_ForJudge. A value of 701 puts the ball in the
                    // throwing hand; any other value puts it in the glove.
                    int CatchType = GetDefensePlayer(CatchPlayerPosition).m_Player.parameter.GetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString());
                    if (CatchType == 701)
                    {
                        ballMgr.CatchTheBall(GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player.playerThrowHand);
                    }
                    else
                    {
                        ballMgr.CatchTheBall(GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player.playerGlove);
                    }

                    // 다이빙 캐치로 잡은 경우에만 허슬관련 멘트를 출력
                    if (GetDefensePlayer(m_CatchPlayer_ForJudge).CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL || GetDefensePlayer(m_CatchPlayer_ForJudge).CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL)
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Hustle, 0);
                    else
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.BallCatchByDefender, 0);
                }
                else
                {
                    // 송구 캐치인 경우 글러브에 붙이기
                    ballMgr.CatchTheBall(GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player.playerGlove);
                }

                gameMgr.gameCamera.SetTarget(GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player.playerObject, false);
                gameMgr.gameSound.PlaySound(EffectSoundType.DefenseCatch);
            }
            
            // A foul batted ball that is not a fly out stops here. It gets no runner, report or
            // scenario work, and the other fielders miss Event_BallCatch because the loop at the
            // end is never reached.
            if (gameInfo.isFoul && gameInfo.hitResult != Match.HitResult.FlyOut && m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
                return;

            //공 캐치 판단 직후
            DefenseAI player = GetDefensePlayer(ThrowPlayer);
            
            switch (m_CatchType_ForJudge)
            {
                case BALL_CATCH_TYPE.Hitball:

                    // 펌블한 플레이어의 Fumble_Count 증가.
                    if (FumblePlay && GetDefensePlayer(FumblePlayer) != null && GetDefensePlayer(CatchPlayerPosition) != null)
                    {
                        // The fumbler is charged an error if someone else picked the ball up. He
                        // is also charged if he picked it up himself but the best throw target now
                        // differs from the target expected without the fumble.
                        if (FumblePlayer != CatchPlayerPosition || CalcBestThrowTarget(CatchPlayerPosition) != ThrowTargetIfNotFumble)
                        {
                            GetDefensePlayer(FumblePlayer).AddCurrentTurnErrorCount();
                        }
                    }

                    playerMgr.runnerMgr.OnCatchRunnerState(true, RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnCatch, HITBALL_CATCH_TYPE.None)); 

                    // 플라이볼 Report
                    switch (HitBallCatchType)
                    {
                        // Only these six catch kinds send eAR_FLY_CATCH; any other kind falls
                        // through without a report.
                        case HITBALL_CATCH_TYPE.EasyInfieldFly:
                        case HITBALL_CATCH_TYPE.HardInfieldFly:
                        case HITBALL_CATCH_TYPE.InfieldLineDrive:
                        case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                        case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                        case HITBALL_CATCH_TYPE.HardOutfieldFly:
                            gameMgr.OnJudgeReport(AI_REPORT.eAR_FLY_CATCH, GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player, null);
                            break;
                        default:
                            break;
                    }

                    // 다음 시나리오를 생성.
                    if (TryNextScenario)
                    {
                        MakeDefenseSenario_ThrowBall();
                    }

                    // 히트볼 캐치 했을 때 러너 리액션 하게 되는 부분(발버둥 등)
                    if (gameMgr.isTutorial == false)
                    {
                        DefenseAI curDefender = GetDefensePlayer(m_CatchPlayer_ForJudge);
                        if(curDefender != null)
                        {
                            playerMgr.runnerMgr.CheckRunBack2Throw(false, curDefender.m_Player.GetFootStepPos_YZero(), m_CatchPlayer_ForJudge);
                        }
                    }

                    break;
                case BALL_CATCH_TYPE.ThrowBall:                    

                    // 송구에 성공하여 공이 베이스에 도달했을 때.
                    DefenseAI defender = GetDefensePlayer(m_CatchPlayer_ForJudge);
                    // A null receiver returns here, also skipping the fielder notice loop.
                    if (defender == null) return;

                    // 송구 에러에 성공했을 경우 (에러에 성공했으나 수비수가 베이스에 도달하기 전까지는 해당 조건이 거짓이므로 주의.
                    if (ThrowErrorPlay && player != null && defender.MyBase !=  DEFENSE_ACTION_BASE.Relay)
                    {
                        // In either runner state, the thrower is charged only when the runner
                        // ahead has already reached the base, and no charge is made at a relay.
                        PlayerAIAttack RunnerAhead = GetBaseAheadRunner(defender.MyBase, false);

                        if (RunnerAhead != null && RunnerAhead.isBaseCatchOutState)
                        {
                            if (RunnerAhead.isBaseReach)
                                player.AddCurrentTurnErrorCount();
                        }
                        else if (RunnerAhead != null)
                        {
                            if (RunnerAhead.isBaseReach)
                                player.AddCurrentTurnErrorCount();
                        }
                    }

                    // 자신의 베이스에 도달했는가?
                    if (defender.OnBaseCatch)
                    {
                        OnBaseReach(defender);
                    }

                    //다음 시나리오를 생성.
                    if (TryNextScenario)
                    {
                        // A receiver standing on his own base goes to the base-catch scenario.
                        // Otherwise the throw target is cleared, and a new throw scenario is built
                        // only when no move-catch is in progress.
                        if (defender.OnBaseCatch)
                        {
                            OnBaseCatchTrySenario();
                        }
                        else
                        {
                            ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                            if (CurMoveCatchType == Match.MOVE_CATCH_TYPE.None)
                                MakeDefenseSenario_ThrowBall();
                        }
                    }

                    // 송구 캐치 했을 때 러너 리액션 하게 되는 부분(전력질주 중지)
                    if (gameMgr.isTutorial == false)
                    {
                        // The first argument is true for every receiver except one acting as a
                        // relay.
                        playerMgr.runnerMgr.CheckRunBack2Throw(defender.ActionBase != DEFENSE_ACTION_BASE.Relay, defender.m_Player.GetFootStepPos_YZero(), m_CatchPlayer_ForJudge);
                    }

                    break;

                case BALL_CATCH_TYPE.ThrowBall_Error:

                    // The target is cleared before either error branch, so any setup below starts
                    // from no target.
                    ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                                        
                    DefenseAI defender_error = GetDefensePlayer(m_CatchPlayer_ForJudge);
                    if (defender_error == null) return;

                    PlayerAIAttack RunnerAhead_error = GetBaseAheadRunner(defender_error.MyBase, false);

                    if (player != null)
                    {
                        // 송구 에러 판정 성공한 경우
                        switch (CurrentThrowError)
                        {
                            // Only LeftRight and High errors change the receiver's action; any
                            // other error type leaves it as it was.
                            case THROW_ERROR_TYPE.LeftRight:
                                if (ThrowErrorPlay)
                                    gameMgr.OnJudgeReport(AI_REPORT.eAR_ERRORBALL_CATCH, GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player,GetDefensePlayer(m_CatchPlayer_ForJudge));

                                // 선행러너가 있는 경우>태그 엔딩 하도록.
                                if (RunnerAhead_error != null)
                                {
                                    // With a runner ahead the receiver heads to his base for a
                                    // tag; otherwise he holds in a wait action.
                                    Setting_RunTo_Base(defender_error, defender_error.MyBase); //베이스터치로 간다.
                                }
                                else
                                {
                                    ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                                    defender_error.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT); //조각상된다.
                                }

                                break;
                            case THROW_ERROR_TYPE.High:
                                if (ThrowErrorPlay)
                                    gameMgr.OnJudgeReport(AI_REPORT.eAR_ERRORBALL_CATCH, GetDefensePlayer(m_CatchPlayer_ForJudge).m_Player, GetDefensePlayer(m_CatchPlayer_ForJudge));
                                bool bRunnerTag = false;

                                if (RunnerAhead_error != null)
                                {
                                    if (RunnerAhead_error.isBaseCatchOutState)
                                    {
                                        bRunnerTag = true;
                                        // A runner in the base catch-out state is met with a
                                        // delayed base step. For example, with CurTime 3.0 and
                                        // delays of 0.4 and 0.3, the step is timed for 3.7.
                                        defender_error.SetAction(DEFENSE_ACTION.eDR_BASE_STEP, UnityEngine.Vector3.zero, 
                                                                DefenseConst_No_TBL.Base_Self_Cover_Delay + DefenseConst_No_TBL.High_Throw_Error_Catch_Delay + CurTime, DEFENSE_ACTION.eDR_NONE);
                                    }
                                    else
                                    {
                                        // SetupTag's result decides whether the wait fallback
                                        // below is needed.
                                        bRunnerTag = SetupTag(defender_error);
                                    }
                                }

                                if (!bRunnerTag)
                                {
                                    ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                                    defender_error.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT);
                                }

                                break;
                        }
                    }

                    break;
            }
        }

        
        
        // Every fielder except the judged catcher is notified; index k maps to position k + 1,
        // matching the dictionary keys elsewhere.
        for(int k=0; k< m_DefensePlayerList.Length; k++)
        {
            if (k + 1 != (int)m_CatchPlayer_ForJudge)
            {
                m_DefensePlayerList[k].Event_BallCatch(m_CatchType_ForJudge, HitBallCatchType);
            }
        }
    }

    /// <summary>
    /// Runs after a throw is caught on the receiver's own base. If no tag applies, it sets
    /// end-of-play animation parameters and builds the next throw, and the first baseman may get a
    /// situation-end throw or a walk to the dugout. If a tag applies, human non-auto defence always
    /// tags, while AI or auto-throw defence tags or throws on depending on the best target.
    /// </summary>
    public void OnBaseCatchTrySenario()
    {
        DefenseAI player = GetDefensePlayer(CatchPlayerPosition);
        if (player == null) return;

        // 태그 액션 판단이 안될 경우
        if (!CheckTag(player, true))
        {
            // The counter is 1 when the turn can end; otherwise a random detail type of 0 or 1 is
            // picked, since the integer Random.Range excludes its upper bound.
            int nMotionCounter = 0;
            if (playerMgr.IsEnableTurnEnd() == true)
                nMotionCounter = 1;

            if (nMotionCounter == 0)
                player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), UnityEngine.Random.Range(0, 2));

            player.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), nMotionCounter);

            MakeDefenseSenario_ThrowBall();

            if (player.m_Player.playerRole == E_PLAYER_POSITION.ePP_1B)
            {
                // With two or fewer outs, all runners out or scored and a non-Auto catch type, the
                // first baseman may throw toward second.
                if (gameInfo.outCount <= 2
                    && playerMgr.runnerMgr.IsAllRunnerOutOrScore()
                    && (player.CatchType != (int)SecondManCatchType.Auto))
                {
                    // A value in [0,1) gives end type 10 and in [1,2) end type 11, each about one
                    // chance in three; values in [2,3) add no extra action.
                    float f1bCatchKindOfChance = UnityEngine.Random.Range(0f, 3f);

                    // 1루수 집합없을 확률이 3분의 1로 잡힘 
                    if (f1bCatchKindOfChance < 1f)
                    {
                        player.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 10);
                        player.ForceNextAction(DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW, Match.Utility.GetBasePos(Match.BaseType.Base_2), CurTime + 0.5f, CurTime + 1f);
                    }
                    else if (f1bCatchKindOfChance < 2f)
                    {
                        player.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 11);
                        player.ForceNextAction(DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW, Match.Utility.GetBasePos(Match.BaseType.Base_2), CurTime + 0.1f, CurTime + 1.5f);
                    }
                    
                }
                // 3아웃일 경우 수비수는 1루에서 서든 모션 처리하도록
                else if(gameInfo.outCount > 2)
                {
                    // Only reached when the out count is above 2.
                    player.SetAction(DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT);
                }
            }
        }
        else
        {
            // Clearing the target here means that, if MakeDefenseSenario_ThrowBall finds nothing
            // below, the target stays none and the tag fallback applies.
            ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
         
            // AI 가 아니고 자동송구도 아니면 태깅.
            if (gameMgr.defenseTeam.isAI == false && gameMgr.defenseTeam.autoDefThrow == false)
            {
                SetupTag(player);
            }
            else
            {
                // "오토에 들어간 설정에 관해서 1. 상대가 완벽하게 끊어서 베이스 끊어줬을 때는 수비수나 팀에 상관없이 무조건 태깅되어야 합니다."
                DEFENSE_ACTION_BASE eShortestBase = CalcBestThrowTarget(CatchPlayerPosition);

                // Tags when the best base is an index from 0 to 4 and not beyond the fielder's own
                // ActionBase. Otherwise it tries a throw and tags if no throw target results.
                if ((int)eShortestBase >= 0 && (int)eShortestBase <= 4 && (int)eShortestBase <= (int)player.ActionBase)
                {
                    SetupTag(player);
                }
                else
                {
                    MakeDefenseSenario_ThrowBall();

                    //더이상 송구가 안된다.
                    if (ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
                        SetupTag(player);
                }
            }            
        }
    }
    #endregion

}

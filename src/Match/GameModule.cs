using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 경기 모듈 : 현재 모듈이 상태(StateType)마다 경기를 진행한다.
    /// 바꾸기 요청은 다음 모듈로 예약되어 타석이 끝날 때(TurnEnd 를 나갈 때 OnChange) 적용되고, force 면 바로 바뀐다.
    /// </summary>
    public class GameModule
    {
        private Dictionary<PlayModuleType, PlayModule> modules = new Dictionary<PlayModuleType, PlayModule>();

        public PlayModule curModule { get; private set; }
        public PlayModuleType nextModuleType { get; private set; }

        public GameModule()
        {
            curModule = null;
            nextModuleType = PlayModuleType.Max;
        }

        private PlayModule GetModule(PlayModuleType type)
        {
            PlayModule module = null;
            if (modules.TryGetValue(type, out module))
                return module;

            switch (type)
            {
                case PlayModuleType.Network:
                case PlayModuleType.NetworkAI:
                case PlayModuleType.NetworkView:
                    module = new NetworkModule(type);
                    break;
                case PlayModuleType.HomerunDerby:
                case PlayModuleType.HomerunMode:
                    module = new HomerunModeModule(type);
                    break;
                case PlayModuleType.Max:
                    return null;
                default:
                    module = new LocalModule(type);
                    break;
            }

            modules.Add(type, module);
            return module;
        }

        /// <summary>
        /// 처음이거나 force 면 바로 바꾸고, 아니면 다음 모듈로 예약한다.
        /// 경기 중에 force 로 바뀐 모듈은 지금 상태에 들어가 그 상태부터 경기를 이어 간다 (투구 전의 시뮬레이션 전환).
        /// </summary>
        public void Change(PlayModuleType type, bool force = false)
        {
            if (curModule == null || force)
            {
                PlayModule prevModule = curModule;
                curModule = GetModule(type);
                nextModuleType = type;
                if (prevModule != null && prevModule != curModule)
                    curModule.Enter(Instance.gameMgr.GetGameState());
                return;
            }

            SetNextModule(type);
        }

        public void SetNextModule(PlayModuleType type)
        {
            nextModuleType = type;
        }

        /// <summary>
        /// 예약된 모듈로 바꾼다 (TurnEnd 를 나갈 때).
        /// </summary>
        public void OnChange()
        {
            if (nextModuleType == PlayModuleType.Max)
                return;

            if (curModule == null || curModule.GetModuleType() != nextModuleType)
                curModule = GetModule(nextModuleType);
        }

        public void Enter(StateType state)
        {
            if (curModule != null) curModule.Enter(state);
        }

        public void Update(StateType state)
        {
            if (curModule != null) curModule.Update(state);
        }

        public void Exit(StateType state)
        {
            if (curModule != null) curModule.Exit(state);
        }
    }

    /// <summary>
    /// 모듈 하나 : 상태에 들어가고(Enter), 머무르고(Update), 나갈 때(Exit) 할 일.
    /// </summary>
    public abstract class PlayModule
    {
        protected PlayModuleType moduleType;

        protected PlayModule(PlayModuleType type)
        {
            moduleType = type;
        }

        protected GameManager gameMgr { get { return Instance.gameMgr; } }
        protected GameInfo gameInfo { get { return gameMgr.gameInfo; } }

        /// <summary>
        /// 상태에 들어온 뒤 지난 시간
        /// </summary>
        protected float stateTime { get; private set; }

        public PlayModuleType GetModuleType()
        {
            return moduleType;
        }

        public void Enter(StateType state)
        {
            stateTime = 0.0f;
            OnEnter(state);
        }

        public void Update(StateType state)
        {
            stateTime += Time.fixedDeltaTime;
            OnUpdate(state);
        }

        public void Exit(StateType state)
        {
            OnExit(state);
        }

        protected virtual void OnEnter(StateType state) { }
        protected virtual void OnUpdate(StateType state) { }
        protected virtual void OnExit(StateType state) { }
    }

    /// <summary>
    /// 네트워크 경기 (대전, 친선전) : 경기의 규칙(판정, 카운트, 주자, 이닝, 경기 끝)은 기기마다 로컬 경기처럼 돌리고,
    /// 경기의 시작(Start, Intro)과 투구(E_MATCH_THROW)는 경기 서버의 메시지(MatchProtocol)가 정한다.
    /// 이 기기가 맡은 팀(사용자의 팀, 상대가 없으면 AI 가 맡은 그 팀)의 행동(투구, 스윙, 판정, 주루)은 N_MATCH_* 로 서버에 보내고,
    /// 상대 기기의 행동은 서버가 넘겨준다 (상대가 친 투구의 판정도 상대 기기가 알린다).
    /// 플레이가 끝나면 타석이 끝났는지(끝났으면 수비 쪽은 타자의 결과도)를 서버에 알리고 기다린다 : 모두의 플레이가 끝나면 서버가
    /// 다음 투구(E_MATCH_PREPARE2THROW)나 타석의 끝(점수가 났으면 E_MATCH_GAME_SCORE, 아니면 E_MATCH_STATUS TurnEnd)을 보낸다.
    /// 점수는 서버가 센 것이다.
    /// </summary>
    public class NetworkModule : LocalModule
    {
        public NetworkModule(PlayModuleType type) : base(type) { }

        MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        // 이번 플레이의 끝을 서버에 알렸다, 다음 투구의 PitchAndSteal 을 지났다
        bool playEndSent, pitchReset;
        // 끝난 타석의 공격 팀 : 다음 타자를 세우기 (OnTurnEnd) 전이다
        Team endedTeam;

        protected override void OnEnter(StateType state)
        {
            switch (state)
            {
                case StateType.NormalGame:
                    // 경기 씬을 다 읽었다 : 이 사용자가 뛴다 (관전이면 본다). 서버가 모두를 기다려 경기를 시작한다.
                    matchProtocol.OnSend_N_PLAYER_STATUS(moduleType == PlayModuleType.NetworkView ? MatchPlayerStatus.View : MatchPlayerStatus.Play);
                    gameMgr.SetGameState(StateType.StartWait);
                    return;

                case StateType.ThrowWait:
                    // 고른 투구(수비 쪽) : 서버가 상대 기기의 도루(E_MATCH_PREPARE2THROW_PITCHER_COMPLETE 의 답)와 합친 투구로 던지기를 시작한다.
                    // 공격 쪽도 이 기기가 맡으면 도루도 보낸다.
                    if (gameMgr.defenseTeam.isControl || gameMgr.defenseTeam.isAI)
                    {
                        matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
                        matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
                    }
                    // 앞선 상대 기기의 투구가 타석, 이닝 이동 중에 (PitchAndSteal 전에) 왔다 : 타석을 열고 투구마다의 초기화를 여기서 한다.
                    // 지난 타석의 끝 (Score, TurnEnd) 에 왔으면 먼저 그 공격 팀의 타순을 넘기고 다음 타자를 세운다 (주자와 공수 교대는 투구 앞의 E_MATCH_RUNNER_INFO).
                    else if (!pitchReset)
                    {
                        if (endedTeam != null)
                        {
                            gameInfo.ResetCount();
                            endedTeam.NextBatter();
                            NewBatter();
                        }
                        OnEnterAtBat();
                        base.OnEnter(StateType.PitchAndSteal);
                    }
                    pitchReset = false;
                    endedTeam = null;
                    return;

                case StateType.PitchAndSteal:
                    pitchReset = true;
                    break;

                case StateType.Score:
                case StateType.TurnEnd:
                    if (endedTeam == null)
                        endedTeam = gameMgr.attackTeam;
                    break;

                case StateType.ThrowStart:
                    playEndSent = false;
                    break;
            }

            base.OnEnter(state);

            switch (state)
            {
                case StateType.ThrowEnd:
                    // 치지 않은 투구의 판정
                    matchProtocol.OnSend_N_MATCH_THROWEND();
                    break;
                case StateType.GameEnd:
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.End);
                    break;
            }
        }

        protected override void OnExit(StateType state)
        {
            // 다음 타자를 세웠다 (OnTurnEnd) : 투구가 끊은 것이 아니다
            if (state == StateType.TurnEnd && gameMgr.GetNextGameState() != StateType.ThrowWait)
                endedTeam = null;
        }

        protected override void OnUpdate(StateType state)
        {
            switch (state)
            {
                case StateType.StartWait:
                    // 서버의 Intro 를 기다린다.
                    return;
                case StateType.ThrowWait:
                    // 서버의 투구가 왔다 : 공의 길을 만든다.
                    if (gameMgr.GetNextGameState() == StateType.ThrowStart)
                        PrepareThrow();
                    return;
                case StateType.Throw:
                    // 상대 기기의 타자가 치지 않은 투구의 판정은 그 기기가 알린다 (E_MATCH_THROWEND).
                    if (!gameMgr.attackTeam.isControl && !gameMgr.attackTeam.isAI && gameMgr.ballMgr.isPitchEnd && !gameInfo.isHit)
                        return;
                    break;
                case StateType.HomeRun:
                    if (stateTime > STAGE_TIME)
                        OnPlayEnd(true);
                    return;
            }

            base.OnUpdate(state);
        }

        /// <summary>
        /// 네트워크 경기의 점수는 경기 서버가 센다 (E_MATCH_GAME_SCORE) : 점수판만 새로 그린다.
        /// </summary>
        protected override void CountRuns()
        {
            gameMgr.gameInterface.OnRefreshScoreBoard();
        }

        /// <summary>
        /// 플레이가 끝났다 : 타석이 끝났으면 수비 쪽이 타자의 결과를 보내고, 서버에 알린 뒤 서버의 답을 기다린다.
        /// </summary>
        protected override void OnPlayEnd(bool turnOver)
        {
            if (playEndSent)
                return;
            playEndSent = true;
            if (turnOver)
            {
                gameMgr.sendSituation.Initialize();
                GameRecorder.OnSituation(gameMgr.attackTeam.curBatter, GetAtBatResult(), gameMgr.sendSituation);
                matchProtocol.OnSend_N_MATCH_SITUATION();
            }
            matchProtocol.OnSend_N_MATCH_STATUS(turnOver ? MatchStatus.TurnEnd : MatchStatus.InPlayEnd);
        }
    }

    /// <summary>
    /// 로컬 경기 (직접 조작, AI, 관전, 튜토리얼, 턴 대전) : 화면 단계는 정해진 시간(또는 스킵)이 지나면 넘기고,
    /// 타석은 공 하나하나의 결과(GameInfo)에 따라 다음 투구, 타석 끝, 공수 교대, 경기 끝으로 간다.
    /// </summary>
    public class LocalModule : PlayModule
    {
        // 화면 단계마다 머무는 시간 (초)
        protected const float INFO_TIME = 2.0f;
        protected const float STAGE_TIME = 1.0f;

        public LocalModule(PlayModuleType type) : base(type) { }

        // 이번 투구에서 스윙을 했는지 (AI, 사람), 타격(Hit) 이벤트를 보냈는지
        bool aiSwung, hitSent;
        float swingTime;
        // 공을 든 야수가 송구를 다시 정하는 간격 (초)과 다음 때
        const float RETHROW_TIME = 2.0f;
        float rethrowTime;

        protected bool isAI { get { return moduleType == PlayModuleType.SingleAI || moduleType == PlayModuleType.ClubOccupyAI; } }

        protected override void OnEnter(StateType state)
        {
            switch (state)
            {
                case StateType.NormalGame:
                case StateType.Tutorial:
                    gameMgr.SetGameState(StateType.StartWait);
                    break;

                case StateType.Wait:
                    gameMgr.SetGameState(StateType.PitchAndSteal);
                    break;

                case StateType.PitchAndSteal:
                    gameInfo.ResetResult();
                    // 투구마다 공, 주자, 수비 AI 와 선수들을 처음 자리로 (지난 플레이의 동작과 송구를 지운다)
                    gameMgr.gameInterface.OnReset();
                    // 사람이 치는 타석은 타자 시점 (왼손 타자는 좌우 반전) : 배트 포인트가 이 시점으로 스트라이크 존 위에 놓인다.
                    if (gameMgr.attackTeam.isControl)
                        gameMgr.gameCamera.ActiveBatterCamera(gameMgr.attackTeam.curBatter.isLeftHand);
                    // AI 가 던지고 치는 쪽은 투구 결과까지 한 번에 계산해 둔다.
                    if (isAI || gameMgr.defenseTeam.isAI && gameMgr.attackTeam.isAI)
                    {
                        gameMgr.CalcAIPitchAndSteal();
                        gameMgr.SetGameState(StateType.ThrowStart);
                    }
                    break;

                case StateType.MatchInfo:
                    // 경기 시작 : 수비 팀의 투수, 첫 타자와 야수를 세운다 (다음 타자는 타석마다, 교대 뒤에는 ChangeInningEnd 에서).
                    gameMgr.playerMgr.CreatePitcher();
                    NewBatter();
                    gameMgr.playerMgr.CreateDefender();
                    gameMgr.defenseAIMgr.SetDefensePlayer();
                    break;

                case StateType.BatterAdmission:
                // 타석 처음의 교체 (OnTurnEnd 의 CheckPlayerChange) 는 BatterAdmission 없이 PlayerStatusView 로 가므로 여기서 타석을 연다.
                case StateType.ChangePlayer:
                    OnEnterAtBat();
                    break;

                case StateType.ThrowStart:
                    aiSwung = hitSent = false;
                    rethrowTime = RETHROW_TIME;
                    // 투구 하나 : 투수의 투구 수와 체력 (AI 끼리의 타석은 결정구 앞의 공을 CalcAIPitchAndSteal 이 센다)
                    gameMgr.defenseTeam.pitcher.IncPitchCount(1);
                    gameMgr.CalcPitcherStamina(DecreaseStaminaType.Throw);
                    // 투수는 대기 모션에서 투구 모션으로 : 공이 손을 떠나는 순간(P_throw_end) 애니메이터가 Throw 로 넘긴다.
                    ThrowPitch();
                    break;

                case StateType.ThrowEnd:
                    gameMgr.OnThrowEnd();
                    GameRecorder.OnPitch(gameMgr.defenseTeam.pitcher);
                    break;

                case StateType.ControlEnd:
                    // 잡히지 않은 파울은 2스트라이크까지 스트라이크 하나, 타석은 이어진다.
                    if (gameInfo.hitResult == HitResult.Foul)
                    {
                        if (gameInfo.strikeCount < GameInfo.STRIKE_MAX - 1)
                            gameInfo.IncStrikeCount();
                        gameInfo.turnResult = TurnResult.Strike;
                        gameMgr.gameInterface.OnRefreshScoreBoard();
                    }
                    break;

                case StateType.Score:
                    CountRuns();
                    break;

                case StateType.TurnEnd:
                    CountRuns();
                    OnAtBatEnd();
                    GameKeeper.OnSend_INGAME_TURNEND();
                    break;

                case StateType.ChangeInning:
                    GameKeeper.OnSend_INGAME_INNING_CHANGE();
                    break;

                case StateType.ChangeInningEnd:
                    // 공수 교대 : 새 수비 팀의 투수와 야수, 새 공격 팀의 타자를 세운다.
                    gameInfo.ChangeInning();
                    gameMgr.ChangeInning(gameInfo.inningType);
                    gameMgr.playerMgr.ClearRunner();
                    gameMgr.attackTeam.ClearPlayer();
                    gameMgr.defenseTeam.ClearPlayer();
                    gameMgr.playerMgr.CreatePitcher();
                    gameMgr.playerMgr.CreateDefender();
                    gameMgr.defenseAIMgr.SetDefensePlayer();
                    NewBatter();
                    gameMgr.RecoveryPitcherStamina();
                    break;

                case StateType.GameEnd:
                    GameKeeper.OnSend_INGAME_GAMEEND();
                    gameMgr.gameInterface.OnGameEnd(Instance.gameMode, moduleType);
                    break;
            }
        }

        protected override void OnUpdate(StateType state)
        {
            // 이미 다른 상태가 예약되어 있으면 기다린다.
            if (gameMgr.GetNextGameState() != StateType.None)
                return;

            switch (state)
            {
                case StateType.StartWait:
                    if (!Instance.isLoading)
                        gameMgr.SetGameState(StateType.MatchInfo);
                    break;

                case StateType.PitchAndSteal:
                    // 사람 타자에게 AI 투수가 던진다 (치는 것은 사람) : 화면들이 투구 전 단계에 들어간 다음 프레임에
                    if (!isAI && gameMgr.defenseTeam.isAI && !gameMgr.attackTeam.isAI)
                        gameMgr.gameInterface.OnBatterReady();
                    break;

                case StateType.MatchInfo:
                case StateType.AttackLineupInfo:
                case StateType.DefenseLineupInfo:
                    if (stateTime > INFO_TIME)
                        gameMgr.SetGameState(NextStage(state));
                    break;

                case StateType.PitcherAdmission:
                case StateType.BatterAdmission:
                case StateType.PlayerStatusView:
                case StateType.ChangePlayer:
                case StateType.HomeRun:
                case StateType.Score:
                case StateType.OutAnimation:
                case StateType.ChangeInningEnd:
                    if (stateTime > STAGE_TIME)
                        gameMgr.SetGameState(NextStage(state));
                    break;

                case StateType.ChangeInning:
                    // 서버가 이닝 교대를 잡아두는 동안은 넘기지 않는다.
                    if (stateTime > STAGE_TIME && !GameKeeper.IsPauseInningChange())
                        gameMgr.SetGameState(StateType.ChangeInningEnd);
                    break;

                case StateType.Throw:
                    // AI 타자는 공이 스윙 시작 지점(hitRatio)에 오면 PitchAndSteal (사람이 던지면 ThrowWait) 에서 정해 둔 스윙(번트)을 한다.
                    if (gameMgr.attackTeam.isAI && (gameInfo.aiSwing || gameInfo.aiBunt) && !aiSwung && gameMgr.ballMgr.pitchRatio >= gameInfo.hitRatio)
                    {
                        aiSwung = true;
                        swingTime = Time.time;
                        if (gameInfo.aiBunt)
                            gameMgr.gameInterface.OnBunt(true);
                        else
                            gameMgr.gameInterface.OnSwing(true);
                    }
                    // 사람 타자가 번트 버튼을 누르고 있으면 공이 번트 지점 (AI 번트처럼 0.9 - buntTiming / ballSpeed) 에 올 때 번트한다.
                    if (!aiSwung && gameInfo.isBuntReady && gameMgr.attackTeam.isControl && gameMgr.ballMgr.pitchRatio >= 0.9f - Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed)
                        gameMgr.gameInterface.OnBunt();
                    // 사람 타자의 스윙 (타격 버튼, 번트) 도 그 때부터 잰다.
                    if (!aiSwung && gameInfo.isSwing && !gameMgr.attackTeam.isAI)
                    {
                        aiSwung = true;
                        swingTime = Time.time;
                    }
                    // 스윙 클립의 타격 순간(스윙 시작 뒤 hitMotionTime 초) : Unity 에서는 클립 이벤트가 보내는 Hit
                    if (aiSwung && gameInfo.isHit && !hitSent && Time.time - swingTime >= Singleton<GameGlobal>.Inst.hitMotionTime)
                    {
                        hitSent = true;
                        gameMgr.OnAnimatorEvent(AnimatorEventType.Hit, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER));
                        break;
                    }
                    // 치지 못한 투구가 포수 미트에 닿으면 판정 : 사구, 스트라이크(헛스윙 포함)나 삼진, 볼이나 볼넷
                    if (gameMgr.ballMgr.isPitchEnd && !gameInfo.isHit)
                    {
                        gameInfo.hitResult = GetPitchResult();
                        gameMgr.SetGameState(StateType.ThrowEnd);
                    }
                    break;

                case StateType.ThrowWait:
                    // 정해진 투구 (사람이 고른 투구, 사람 타자에게 던지는 AI 투구) : 공의 길을 만들고 투구 모션으로
                    PrepareThrow();
                    gameMgr.SetGameState(StateType.ThrowStart);
                    break;

                case StateType.Hit:
                    // 타구가 나가면 수비와 주루가 움직이는 인플레이로
                    gameMgr.SetGameState(StateType.Control);
                    break;

                case StateType.Control:
                    // 주자가 모두 멈추고 공이 투수에게 돌아가면 (또는 세 번째 아웃, 파울) 플레이 끝.
                    // 인정 2루타는 공이 죽어 (BallDead) 두 베이스가 주어진 뒤, 주자가 안전 진루를 마치면 끝. 홈런은 공이 죽으면 (BallDead) HomeRun 으로 간다 :
                    // 상대 기기가 수비하는 타자 쪽 기기의 IsEnableTurnEnd 는 주자만 본다 : 야수가 잡을 파울 플라이는 공이 잡힐 (아웃을 셀) 때까지 기다린다.
                    if (gameInfo.hitResult != HitResult.Homerun && gameMgr.playerMgr.IsEnableTurnEnd() && !(gameInfo.isFoul && gameInfo.hitResult == HitResult.FlyOut && gameMgr.ballMgr.ballType == BallType.HitBall)
                        || (gameInfo.turnResult == TurnResult.GroundRuleDouble && gameMgr.playerMgr.runnerMgr.IsEnableTurnEnd()))
                        gameMgr.SetGameState(StateType.ControlEnd);
                    // 주자가 모두 멈췄는데 공을 잡은 야수가 던질 곳 없이 들고 있으면 (직접 베이스로 뛰어 태그하러 간 외야수처럼)
                    // 송구를 다시 정한다 : 외야수는 공을 투수에게 돌려준다. 잡는 동작 중에는 아니다 : 그 딜레이 클립이 송구 시작
                    // (HitCatchDelayTime, 그 전에는 float.MaxValue)을 정하고 예약된 송구를 던진다
                    else if (gameMgr.defenseAIMgr.BallCatchDone && gameMgr.defenseAIMgr.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE
                        && gameMgr.ballMgr.ballType == BallType.CatchBall && gameMgr.playerMgr.runnerMgr.IsEnableTurnEnd() && stateTime >= rethrowTime
                        && gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition)?.GetValueDelegate(DefenseValueType.OnCatchMotion) != true)
                    {
                        rethrowTime = stateTime + RETHROW_TIME;
                        gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall();
                    }
                    break;

                case StateType.ThrowEnd:
                case StateType.ControlEnd:
                    // 볼넷, 사구로 밀려 가는 주자(밀어내기 득점)와 도루하는 주자가 멈출 때까지
                    if (stateTime > STAGE_TIME && gameMgr.playerMgr.runnerMgr.IsEnableTurnEnd())
                        OnPlayEnd(IsTurnOver());
                    break;

                case StateType.TurnEnd:
                    if (stateTime > STAGE_TIME)
                        OnTurnEnd();
                    break;

                case StateType.GameEnd:
                    if (stateTime > INFO_TIME && isAI)
                        gameMgr.SetGameState(StateType.GameExit);
                    break;
            }
        }

        /// <summary>
        /// 플레이가 끝났다 : 타석이 끝났으면 TurnEnd, 아니면 다음 투구.
        /// </summary>
        protected virtual void OnPlayEnd(bool turnOver)
        {
            gameMgr.SetGameState(turnOver ? StateType.TurnEnd : StateType.Wait);
        }

        /// <summary>
        /// 정해진 투구의 공의 길을 만든다. 사람이 던진 공이면 AI 타자는 칠지와 스윙 시작 지점을 정한다.
        /// </summary>
        protected void PrepareThrow()
        {
            gameMgr.ballMgr.BuildSplinePoint(BallDataTBL.GetBallData(gameInfo.pitchID), gameInfo.ballMovement, GameUtil.aiSimulPitchStart, gameInfo.pitchPos);
            if (gameMgr.attackTeam.isAI)
            {
                gameInfo.aiSwing = gameMgr.aiPlayerFunc.CalcAISwing(gameInfo.pitchRelease, gameMgr.ballMgr.splineZeroPos, gameMgr.attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye), gameInfo.ballCount, gameInfo.strikeCount, gameMgr.attackTeam.curBatter.isLeftHand);
                gameInfo.aiHitTiming = gameMgr.aiPlayerFunc.CalcAIHitTimming(gameInfo.pitchRelease);
                gameMgr.CalcAIHitRatio();
            }
        }

        /// <summary>
        /// 화면 단계의 다음 단계 (GameInterface.OnSkip 과 같은 순서)
        /// </summary>
        protected StateType NextStage(StateType state)
        {
            switch (state)
            {
                case StateType.MatchInfo: return StateType.AttackLineupInfo;
                case StateType.AttackLineupInfo: return StateType.DefenseLineupInfo;
                case StateType.DefenseLineupInfo: return StateType.PitcherAdmission;
                case StateType.PitcherAdmission: return StateType.BatterAdmission;
                case StateType.BatterAdmission: return StateType.PlayerStatusView;
                case StateType.PlayerStatusView: return StateType.PitchAndSteal;
                case StateType.ChangePlayer: return StateType.PlayerStatusView;
                case StateType.HomeRun: return StateType.Score;
                case StateType.Score: return StateType.TurnEnd;
                case StateType.OutAnimation: return StateType.TurnEnd;
                case StateType.ChangeInningEnd: return StateType.PitcherAdmission;
            }
            return StateType.Wait;
        }

        /// <summary>
        /// 스트라이크와 볼(볼넷 전)은 같은 타석이 이어지고, 나머지 결과는 타석이 끝난다.
        /// </summary>
        protected bool IsTurnOver()
        {
            // 파울이 아닌 타구는 (아웃이든 안타든) 타석을 끝낸다
            if (gameInfo.isHit && !gameInfo.isFoul)
                return true;
            switch (gameInfo.turnResult)
            {
                case TurnResult.None:
                case TurnResult.Strike:
                case TurnResult.Ball:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 타석이 끝나면 : 경기 끝, 세 번째 아웃이면 공수 교대, 아니면 선수 교체 확인 뒤 다음 타자.
        /// </summary>
        protected void OnTurnEnd()
        {
            if (gameInfo.IsGameEnd())
            {
                gameMgr.SetGameState(StateType.GameEnd);
                return;
            }

            // 다음 타석은 다음 타순부터 (이닝이 바뀌어도 이어진다)
            gameInfo.ResetCount();
            gameMgr.attackTeam.NextBatter();

            if (gameInfo.outCount >= GameInfo.OUT_MAX)
            {
                // 턴 대전의 경기는 내 공격 반 이닝 하나 : 세 번째 아웃이면 끝난다 (상대의 반 이닝은 서버가 맡는다).
                gameMgr.SetGameState(gameMgr.isTurnVersus ? StateType.GameEnd : StateType.ChangeInning);
                return;
            }

            SettleRunners();
            NewBatter();

            if (gameMgr.CheckPlayerChange())
                return;

            gameMgr.SetGameState(StateType.BatterAdmission);
        }

        // 이번 타석이 시작될 때의 아웃 수와, 이번 타석에 이미 점수로 센 주자 : 타석 중에 모듈이 바뀌어도 (시뮬레이션 전환) 이어지도록 로컬 모듈들이 함께 쓴다
        static int outsAtBat;
        static HashSet<PlayerAIAttack> scoredRunners = new HashSet<PlayerAIAttack>();

        /// <summary>
        /// 타자가 타석에 들어선다 : 상대 투수를 적어 두고 (득점하면 그 투수의 실점), 아웃 수를 센다.
        /// </summary>
        protected void ThrowPitch()
        {
            // 포수는 앉아서 기다리고, 투수는 대기 모션에서
            Player catcher = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
            if (catcher != null && catcher.parameter != null)
                catcher.Reset();
            Player pitcher = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);
            if (pitcher == null || pitcher.parameter == null)
                return;
            pitcher.Reset();
            pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);
        }

        protected void OnEnterAtBat()
        {
            GameRecorder.OnEnterAtBat(gameMgr.attackTeam.curBatter, gameMgr.defenseTeam.pitcher);
            outsAtBat = gameInfo.outCount;
            scoredRunners.Clear();
        }

        /// <summary>
        /// 홈을 밟은 (아웃이 아닌) 주자를 점수로 (홈런이면 모두) : 주자의 득점, 투수의 실점, 타자의 타점 (실책과 병살은 타점 없음).
        /// </summary>
        protected virtual void CountRuns()
        {
            AttackAIManager runnerMgr = gameMgr.playerMgr.runnerMgr;
            // 홈런은 타자와 누상의 주자가 모두 들어온다. 볼넷, 사구는 밀려서 홈이 주어진 주자가 들어온다.
            bool homerun = gameInfo.hitResult == HitResult.Homerun;
            bool awarded = gameInfo.turnResult == TurnResult.BaseOnBalls || gameInfo.turnResult == TurnResult.HitByPitch;
            int runs = 0;
            for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_BATTER; pos <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++pos)
            {
                PlayerAIAttack runner = runnerMgr.GetRunner(pos);
                if (runner == null || !(runner.isScore || homerun || (awarded && runner.targetBase >= 4)) || runner.isOut || scoredRunners.Contains(runner))
                    continue;
                scoredRunners.Add(runner);
                GameRecorder.OnRunScored(runner.m_Player);
                ++runs;
            }
            if (runs == 0)
                return;

            gameInfo.AddScore(runs);
            if (gameMgr.defenseAIMgr.CatchErrorPlayerPosition == E_PLAYER_POSITION.ePP_NONE && gameInfo.outCount - outsAtBat < 2)
                GameRecorder.OnRunsBattedIn(gameMgr.attackTeam.curBatter, runs);
            gameMgr.gameInterface.OnRefreshScoreBoard();
        }

        /// <summary>
        /// 타석이 끝났다 : 결과를 타자와 투수 기록에, 이번 타석의 아웃을 투수 기록에.
        /// </summary>
        protected void OnAtBatEnd()
        {
            Player batter = gameMgr.attackTeam.curBatter;
            Player pitcher = gameMgr.defenseTeam.pitcher;
            for (int i = outsAtBat; i < gameInfo.outCount; ++i)
                GameRecorder.OnOut(pitcher);
            GameSituationType result = GetAtBatResult();
            GameRecorder.OnAtBatEnd(batter, pitcher, result);
            GameRecorder.OnSituation(batter, result);
            outsAtBat = gameInfo.outCount;
        }

        /// <summary>
        /// 치지 않은 (또는 헛친) 투구의 판정. 세 번째 스트라이크는 삼진, 네 번째 볼은 볼넷.
        /// </summary>
        protected HitResult GetPitchResult()
        {
            if (gameInfo.isHitByPitch)
                return HitResult.HitByPitch;
            if (gameInfo.isSwing || GameUtil.IsStrike(gameMgr.ballMgr.splineZeroPos))
                return (gameInfo.strikeCount >= GameInfo.STRIKE_MAX - 1) ? HitResult.StrikeOut : HitResult.Strike;
            return (gameInfo.ballCount >= GameInfo.BALL_MAX - 1) ? HitResult.Balls : HitResult.Ball;
        }

        /// <summary>
        /// 타석의 결과 : 판정(삼진, 볼넷, 사구, 홈런, 인정 2루타), 아니면 타자 주자가 아웃인지, 살았다면 몇 루까지 갔는지.
        /// </summary>
        protected GameSituationType GetAtBatResult()
        {
            switch (gameInfo.turnResult)
            {
                case TurnResult.StrikeOut: return GameSituationType.SO;
                case TurnResult.BaseOnBalls: return GameSituationType.BB;
                case TurnResult.HitByPitch: return GameSituationType.HBP;
                case TurnResult.Homerun:
                case TurnResult.Grandslam: return GameSituationType.HR;
                case TurnResult.GroundRuleDouble: return GameSituationType.HIT_2B;
            }
            if (gameInfo.hitResult == HitResult.Homerun) return GameSituationType.HR;
            if (gameInfo.hitResult == HitResult.GroundDouble) return GameSituationType.HIT_2B;

            PlayerAIAttack batterRunner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
            if (batterRunner == null || batterRunner.isOut)
            {
                if (gameInfo.outCount - outsAtBat >= 3) return GameSituationType.TP;
                if (gameInfo.outCount - outsAtBat == 2) return GameSituationType.GDP;
                if (gameInfo.hitResult == HitResult.BuntOut) return GameSituationType.SAC;
                return (gameInfo.hitResult == HitResult.GroundBall) ? GameSituationType.GO : GameSituationType.AO;
            }
            if (gameMgr.defenseAIMgr.CatchErrorPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
                return GameSituationType.E;
            switch (Mathf.Max(batterRunner.currentBase, batterRunner.safeBase))
            {
                case 2: return GameSituationType.HIT_2B;
                case 3: return GameSituationType.HIT_3B;
                case 4: return GameSituationType.HR;
            }
            return GameSituationType.HIT;
        }

        /// <summary>
        /// 타석이 끝나면 살아서 베이스에 선 주자(타자 주자 포함)를 그 베이스의 주자로 다시 세운다.
        /// 홈런의 타자와 주자는 (아직 베이스를 도는 중이어도, 점수를 서버가 세는 네트워크 경기에서도) 세우지 않는다.
        /// </summary>
        protected void SettleRunners()
        {
            AttackAIManager runnerMgr = gameMgr.playerMgr.runnerMgr;
            int[] onBase = new int[4];
            for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_BATTER; pos <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++pos)
            {
                PlayerAIAttack runner = runnerMgr.GetRunner(pos);
                if (runner != null && !runner.isOut && !runner.isScore && gameInfo.hitResult != HitResult.Homerun && runner.targetBase >= 1 && runner.targetBase <= 3)
                    onBase[runner.targetBase] = runner.m_Player.playerID;
            }
            gameMgr.playerMgr.ClearRunner();
            gameMgr.playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_BATTER);
            for (int i = 1; i <= 3; ++i)
            {
                if (onBase[i] != 0)
                    gameMgr.playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + (i - 1), onBase[i]);
            }
        }

        /// <summary>
        /// 지난 타자를 치우고 지금 타순의 타자를 세운다.
        /// </summary>
        protected void NewBatter()
        {
            gameMgr.playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_BATTER);
            gameMgr.playerMgr.CreateBatter();
        }
    }
}

/*
 * Holds every subsystem of one baseball match and routes game events between them. The constructor
 * creates the subsystems and makes attackTeam and defenseTeam point at the away and home Team
 * objects. Initialize then fills them from a DataManager and skips the visual and audio parts when
 * simulating. Update and FixedUpdate drive the per-frame subsystems unless the game is stopped,
 * and Destroy releases them. Event handlers such as OnThrowEnd, OnBallReport and OnJudgeReport
 * turn pitch, ball and fielding results into count changes, sounds, commentary, animator
 * parameters and network messages, all through the shared gameInfo. CalcAIPitchAndSteal replays
 * simulated pitches until one of them ends or changes the at-bat.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Match
{
    /// <summary>
    /// 게임 중 관리 클래스
    /// </summary>
    public class GameManager
    {
        #region 선언부

        /// <summary>
        /// Static, so it is shared by every GameManager instance, and neither Initialize nor
        /// Destroy touches it.
        /// </summary>
        public static delegateVoid onRefreshStrikeZone = null;

        /// <summary>
        /// Parameterless signature used for the static strike-zone refresh hook above.
        /// </summary>
        public delegate void delegateVoid();

        /// <summary>
        /// 플레이 회차
        /// </summary>
        public int playCount { get; private set; }

        /// <summary>
        /// 게임 기본 정보
        /// </summary>
        public GameInfo gameInfo { get; private set; }



        /// <summary>
        /// 게임 상태 정보
        /// </summary>
        private GameState gameState { get; set; }

        /// <summary>
        /// 게임 모드 정보
        /// </summary>
        public GameModule gameModule { get; private set; }

        /// <summary>
        /// 게임 모드 UI 변경
        /// </summary>
        public GameModuleUI gameModuleUI { get; private set; }

        /// <summary>
        /// 게임 인터페이스
        /// </summary>
        public GameInterface gameInterface { get; private set; }

        /// <summary>
        /// 게임 사운드 관리 클래스
        /// </summary>
        public GameSound gameSound { get; private set; }

        /// <summary>
        /// 게임 카메라
        /// </summary>
        public GameCamera gameCamera { get; private set; }

        /// <summary>
        /// 게임 기록 관리 클래스
        /// </summary>
        public GameRecorder gameRecorder { get; private set; }

        /// <summary>
        /// 게임 안에서 진행된 상황
        /// </summary>
        public GameSituation gameSituation { get; private set; }

        /// <summary>
        /// 서버로 보낸 상황
        /// </summary>
        public GameSituation sendSituation { get; private set; }

        /// <summary>
        /// 경기 진행 보조 클래스
        /// </summary>
        public GameKeeper gameKeeper { get; private set; }

        /// <summary>
        /// 미션 정보
        /// </summary>
        public GameMission gameMission { get; private set; }

        /// <summary>
        /// 기세 정보
        /// </summary>
        public GameForceSystem gameForce { get; private set; }

        /// <summary>
        /// 해설 관리 클래스
        /// </summary>
        public CommentaryManager commentaryMgr { get; private set; }

        /// <summary>
        /// 이펙트 매니져
        /// </summary>
        public EffectManager effectMgr { get; private set; }

        /// <summary>
        /// 공 오브젝트 매니져
        /// </summary>
        public BallManager ballMgr { get; private set; }

        /// <summary>
        /// 게임 내의 플레이어 매니져
        /// </summary>
        public PlayerManager playerMgr { get; private set; }

        /// <summary>
        /// AI 역할 클래스
        /// </summary>
        public AIPlayerFunction aiPlayerFunc { get; private set; }

        /// <summary>
        /// 수비 관리 클래스
        /// </summary>
        public DefenseAIManager defenseAIMgr { get; private set; }

        /// <summary>
        /// 리소스 캐시 관리 클래스
        /// </summary>
        public ResourceCacheManager resourceCacheMgr { get; private set; }

        /// <summary>
        /// 구장 오브젝트 관리 클래스
        /// </summary>
        public StadiumManager stadiumMgr { get; private set; }

        /// <summary>
        /// 선수 교체 관리 클래스
        /// </summary>
        public MatchChangeManager changeMgr { get; private set; }

        /// <summary>
        /// 스킬 처리 클래스
        /// </summary>
        public SkillCasting skillCasting { get; private set; }

        /// <summary>
        /// 컷씬 스킵 체크 타이머
        /// </summary>
        public CustomTimer skipTimer { get; private set; }

        /// <summary>
        /// 원정팀 데이터
        /// </summary>
        public Team awayTeam { get; private set; }

        /// <summary>
        /// 홈팀 데이터
        /// </summary>
        public Team homeTeam { get; private set; }

        /// <summary>
        /// 공격팀 데이터
        /// </summary>
        public Team attackTeam { get; private set; }

        /// <summary>
        /// 수비팀 데이터
        /// </summary>
        public Team defenseTeam { get; private set; }
        #endregion

        /// <summary>
        /// 현재 게임 형태
        /// </summary>
        public PlayModuleType curModuleType { get { return gameModule.curModule != null ? gameModule.curModule.GetModuleType() : PlayModuleType.Max; } }

        /// <summary>
        /// 로컬 게임인가
        /// </summary>
        public bool isLocalGame { get { return curModuleType == PlayModuleType.Local || curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.SingleView || isTurnVersus; } }

        /// <summary>
        /// 네트워크 게임인가
        /// </summary>
        public bool isNetworkGame { get { return curModuleType == PlayModuleType.Network || curModuleType == PlayModuleType.NetworkAI || curModuleType == PlayModuleType.NetworkView; } }

        /// <summary>
        /// 유저 게임인가
        /// </summary>
        public bool isManualGame { get { return curModuleType == PlayModuleType.Local || curModuleType == PlayModuleType.Network || isTurnVersus || isTutorial || isHomerun; } }

        /// <summary>
        /// AI 게임인가
        /// </summary>
        public bool isAIGame { get { return curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.NetworkAI; } }

        /// <summary>
        /// 관전 게임인가
        /// </summary>
        public bool isViewGame { get { return curModuleType == PlayModuleType.SingleView || curModuleType == PlayModuleType.NetworkView; } }

        /// <summary>
        /// 튜토리얼 모드인가
        /// </summary>
        public bool isTutorial { get { return curModuleType == PlayModuleType.Tutorial; } }

        /// <summary>
        /// 결승전 토너먼트인가
        /// </summary>
        public bool isTurnVersus { get { return curModuleType == PlayModuleType.TurnVersus; } }

        /// <summary>
        /// 홈런 더비 또는 홈런 모드인가
        /// </summary>
        public bool isHomerun { get { return curModuleType == PlayModuleType.HomerunDerby || curModuleType == PlayModuleType.HomerunMode; } }

        /// <summary>
        /// 홈런 더비인가
        /// </summary>
        public bool isHomerunDerby { get { return curModuleType == PlayModuleType.HomerunDerby; } }

        /// <summary>
        /// 홈런 모드 인가
        /// </summary>
        public bool isHomerunMode { get { return curModuleType == PlayModuleType.HomerunMode; } }

        /// <summary>
        /// 지명타자제 적용인가
        /// </summary>
        public bool isWithDH { get { return gameInfo.isWithDH; } }

        /// <summary>
        /// 올스타 게임인가
        /// </summary>
        public bool isAllStar { get { return gameInfo.isAllStar; } }


        /// <summary>
        /// 포수리드 on/off
        /// </summary>
        public bool isCatcherLead { get { return GameSetting.IsPlayOptionCatcherLead; } }

        /// <summary>
        /// 수비 자동 트랙킹 on/off
        /// </summary>
        public bool isAutoTracking { get { return GameSetting.IsPlayOptionAutoTracking; } }

        /// <summary>
        /// 타격 자동 체크 on/off
        /// </summary>
        public bool isAutoRelease { get { return isLocalGame && GameSetting.IsPlayOptionAutoRelease; } }

        /// <summary>
        /// 투구 자동 체크 on/off
        /// </summary>
        public bool isAutoThrow { get { return isLocalGame && GameSetting.IsPlayOptionAutoThrow; } }

        /// <summary>
        /// 주루 자동 체크 on/off
        /// </summary>
        public bool isAutoRunning { get { return isLocalGame && GameSetting.IsPlayOptionAutoRunning; } }

        /// <summary>
        /// 게임이 멈췄는지 체크 
        /// </summary>
        public bool isGameStop { get { return (isLocalGame || isTutorial || isHomerun) && gameInfo.isGameStop; } }

        /// <summary>
        /// Maps the current play module to one of three play types. SingleAI and NetworkAI give
        /// Simul, and SingleView and NetworkView give View. Every other module gives Play,
        /// including Local, Network, Tutorial, the homerun modes and the Max value returned when no
        /// module is active.
        /// </summary>
        public PlayType playType
        {
            // Same AI and view groupings as isAIGame and isViewGame, so these two places must be
            // changed together if a module type is added.
            get
            {
                if (curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.NetworkAI)
                    return PlayType.Simul;
                else if (curModuleType == PlayModuleType.SingleView || curModuleType == PlayModuleType.NetworkView)
                    return PlayType.View;
                return PlayType.Play;
            }
        }
        /// <summary>
        /// One handler slot per animator event type, indexed by casting AnimatorEventType to an
        /// integer. Any type other than Max passed to the two animator functions below must
        /// therefore have an integer value of 0 or 1, or the array index is out of range.
        /// </summary>
        private AnimatorEventDelegate[] m_AnimatorEvent = new AnimatorEventDelegate[2];
        /// <summary>
        /// Handlers receive the Player whose animator raised the event.
        /// </summary>
        public delegate void AnimatorEventDelegate(Player player);

        #region 초기화
        /// <summary>
        /// Creates every owned subsystem up front, so the public properties are non-null before
        /// Initialize runs. gameKeeper, gameMission, effectMgr and skipTimer are not created here
        /// and stay null until Initialize assigns them.
        /// </summary>
        public GameManager()
        {
            playCount = 0;
            gameInfo = new GameInfo();
            gameState = new GameState();
            gameModule = new GameModule();
            gameModuleUI = new GameModuleUI();
            gameInterface = new GameInterface();
            gameSound = new GameSound();
            gameCamera = new GameCamera();
            gameRecorder = new GameRecorder();
            gameSituation = new GameSituation();
            // A separate GameSituation instance from gameSituation, so the record of what was sent
            // can differ from what happened locally.
            sendSituation = new GameSituation();
            gameForce = new GameForceSystem();

            commentaryMgr = new CommentaryManager();
            ballMgr = new BallManager();
            playerMgr = new PlayerManager();
            aiPlayerFunc = new AIPlayerFunction();
            defenseAIMgr = new DefenseAIManager();
            resourceCacheMgr = new ResourceCacheManager();
            stadiumMgr = new StadiumManager();
            changeMgr = new MatchChangeManager();
            skillCasting = new SkillCasting();

            // Both teams are created empty here and are only filled from data in Initialize.
            awayTeam = new Team();
            homeTeam = new Team();
            // These are references to the same Team objects, not copies. The match starts with the
            // away team batting, and ChangeInning later swaps the two references.
            attackTeam = awayTeam;
            defenseTeam = homeTeam;
        }

        /// <summary>
        /// 데이터 매니져들을 초기화한다
        /// </summary>
        /// <param name="dataMgr">게임에 필요한 데이터</param>
        public bool Initialize(DataManager dataMgr, bool simulator)
        {
            // The order matters: gameInfo is reset from setInfo before the teams load their data,
            // and later subsystems read the initialized teams and gameInfo.
            playCount = dataMgr.playCount;

            gameInfo.Reset(dataMgr.setInfo);
            // Hold counts are reset separately from the general info reset.
            gameInfo.ResetHoldCount();

            awayTeam.Initialize(dataMgr.teamMgr.awayTeam);
            homeTeam.Initialize(dataMgr.teamMgr.homeTeam);

            // When simulating, sound, camera, resource cache, ball, defense AI and stadium are
            // left constructed but not initialized. Code paths that use them, such as Update or
            // stadium day/night changes, must not run in that mode.
            if (!simulator)
            {
                gameSound.Initialize();
                gameCamera.Initialize();

                resourceCacheMgr.Initialize(false);

                ballMgr.Initialize();
                defenseAIMgr.Initialize();
                stadiumMgr.Initialize();
            }

            // The player manager gets the simulator flag itself and initializes in both modes.
            playerMgr.Initialize(simulator);
            // The recorder receives this manager, so it can reach the other subsystems through it.
            gameRecorder.Initialize(this);

            gameInterface.Initialize();

            // Both the local situation log and the sent-situation log start empty for each
            // initialization.
            gameSituation.Initialize();
            sendSituation.Initialize();

            // A GameKeeper is created only for these four game modes. Elsewhere it stays null, and
            // CheckPlayerChange then applies AI substitutions directly instead of routing them
            // through GameKeeper.
            if (dataMgr.gameMode == GameMode.Season || dataMgr.gameMode == GameMode.TurnVersus || dataMgr.gameMode == GameMode.HomerunMode || dataMgr.gameMode == GameMode.ClubOccupy)
                gameKeeper = new GameKeeper(this);

            // The effect manager is found by scene object name. If there is no such object or it
            // has no EffectManager component, effectMgr stays null, and the effect calls in this
            // class check for null before using it.
            GameObject effectMgr_obj = GameObject.Find("EffectManager");
            if( effectMgr_obj != null )
            {
                effectMgr = effectMgr_obj.GetComponent<EffectManager>();
                if( effectMgr != null )   effectMgr.Initialize();
            }

            // The mission object is taken by reference from the data manager, not created here.
            gameMission = dataMgr.gameMission;

            // A new timer is made on every Initialize and starts active, so SkipUpdate ignores
            // taps until more than one second of frame time has passed.
            skipTimer = new CustomTimer();
            skipTimer.Active = true;

            // Sets the UI penalty indicator from the data manager's flag.
            SetPanelty(dataMgr.isPanelty);

            // Runs after the subsystems are set up. There is no failure path, so Initialize
            // returns true whenever it completes without throwing.
            Utility.CalcStrikeZone();

            return true;
        }

        /// <summary>
        /// 초기화된 정보들을 파괴한다
        /// </summary>
        public void Destroy()
        {
            // Only the mission, keeper, stadiumMgr, gameSound, resourceCacheMgr and changeMgr
            // references are cleared. Initialize and Update dereference gameSound and stadiumMgr,
            // so a destroyed instance has to be replaced by a new GameManager rather than
            // initialized again.
            gameMission = null;

            // The keeper exists only in some modes, so it is cleared only when present.
            if( gameKeeper != null )
            {
                gameKeeper.Clear();
                gameKeeper = null;
            }

            // These four are destroyed without null checks and rely on the constructor having
            // created them.
            gameSituation.Destroy();
            sendSituation.Destroy();
            gameRecorder.Destroy();
            gameCamera.Destroy();

            if (gameSound != null)
                gameSound.Destroy();

            if (resourceCacheMgr != null)
                resourceCacheMgr.Destroy();

            // The method name is used as the StadiumManager class declares it.
            if (stadiumMgr != null)
                stadiumMgr.Destory();

            if (changeMgr != null)
                changeMgr.Destroy();

            if (effectMgr != null)
                effectMgr.Destroy();

            // The player manager is destroyed but its reference is kept.
            if (playerMgr != null)
                playerMgr.Destoy();

            stadiumMgr = null;
            gameSound = null;
            resourceCacheMgr = null;
            changeMgr = null;
        }
        #endregion

        #region 업데이트
        /// <summary>
        /// 게임 안의 오브젝트들을 업데이트한다
        /// </summary>
        public void Update()
        {
            // While the game is stopped, every frame sets the time scale to zero and skips all
            // updates. Nothing in this class sets it back, so resuming time must happen elsewhere.
            if (isGameStop)
            {
                Time.timeScale = 0.0f;
                return;
            }

            // Order per frame: ball, camera, sound, both teams, commentary and stadium, then the
            // skip input check last.
            ballMgr.Update(); 
            gameCamera.Update(); //카메라
            gameSound.Update(); //공수교대 시 응원 사운드

            // Both teams update each frame whether they are batting or fielding.
            awayTeam.Update(); //원정
            homeTeam.Update();

            commentaryMgr.Update();
            stadiumMgr.Update();

            // Skip handling runs after the scene updates, so a tap acts on the state reached this
            // frame.
            SkipUpdate();
        }

        /// <summary>
        /// Physics-rate work with the same stop check as Update. Players move first, then defense
        /// AI and runners, then the state machine evaluates the result, and the camera follows
        /// last.
        /// </summary>
        public void FixedUpdate()
        {
            if (isGameStop)
            {
                Time.timeScale = 0.0f;
                return;
            }

            // Players are updated before the defense AI and runners, so those two see positions
            // from this step.
            playerMgr.Update();

            defenseAIMgr.Update();
            playerMgr.UpdateRunner();

            // The game state machine runs after all movement, so state transitions see the
            // positions from this step.
            gameState.Update(); //경기 플레이
            gameCamera.FixedUpdate();   //카메라
        }

        /// <summary>
        /// Debounces cutscene skipping. While the timer is active it only accumulates frame time,
        /// and once it passes one second it deactivates. While inactive, a left mouse press or tap
        /// asks the interface to skip. If the interface refuses, the timer stays inactive so the
        /// next tap can try again. Otherwise the timer is re-armed, so a second skip needs more
        /// than another second.
        /// </summary>
        public void SkipUpdate()
        {
            // 컷신 스킵 체크 타이머
            if (skipTimer.Active)
            {
                // Frame time is added every Update call, so the one-second window is measured in
                // game frames and is not advanced when the game is stopped.
                skipTimer.AddDeltaTime();

                if (skipTimer.Time > 1.0f)
                    skipTimer.Active = false;
            }
            else if (Input.GetMouseButtonDown(0))
            {
                // If there is no interface, the press still re-arms the timer without skipping
                // anything.
                if (gameInterface != null)
                {
                    if (gameInterface.OnSkip() == false)
                        return;
                }

                skipTimer.Active = true;
            }
        }
        #endregion

        #region 애니메이터가 호출하는 함수
        /// <summary>
        /// 애니메이터가 호출했을 때 실행될 함수를 등록한다
        /// </summary>
        /// <param name="type">등록하고자 하는 애니메이션 타입</param>
        /// <param name="dele">등록하고자 하는 함수</param>
        public void SetOnAnimatorEventFunction(AnimatorEventType type, AnimatorEventDelegate dele)
        {
            // Max is the sentinel value and has no slot.
            if (type == AnimatorEventType.Max)
                return;

            // Replaces any earlier handler for this type rather than combining with it, so each
            // type has at most one handler. Passing null clears the slot.
            m_AnimatorEvent[(Int32)type] = dele;
        }

        /// <summary>
        /// 애니메이터가 호출했을 때 동작시킬 함수
        /// </summary>
        /// <param name="type"></param>
        /// <param name="player"></param>
        public void OnAnimatorEvent(AnimatorEventType type, Player player)
        {
            // The event is dropped silently for Max or when no handler has been registered.
            if (type == AnimatorEventType.Max)
                return;

            if (m_AnimatorEvent[(Int32)type] == null)
                return;

            m_AnimatorEvent[(Int32)type](player);
        }
        #endregion

        #region 게임 상태 관련 함수
        /// <summary>
        /// 게임 상태 설정
        /// </summary>
        /// <param name="type">설정하고자 하는 상태</param>
        public void SetGameState(StateType type, bool force = false)
        {
            // If an inning change is in progress and the caller asks for anything other than its
            // end, the end state is forced first, then the requested state is set below. Without
            // this, the inning change could be skipped over.
            StateType curType = gameState.curState;
            if (curType == StateType.ChangeInning)
            {
                if (type != StateType.ChangeInningEnd)
                {
                    gameState.SetState(StateType.ChangeInningEnd, true);
                }
            }

            // The three pre-pitch states also reset the batter's stance animation before the state
            // changes.
            switch (type)
            {
                case StateType.PlayerStatusView:
                case StateType.PitchAndSteal:
                case StateType.ThrowStart:
                    {
                        // The stance reset is skipped without error when there is no batter or no
                        // animator parameter set yet. The state change below still happens.
                        if (attackTeam == null || attackTeam.curBatter == null || attackTeam.curBatter.parameter == null)
                            break;

                        // Resets the batter's attack situation to 0 for its current role.
                        playerMgr.SetAtkSituation(attackTeam.curBatter.playerRole, 0);

                        // A batter whose bBunt parameter is set goes to the bunt start animation,
                        // and all other batters go to the normal hitting wait animation.
                        if (attackTeam.curBatter.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()))
                        {
                            attackTeam.curBatter.PlayAnimationState("ATTACKER.BATTER.B_BUNT.START");
                        }
                        else
                        {
                            attackTeam.curBatter.PlayAnimationState("ATTACKER.BATTER.B_HIT_WAIT.HIT_WAIT");
                        }
                    }
                    break;
            }

            // Always reached, so the requested state is set even when the stance reset was
            // skipped.
            gameState.SetState(type, force);
        }

        /// <summary>
        /// 현재 게임 상태를 읽어온다
        /// </summary>
        /// <returns>현재 게임의 상태</returns>
        public StateType GetGameState()
        {
            // Reads the state machine's current state without changing it.
            return gameState.curState;
        }

        /// <summary>
        /// 다음 게임 상태를 읽어온다
        /// </summary>
        /// <returns>다음 게임의 상태</returns>
        public StateType GetNextGameState()
        {
            // The state queued after the current one, as kept by the state machine.
            return gameState.nextState;
        }
        #endregion

        #region 게임 판단 함수
        /// <summary>
        /// Places the pitch indicator by moving pitchPos by the difference between the last SPMax
        /// entries of two BallData records for the same pitch. x moves by target minus pitch, and y
        /// moves by pitch minus target. For example, pitchPos (0.1, 0.5) with pitch SPMax (0.3,
        /// 0.2) and target SPMax (0.1, 0.05) gives (-0.1, 0.65).
        /// </summary>
        public void CalcAIPitchIndicatorPos()
        {
            BallData pitchBallData = BallDataTBL.GetBallData(gameInfo.pitchID);
            BallData targetBallData = BallDataTBL.GetBallData(gameInfo.pitchID, false);

            // Uses the last entry, so the ball data must have a count of at least 1 or the index
            // is -1.
            int index = pitchBallData.count - 1;
            gameInfo.pitchIndicatorPos = new Vector2(gameInfo.pitchPos.x - pitchBallData.SPMax[index].x + targetBallData.SPMax[index].x,
                gameInfo.pitchPos.y + pitchBallData.SPMax[index].y - targetBallData.SPMax[index].y);
        }

        public void OnSelectPitchType()
        {
            // A pitch ID below 1 means none has been chosen yet, and the pitcher's first pitch is
            // used instead.
            if (gameInfo.pitchID < 1)
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();

            // The AI flag follows the defending team, so a human pitcher's choice is processed
            // through the same path.
            aiPlayerFunc.CalcPitching(defenseTeam.pitcher, defenseTeam.isAI);
        }

        /// <summary>
        /// Plays the strikeout cutscene from either the batter's side or the pitcher's side and
        /// sets matching catcher and pitcher animator parameters.
        /// </summary>
        public void OnDirectionSO()
        {
            // viewRate is the percent chance of the batter-side cutscene. When the batting team is
            // mine it comes straight from the table. Otherwise it is 100 minus the pitcher-side
            // rate, so a pitcher-side value of 70 gives a 30 percent chance of the batter view.
            float viewRate = 100f;
            if (attackTeam.isMyTeam)
                viewRate = IngameDirectionConstTBL.GetData(eIngameDirectionConst.CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM);
            else
                viewRate = 100 - IngameDirectionConstTBL.GetData(eIngameDirectionConst.CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM);

            // AI games always take the batter-side branch.
            if (isAIGame == true || Utility.CheckRandomPer100(viewRate) == true)
            {
                // A swinging strikeout and a called strikeout use different cutscenes, and each
                // has left- and right-handed variants chosen by the batter's hand.
                if (gameInfo.isSwing == true)
                {
                    if (attackTeam.curBatter.isLeftHand == true)
                        PlayDirection(IngameDirectionType.StrikeOut_L);
                    else
                        PlayDirection(IngameDirectionType.StrikeOut_R);
                }
                else
                {
                    if (attackTeam.curBatter.isLeftHand == true)
                        PlayDirection(IngameDirectionType.Looking_StrikeOut_L);
                    else
                        PlayDirection(IngameDirectionType.Looking_StrikeOut_R);
                }

                // Marks the catch as finished. With no live runners, the catcher gets one of three
                // detail types: half the time 101, otherwise 102 for a left-handed batter and 100
                // for a right-handed one.
                if (defenseTeam.catcher != null)
                {
                    defenseTeam.catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);

                    if (playerMgr.GetAliveRunnerCount() == 0)
                    {
                        if (Utility.CheckRandomPer100(50f) == true)
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 101);
                        else if (attackTeam.curBatter.isLeftHand == true)
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 102);
                        else
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 100);
                    }
                }
            }
            else
            {
                // The pitcher-side cutscene. When outCount has reached 3 the change variant plays
                // instead and no catcher parameters are set.
                if (gameInfo.outCount < 3)
                {
                    if (defenseTeam.pitcher.isLeftHand == true)
                        PlayDirection(IngameDirectionType.StrikeOut_Pitcher_L);
                    else
                        PlayDirection(IngameDirectionType.StrikeOut_Pitcher_R);

                    // As above but without the random 101 choice, and regardless of runners.
                    if (defenseTeam.catcher != null)
                    {
                        defenseTeam.catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);

                        if (attackTeam.curBatter.isLeftHand == true)
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 102);
                        else
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 100);
                    }
                }
                else
                {
                    if (defenseTeam.pitcher.isLeftHand == true)
                        PlayDirection(IngameDirectionType.StrikeOut_Change_L);
                    else
                        PlayDirection(IngameDirectionType.StrikeOut_Change_R);
                }
            }

            // Sets the pitcher's reaction only while the inning is not over. It is derived from
            // score, inning score, home side and inning, and is skipped when the helper reports
            // situation 0.
            if (defenseTeam.pitcher != null && gameInfo.outCount < 3)
            {
                INNING_END_EMOTION_TYPE emotionType = Utility.GetInningEndEmotionType(gameInfo.homeScore, gameInfo.awayScore, gameInfo.inningScore, defenseTeam.pitcher.isHomeTeam, gameInfo.inning);

                int situation;
                int sO_Index;
                Utility.GetPSOMotionType(emotionType, gameInfo.homeScore, gameInfo.awayScore, defenseTeam.pitcher.isHomeTeam, out situation, out sO_Index);

                if (situation != 0)
                    playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, situation, sO_Index);
            }

            // Only non-AI games vibrate the device.
            if(!isAIGame) GameSetting.PlayVibrate();
        }

        /// <summary>
        /// Resolves a finished pitch that was not put in play: it updates runners and the batter's
        /// animator, applies the count change and announcements for the hit result, then informs
        /// the plate umpire and the scoreboard.
        /// </summary>
        public void OnThrowEnd()
        {
            // The batter cancels the swing animation only when there was no swing: the parameter
            // is 1 for a taken pitch and 0 for a swing.
            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
                player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), gameInfo.isSwing ? 0 : 1);

            // Runners not stealing from their base are sent back to it. Stealing runners are left
            // running.
            player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
            if (player != null && gameInfo.stealInfo.steal1Bto2B == false)
                player.aiAttack.SetActionStatus(AttackStatus.returnbase, false);

            player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
            if (player != null && gameInfo.stealInfo.steal2Bto3B == false)
                player.aiAttack.SetActionStatus(AttackStatus.returnbase, false);

            player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
            if (player != null && gameInfo.stealInfo.steal3BtoHome == false)
                player.aiAttack.SetActionStatus(AttackStatus.returnbase, false);

            // Only these five results change the count here. Any other result skips the switch,
            // but the umpire and scoreboard updates below still run with the existing turnResult.
            switch (gameInfo.hitResult)
            {
                case HitResult.Strike:
                    // The strike is added before the call sound is chosen, so a strikeCount of 1
                    // means this was the first strike and plays the first call. A second strike
                    // plays the other call.
                    gameInfo.IncStrikeCount();
                    gameInfo.turnResult = TurnResult.Strike;
                    gameInterface.OnTurnResult(gameInfo.turnResult, null);

                    if (gameInfo.isSwing == true)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.SwingStrike);
                    else
                        commentaryMgr.PlayCommentary(CommentatorSoundType.Strike);
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);

                    
                    if (gameInfo.strikeCount == 1) gameSound.PlaySound(EffectSoundType.CallStrike);
                    else gameSound.PlaySound(EffectSoundType.CallStrike2);

                    // The catcher is looked up through the global singleton's player manager
                    // rather than this instance's field.
                    Player playerC = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                    if (playerC != null) playerC.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    break;

                // A strikeout outs the batter through OnJudgeRunnerOut, which also adds the out
                // and sets turnResult to Out. The assignment after it then replaces Out with
                // StrikeOut, so this order must be kept.
                case HitResult.StrikeOut:
                    if (gameInfo.isSwing == true)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.SwingOut);
                    else
                        commentaryMgr.PlayCommentary(CommentatorSoundType.StrikeOut);

                    gameSound.PlaySound(EffectSoundType.CatcherCatch);
                    gameSound.PlaySound(EffectSoundType.CallStrikeOut);

                    OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                    gameInfo.turnResult = TurnResult.StrikeOut;
                    // The pitcher is shown with the result only when the defending team is mine.
                    gameInterface.OnTurnResult(gameInfo.turnResult, defenseTeam.isMyTeam ? defenseTeam.pitcher : null);
                    break;

                case HitResult.Ball:
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);
                    // The call sound is chosen by the integer 1 plus ballCount, read before
                    // IncBallCount. With 2 balls the value is 3, so the order of the
                    // EffectSoundType values matters here.
                    gameSound.PlaySound((EffectSoundType)(1 + gameInfo.ballCount));
                    gameInfo.IncBallCount();
                    gameInfo.turnResult = TurnResult.Ball;
                    gameInterface.OnTurnResult(gameInfo.turnResult, null);
                    commentaryMgr.PlayCommentary(CommentatorSoundType.Ball);

                    Player playerC1 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                    if (playerC1 != null) playerC1.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    break;

                // A walk. For an intentional walk the commentary is skipped, but the sounds and
                // runner advancement still happen.
                case HitResult.Balls:
                    if (gameInfo.isIBB == false) commentaryMgr.PlayCommentary(CommentatorSoundType.BaseOnBalls);
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);
                    gameSound.PlaySound(EffectSoundType.CallBaseOnBalls);

                    // The runners advance through the walk path with false here, and with true in
                    // the hit-by-pitch case below.
                    playerMgr.runnerMgr.OnBaseOnBalls(false);

                    gameInfo.turnResult = TurnResult.BaseOnBalls;
                    gameInterface.OnTurnResult(gameInfo.turnResult, null);

                    Player playerC2 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                    if (playerC2 != null) playerC2.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    break;

                // Stops the cheer over one second before the hit-by-pitch sounds, and sets the
                // catcher's bHit parameter instead of the catch-end flag.
                case HitResult.HitByPitch:
                    commentaryMgr.PlayCommentary(CommentatorSoundType.HitByPitch);
                    gameSound.StopCheer(1.0f);
                    gameSound.PlaySound(EffectSoundType.HitByPitch);
                    gameSound.PlaySound(EffectSoundType.CallHitByPitch);

                    playerMgr.runnerMgr.OnBaseOnBalls(true);

                    gameInfo.turnResult = TurnResult.HitByPitch;
                    gameInterface.OnTurnResult(gameInfo.turnResult, null);

                    if(!isAIGame) GameSetting.PlayVibrate();

                    Player playerC5 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                    if (playerC5 != null) playerC5.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), 1);
                    break;
            }

            // The home-plate umpire always receives the final turnResult, after any change made by
            // the switch.
            Judge judge = playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if (judge != null)
                judge.SetTurnResult(gameInfo.turnResult);

            gameInterface.OnRefreshScoreBoard();
        }

        /// <summary>
        /// Hands the bunt to the batter's animator: the trigger fires, and the swing type and
        /// whether contact was made are copied from gameInfo.
        /// </summary>
        public void OnBunt()
        {
            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
            {
                player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true);
                player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)gameInfo.swingType);
                player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), gameInfo.isHit ? 1 : 0);
            }
        }

        /// <summary>
        /// Same as the bunt but without a trigger; the bSwing flag marks that a swing happened.
        /// </summary>
        public void OnSwing()
        {
            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
            {
                player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)gameInfo.swingType);
                player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), gameInfo.isHit ? 1 : 0);
                player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 1);
            }
        }

        /// <summary>
        /// The module and its UI are always switched together with the same force flag, so they
        /// stay matched.
        /// </summary>
        public void ChangeModule(PlayModuleType type, bool force = false)
        {
            gameModule.Change(type, force);
            gameModuleUI.Change(type, force);
        }

        /// <summary>
        /// Swaps the batting and fielding references: in the top of the inning the away team bats,
        /// and in the bottom the home team bats.
        /// </summary>
        public void ChangeInning(InningType type, bool bSimulator = false)
        {
            if (type == InningType.Top)
            {
                attackTeam = awayTeam;
                defenseTeam = homeTeam;
            }
            else
            {
                attackTeam = homeTeam;
                defenseTeam = awayTeam;
            }

            // Both teams' pitcher-change flags are cleared at every half-inning change.
            attackTeam.isPitcherChange = false;
            defenseTeam.isPitcherChange = false;

            // The simulator has no initialized stadium, so it skips the day/night lighting update
            // for the inning.
            if( bSimulator == false )
                stadiumMgr.SetInningDayNight(gameInfo.inning);
        }

        public void ChangePlayer(FieldType teamType, List<ChangeData> changeList, int[] runnerIDs)
        {
            // Applying a player change ends the local pause.
            gameInfo.isMyPause = false;

            // The team whose players change is chosen by field type, independently of which team
            // is batting.
            Team team = (teamType == FieldType.Away) ? awayTeam : homeTeam;
            foreach (ChangeData data in changeList)
            {
                // A change the team rejects is skipped, and the remaining changes are still tried.
                if (team.ChangePlayer(data.outPlayerID, data.inPlayerID) == false)
                    continue;

                // Runner syncing only applies when base IDs are supplied and the changed team is
                // the one batting.
                if (runnerIDs == null)
                    continue;
                if (attackTeam.teamInfo.fieldType != team.teamInfo.fieldType)
                    continue;

                // runnerIDs holds one entry per base, 1B to 3B. If the outgoing player is on base
                // i, the runner at that base is rebuilt with the incoming player. For example,
                // runnerIDs {0, 42, 0} with outPlayerID 42 gives i = 1, which is the 2B slot.
                for (int i = 0; i < runnerIDs.Length; ++i)
                {
                    if (runnerIDs[i] != data.outPlayerID)
                        continue;

                    // Relies on the 1B, 2B and 3B runner positions having consecutive enum values.
                    SynchRunner((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i), data.inPlayerID);
                    break;
                }
            }

            // The list is re-sorted for the team's current role after all changes are applied.
            if (team == attackTeam)
                team.ChangeListSortForAttack();
            else
                team.ChangeListSortForDefense();
        }

        /// <summary>
        /// Reacts to events reported by the ball object, but only while it is a batted ball.
        /// Pitched and thrown balls are ignored.
        /// </summary>
        public void OnBallReport(ObjectReportType reportType)
        {
            if (ballMgr.ballType != BallType.HitBall)
                return;

            switch (reportType)
            {
                // Announces an infield fly only if the defense AI has judged one at the moment the
                // ball reports.
                case ObjectReportType.BallInfieldFlyJudgeTiming:
                    if (defenseAIMgr.IsInfieldFly == true)
                        gameInterface.OnTurnResult(TurnResult.InFieldFly, null);
                    break;
                // On the ball's first impact the camera stops tracing it.
                case ObjectReportType.BallImpact:
                    gameCamera.SetTraceBall(false);
                    
                    // In the homerun modes, a first bounce on a target mesh plays a hit effect at
                    // the impact point and a bump sound. Nothing else is judged here in those
                    // modes.
                    if (isHomerun)
                    {
                        if (ballMgr.ballPhysics.GetBallBounceItem(0).GetImapctMeshAttribute() == MeshAttribute.TG_Target)
                        {
                            if (effectMgr != null)
                                effectMgr.PlayEffectByPos(EffectType.CollisionTarget, ballMgr.ballPhysics.GetBallBounceItem(0).GetImpactPos());
                            gameSound.PlaySound(EffectSoundType.HitBump);
                        }
                    }
                    else
                    {
                        // A bunt ruled out is applied when the ball first lands.
                        if (gameInfo.hitResult == HitResult.BuntOut)
                        {
                            OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                        }
                        else if (gameInfo.isFoul == false)
                        {
                            // For a fair ground ball, hitting collision index 0 plays the fence
                            // sound. Otherwise the umpire calls fair only for wide balls, with
                            // LRValue beyond ±40, that are more than 30 from the origin. For
                            // example, LRValue -45 at distance 35 calls fair, while LRValue 20
                            // never does.
                            if (gameInfo.hitResult == HitResult.GroundBall)
                            {
                                Vector3 point = Vector3.zero;
                                int index = 0;
                                if (ballMgr.ballPhysics.IsCollision(out point, out index) && index == 0)
                                {
                                    gameSound.PlaySound(EffectSoundType.FenceHit);
                                }
                                else
                                {
                                    if (gameInfo.LRValue < -40.0f || gameInfo.LRValue > 40.0f)
                                    {
                                        if (ballMgr.GetBallPos().magnitude > 30.0f)
                                            gameSound.PlaySound(EffectSoundType.CallFair);
                                    }
                                }
                            }
                        }

                        // Hit commentary plays when an outfielder is fielding a batted ball. This
                        // happens even for fouls, since this check is outside the foul condition.
                        if (defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball && GameUtil.IsOutFielder(defenseAIMgr.CatchPlayerPosition))
                            commentaryMgr.PlayCommentary(CommentatorSoundType.Hit);
                    }

                    break;

                // When the ball stops on a ground-rule double, runners are advanced through the
                // runner manager.
                case ObjectReportType.BallEnd:
                    if (gameInfo.hitResult == HitResult.GroundDouble)
                        playerMgr.runnerMgr.OnGroundDouble();
                    break;

                // A dead ball ends a homerun by forcing the HomeRun state. For a ground-rule
                // double it posts the result and advances runners. In every case the ball object
                // is destroyed and the camera loses its target.
                case ObjectReportType.BallDead:

                    if (gameInfo.hitResult == HitResult.Homerun)
                    {
                        SetGameState(StateType.HomeRun, true);
                    }
                    else if (gameInfo.hitResult == HitResult.GroundDouble)
                    {
                        gameInfo.turnResult = TurnResult.GroundRuleDouble;
                        gameInterface.OnTurnResult(gameInfo.turnResult, null);
                        playerMgr.runnerMgr.OnGroundDouble();
                    }

                    ballMgr.DestroyBall();
                    gameCamera.SetTarget(null);

                    break;
            }
        }


        /// <summary>
        /// Turns reports from fielders and runners into out or safe calls. Only the side that
        /// controls the defense, whether locally or by AI, judges, and in network games it sends
        /// the outcome to the server.
        /// </summary>
        public void OnJudgeReport(AI_REPORT report, Player player, DefenseAI tagPlayer = null)
        {
            // Judgments are ignored once the game has ended or three outs are recorded. Fouls are
            // ignored unless the result is a fly out or bunt out, so a caught foul still counts.
            // Ground-rule doubles and home runs are ignored because runners advance automatically.
            if (gameInfo.IsGameEnd())
                return;
            if (gameInfo.outCount > 2)
                return;
            if (gameInfo.isFoul && gameInfo.hitResult != HitResult.FlyOut && gameInfo.hitResult != HitResult.BuntOut)
                return;
            if (gameInfo.hitResult == HitResult.GroundDouble || gameInfo.hitResult == HitResult.Homerun)
                return;

            switch (report)
            {
                // A caught fly always retires the batter.
                case AI_REPORT.eAR_FLY_CATCH:
                    OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                    break;
                case AI_REPORT.eAR_ERRORBALL_CATCH:
                    // Only the controlling or AI defense resolves the error throw. For any throw
                    // target other than the batter, the defense AI's error-judgment fields are
                    // cleared.
                    if (defenseTeam.isControl || defenseTeam.isAI)
                    {
                        // 해당 주자 특정이 안됬다.
                        // 선두 주자 처리를 위해 확인여부를 캐치하는 선수의 현재 포지션에 따라 달라진다.
                        // 원래는 Defender 기준으로 tagPlayer를 판단해야 하는데
                        // 투수가 공을 잡은 상태에서 바뀐 포지션 기준상으로 tagPlayer를 판단해야 보내야 할 선두 주자를 잡을 수 있다.
                        E_PLAYER_POSITION throwingTargetPos = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer);
                        if (throwingTargetPos != E_PLAYER_POSITION.ePP_BATTER)
                        {
                            defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                            defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
                            defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                        }
                        // No runner is identified here, so the network message uses the
                        // RUNNER_TOTAL value with the throw target.
                        if (isNetworkGame)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, throwingTargetPos);
                        }
                    }
                    break;
                case AI_REPORT.eAR_DEFENDER_BASE_CATCH:
                case AI_REPORT.eAR_DEFENDER_BASE_REACH:
                    // The runner ahead of the base the fielder is acting on. It is looked up even
                    // when this side does not judge.
                    PlayerAIAttack aiRunner = defenseAIMgr.GetBaseAheadRunner(player.aiDefense.ActionBase);

                    if (defenseTeam.isControl || defenseTeam.isAI)
                    {
                        // Records whether a runner-specific message was sent. If not, the generic
                        // RUNNER_TOTAL message below still tells the server the throw target.
                        bool isProcess = false;

                        E_PLAYER_POSITION throwingTargetPos = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, aiRunner);

                        if (throwingTargetPos != E_PLAYER_POSITION.ePP_BATTER)
                        {
                            defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                            defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
                            defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                        }
                        {
                            // Judges only a runner who is not already out and is in the
                            // base-catch-out state. If the runner has not reached the base it is
                            // out, and if it has it is safe.
                            if (aiRunner != null && aiRunner.isOut == false && aiRunner.isBaseCatchOutState == true)
                            {
                                if (aiRunner.isBaseReach == false)
                                {
                                    // 더블플레이 아웃시키기. 운영툴 사용
                                    if (defenseAIMgr.SIMULATION_TIME_BASE == true)
                                        if (defenseAIMgr.DoublePlaySituation == true)
                                            Debug.LogWarningFormat("[병살] 병살 상황 주자아웃. 주자 : {0}", aiRunner.m_Player.playerRole);

                                    OnJudgeRunnerOut(aiRunner.m_Player.playerRole, true);

                                    if (isNetworkGame)
                                    {
                                        Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(aiRunner.m_Player.playerRole, throwingTargetPos, true);
                                        isProcess = true;
                                    }
                                }
                                else
                                {
                                    // 더블플레이 세입시키기. 운영툴 사용
                                    if (defenseAIMgr.SIMULATION_TIME_BASE == true)
                                        if (defenseAIMgr.DoublePlaySituation == true)
                                            Debug.LogWarningFormat("[병살] 병살 상황 주자 세입. 주자 : {0}", aiRunner.m_Player.playerRole);

                                    OnJudgeRunnerOut(aiRunner.m_Player.playerRole, false);

                                    if (isNetworkGame)
                                    {
                                        Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(aiRunner.m_Player.playerRole, throwingTargetPos, false);
                                        isProcess = true;
                                    }
                                }
                            }
                        }

                        if (isNetworkGame == true && isProcess == false)
                            Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, throwingTargetPos);

                    }

                    break;

                case AI_REPORT.eAR_ATTACKER_BASE_REACH:
                    // The score check runs first, then the base just reached becomes the runner's
                    // safe base.
                    player.aiAttack.IsSuccessScore();
                    player.aiAttack.safeBase = player.aiAttack.currentBase;

                    // Locally, a bottom-of-ninth-or-later arrival that puts the home team ahead
                    // counts as a walk-off and forces the Score state. For example, with away 3,
                    // home 2 and two scoring runners, 3 < 4 ends the game. Network games report
                    // the arrival to the server instead.
                    if (defenseTeam.isControl || defenseTeam.isAI)
                    {
                        if (isLocalGame || isTutorial)
                        {
                            if (gameInfo.inning >= 9 && gameInfo.inningType == InningType.Bottom
                            && gameInfo.awayScore < gameInfo.homeScore + playerMgr.runnerMgr.GetScoreRunner())
                            {
                                // The batter gets at least first base as a safe base before the
                                // game is scored.
                                if (attackTeam.curBatter.aiAttack.safeBase == 0) attackTeam.curBatter.aiAttack.safeBase = 1;
                                SetGameState(StateType.Score, true);
                            }
                        }
                        else
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_BASE_REACH(player);
                        }
                    }
                    break;

                // A tag uses the same pattern as the base catch, but the tagged player is judged
                // directly. A missing player or attack AI is ignored.
                case AI_REPORT.eAR_DEFENDER_BASE_TAG:
                    if (defenseTeam.isControl || defenseTeam.isAI)
                    {
                        if (player != null && player.aiAttack != null)
                        {
                            bool isProcess = false;
                            E_PLAYER_POSITION throwingTargetPos = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, player.aiAttack);

                            if (throwingTargetPos != E_PLAYER_POSITION.ePP_BATTER)
                            {
                                defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                                defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
                                defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                            }
                            // Only a runner not yet out is judged: one still short of the base is
                            // out, and one already on it is safe.
                            if (player.aiAttack.isOut == false)
                            {
                                if (player.aiAttack.isBaseReach == false)
                                {
                                    OnJudgeRunnerOut(player.playerRole, true);

                                    if (isNetworkGame)
                                    {
                                        Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.playerRole, throwingTargetPos, true);
                                        isProcess = true;
                                    }
                                }
                                else
                                {
                                    OnJudgeRunnerOut(player.playerRole, false);

                                    if (isNetworkGame)
                                    {
                                        Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.playerRole, throwingTargetPos, false);
                                        isProcess = true;
                                    }
                                }
                            }

                            if (isNetworkGame == true && isProcess == false)
                                Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, throwingTargetPos);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies an out or safe call to the runner at a position and produces its count,
        /// scoreboard, sound, commentary and UI effects. The player manager and defense AI are
        /// informed last.
        /// </summary>
        public void OnJudgeRunnerOut(E_PLAYER_POSITION position, bool isOut)
        {
            // No runner at that position means no call is made.
            PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(position);
            if (runner == null)
                return;

            //이미 아웃처리 된 상태면 뭔가 꼬인 것 같다.
            if (runner.isOut)
            {
                // A runner already out is only logged, and the call is still applied.
                Debug.LogError("주자가 이미 아웃처리가 되어있어서 잘못된 동작을 할 수도 있다.");
            }

            runner.SetOut(isOut);

            // For an out: the cheer stops over one second, outs increase, the scoreboard refreshes
            // and turnResult becomes Out. Callers that need a different result must set it after
            // this call, as the strikeout case does.
            if (isOut)
            {
                gameSound.StopCheer(1.0f);
                gameInfo.IncOutCount();
                gameInterface.OnRefreshScoreBoard();
                gameInfo.turnResult = TurnResult.Out;
                gameInterface.OnTurnResult(gameInfo.turnResult, null);

                // targetBase 4 picks the home-plate call, and any other base picks the normal out
                // call.
                if (runner.targetBase == 4)
                    gameSound.PlaySound(EffectSoundType.CallHomeOut);
                else
                    gameSound.PlaySound(EffectSoundType.CallOut);

                // Outs on runners are counted after SetOut, so this call is included. The first
                // out picks commentary by context: steal, hold, foul fly or ground ball. A second
                // runner out plays double-play commentary.
                int outCount = playerMgr.GetOutRunnerCount();
                if (outCount == 1)
                {
                    if (gameInfo.isSteal == true)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.StealFail);
                    else if (gameInfo.holdBase != BaseType.Max)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
                    else if (gameInfo.hitResult == HitResult.FlyOut && gameInfo.isFoul == true)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.FoulFlyOut);
                    else if (gameInfo.hitResult == HitResult.GroundBall)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrowResult);
                }
                else if (outCount == 2)
                {
                    Debug.LogWarningFormat("[병살]성공! {0}회{1} {2}아웃 병살 성공!", gameInfo.inning, (gameInfo.inningType == InningType.Top) ? "초" : "말", gameInfo.outCount);
                    commentaryMgr.PlayCommentary(CommentatorSoundType.DoublePlay);
                }
            }
            else
            {
                // For a safe call, commentary plays only if no runner is out yet. Steal success
                // applies only when the position matches an active steal flag, and that runner is
                // passed to the UI.
                gameInfo.turnResult = TurnResult.Safe;
                Player steal = null;
                int outCount = playerMgr.GetOutRunnerCount();

                if (outCount == 0)
                {
                    if (gameInfo.isSteal == true)
                    {
                        if ((position == E_PLAYER_POSITION.ePP_RUNNER_1B && gameInfo.stealInfo.steal1Bto2B == true)
                            || (position == E_PLAYER_POSITION.ePP_RUNNER_2B && gameInfo.stealInfo.steal2Bto3B == true)
                            || (position == E_PLAYER_POSITION.ePP_RUNNER_3B && gameInfo.stealInfo.steal3BtoHome == true))
                        {
                            commentaryMgr.PlayCommentary(CommentatorSoundType.StealSuccess);
                            steal = runner.m_Player;
                        }
                    }
                    else if (gameInfo.holdBase != BaseType.Max)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
                    }
                }

                gameInterface.OnTurnResult(gameInfo.turnResult, steal);

                if (runner.targetBase == 4)
                    gameSound.PlaySound(EffectSoundType.CallHomeSafe);
                else
                    gameSound.PlaySound(EffectSoundType.CallSafe);
            }

            // Both branches end here, so the player manager and the defense AI always hear the
            // outcome along with the runner's target base.
            playerMgr.JudgeRunnerOut(isOut, runner.targetBase, runner.isCompete);
            defenseAIMgr.OnRunnerOut(isOut);
        }

        /// <summary>
        /// Turns a steal on or off for the runner at a base and stores its start delay in
        /// stealInfo. Turning it off stores a delay of 0.
        /// </summary>
        public void SetStealToggle(E_PLAYER_POSITION position, bool steal)
        {
            float stealDelayTime = 0.0f;
            if (steal)
            {
                Player player = playerMgr.GetPlayer(position);
                if (player != null)
                {
                    // The base delay is random and depends on the runner's speed and whether the
                    // attack is AI.
                    stealDelayTime = Utility.GetRandomStealDelayTime(attackTeam.isAI, player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
                    if (defenseTeam.catcher != null)
                    {
                        // If the catcher's defense exceeds the runner's speed by more than the
                        // table minimum, the gap is clamped to StatCompareMax and scaled to 0–1,
                        // then used to interpolate an extra delay. For example, 80 against 50 with
                        // a maximum of 50 gives 0.6, and with offsets 0 to 0.5 that adds 0.3. The
                        // sum is then capped by the table start-time value for AI or manual play.
                        float diffStat = defenseTeam.catcher.playerStatus.GetStatus(PlayerStatusType.C_Defense) - player.playerStatus.GetStatus(PlayerStatusType.C_Speed);
                        if (diffStat > GameConfigTBL.GetData(GameConfigType.StatCompareMin))
                        {
                            diffStat = Mathf.Min(diffStat, GameConfigTBL.GetData(GameConfigType.StatCompareMax)) / GameConfigTBL.GetData(GameConfigType.StatCompareMax);
                            float addStealDelayTime = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMin), GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMax), diffStat);
                            stealDelayTime += addStealDelayTime;

                            if (attackTeam.isAI)
                            {
                                stealDelayTime = Mathf.Min(stealDelayTime, GameConfigTBL.GetData(GameConfigType.StealStartTimeMinAI));
                            }
                            else
                            {
                                stealDelayTime = Mathf.Min(stealDelayTime, GameConfigTBL.GetData(GameConfigType.StealStartTimeMin));
                            }
                        }
                    }
                }
                // When the force system is active, its delay replaces everything computed above.
                if (gameForce.isActive) stealDelayTime = gameForce.runForce.StealDelayTime;
            }

            // Only the three runner positions store anything. For any other position the computed
            // values are discarded.
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    gameInfo.stealInfo.steal1Bto2B = steal;
                    gameInfo.stealInfo.stealDelayTime1Bto2B = stealDelayTime;
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    gameInfo.stealInfo.steal2Bto3B = steal;
                    gameInfo.stealInfo.stealDelayTime2Bto3B = stealDelayTime;
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    gameInfo.stealInfo.steal3BtoHome = steal;
                    gameInfo.stealInfo.stealDelayTime3BtoHome = stealDelayTime;
                    break;
            }
        }

        /// <summary>
        /// Compares each base with the requested player IDs, where 0 means an empty base. On the
        /// first mismatch it removes all three runners and recreates them from the IDs. For
        /// example, bases holding (10, none, 30) with a request of (10, 20, 30) rebuild at i = 1.
        /// </summary>
        public void SynchRunner(int runnerID1, int runnerID2, int runnerID3)
        {
            Player player = null;

            int[] runnerIDs = new int[3];
            runnerIDs[0] = runnerID1;
            runnerIDs[1] = runnerID2;
            runnerIDs[2] = runnerID3;

            for (int i = 0; i < 3; ++i)
            {
                // Adding i to the 1B value relies on the three runner positions being consecutive
                // in the enum.
                player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                if (player == null)
                {
                    if (runnerIDs[i] == 0)
                        continue;
                }
                else 
                {
                    if (player.playerID == runnerIDs[i])
                        continue;
                }

                // A single mismatch rebuilds every base, not just the one that differs. Later
                // iterations then compare against the freshly created runners.
                playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
                playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, runnerID1);
                playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, runnerID2);
                playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, runnerID3);
            }
        }

        public void SynchRunner(E_PLAYER_POSITION eRunner, int runnerId)
        {
            // Only base runner positions are accepted. With no runner at the base this does
            // nothing, so it replaces runners but never adds one.
            if (eRunner < E_PLAYER_POSITION.ePP_RUNNER_1B || eRunner > E_PLAYER_POSITION.ePP_RUNNER_3B)
                return;
            Player player = playerMgr.GetPlayer(eRunner);
            if (player == null)
                return;

            // The same player already on the base needs no rebuild.
            if (player.playerID == runnerId)
                return;

            playerMgr.DestoyPlayer(eRunner);

            playerMgr.CreateRunner(eRunner, runnerId);

        }

        /// <summary>
        /// Re-sends to the server the network status that matches the current local state, so both
        /// sides line up again. Most cases resend only if gameInfo.matchStatus shows that step was
        /// already completed.
        /// </summary>
        public void OnSynchMatchState()
        {
            switch (GetGameState())
            {
                case StateType.None:
                    // From the idle state, a team still in play gets InPlayEnd reported, and then
                    // the state is forced to Wait.
                    if (homeTeam.matchPlayerState == MatchPlayerStatus.Play || awayTeam.matchPlayerState == MatchPlayerStatus.Play)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    SetGameState(StateType.Wait, true);
                    break;

                case StateType.Wait:
                    Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    break;

                case StateType.DefenseLineupInfo:
                    if (gameInfo.matchStatus == MatchStatus.IntroComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                    break;
                case StateType.BatterAdmission:
                    if (gameInfo.matchStatus == MatchStatus.BatterAdmissionComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                    break;

                // Re-entering PitchAndSteal by force also runs SetGameState's batter stance reset
                // again.
                case StateType.PitchAndSteal:
                    SetGameState(StateType.PitchAndSteal, true);
                    break;

                // Repeats pitch selection and then reports both the pitcher and the batter ready
                // to throw.
                case StateType.ThrowWait:
                    OnSelectPitchType();
                    Instance.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
                    Instance.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
                    break;

                // Only marks the attack side's throw as finished; nothing is sent.
                case StateType.Throw:
                    gameInfo.isAttackThrowEnd = true;
                    break;

                case StateType.TurnEnd:
                    if (gameInfo.matchStatus == MatchStatus.TurnEndComplete) 
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
                    break;

                case StateType.Score:
                    if (gameInfo.matchStatus == MatchStatus.ScoreComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
                    break;

                case StateType.ChangeInningEnd:
                    Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
                    break;

                case StateType.ThrowEnd:
                case StateType.ControlEnd:
                case StateType.HomeRun:
                    if (gameInfo.matchStatus == MatchStatus.InPlayEnd) Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    break;

                case StateType.ChangePlayer:
                    if (gameInfo.matchStatus == MatchStatus.ChangePlayerComplete) 
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                    break;

                // When the pause is not this client's own, an unpause is sent.
                case StateType.Pause:
                    if (gameInfo.isMyPause == false)
                    {
                        gameInfo.isMyPause = false;
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Restores some stamina to the fielding pitcher at the start of a half-inning. Nothing
        /// happens in the first inning.
        /// </summary>
        public void RecoveryPitcherStamina()
        {
            if (gameInfo.inning > 1)
            {
                float pitcherRecovery = defenseTeam.pitcher.playerStatus.GetStatus(PlayerStatusType.P_Recovery);
                float progress = 0.0f;

                List<GameSituationInfo> list = null;

                // Reads the half-inning just before the current one: for the top of inning n that
                // is the bottom of n-1, and for the bottom of n it is the top of n.
                if (gameInfo.inningType == InningType.Top)
                    list = gameSituation.GetListToInning(gameInfo.inning - 1, InningType.Bottom);
                else
                    list = gameSituation.GetListToInning(gameInfo.inning, InningType.Top);

                if (list != null)
                {
                    // progress counts the plate appearances in that half-inning that ended in one
                    // of the listed outcomes. Other situation types are not counted.
                    foreach (GameSituationInfo info in list)
                    {
                        if (info.situation == GameSituationType.HIT ||
                            info.situation == GameSituationType.HIT_2B ||
                            info.situation == GameSituationType.HIT_3B ||
                            info.situation == GameSituationType.HR ||
                            info.situation == GameSituationType.BB ||
                            info.situation == GameSituationType.HBP ||
                            info.situation == GameSituationType.SF ||
                            info.situation == GameSituationType.SAC ||
                            info.situation == GameSituationType.SO ||
                            info.situation == GameSituationType.GO ||
                            info.situation == GameSituationType.AO ||
                            info.situation == GameSituationType.GDP ||
                            info.situation == GameSituationType.TP)
                        {
                            ++progress;
                        }
                    }
                }

                // staminaRate is derived from the pitcher's recovery stat and the table's maximum
                // and minimum.
                float staminaRate = Utility.CalcStatus(GameRuleData.RECOVERY_INN_PROTAGE_MAX, GameRuleData.RECOVERY_INN_PROTAGE_MIN, pitcherRecovery);
                float recoveryInnBasic = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_BASIC);
                float recoveryInnLimit = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_LIMIT);
                float recoveryInnVariableBasic = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_BASIC);
                float recoveryInnVariableCon = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_DECREASE_CON);

                // value = basic + progress × pitchCount × con ÷ outs ÷ variableBasic. For example,
                // basic 5, progress 4, 60 pitches, con 0.1, 12 outs and variableBasic 10 give 5 +
                // 24 ÷ 12 ÷ 10 = 5.2. The pitcher's recorded outs must be nonzero for this term to
                // be finite.
                float staminaValue = recoveryInnBasic + (progress * defenseTeam.pitcher.playerBase.pitchCount * recoveryInnVariableCon) / defenseTeam.pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs) / recoveryInnVariableBasic;
                // The gain is the value times the rate, capped at the limit. For example, 5.2 ×
                // 0.8 = 4.16 is under a limit of 10 and is added in full.
                defenseTeam.pitcher.StaminaValue += Mathf.Min(staminaValue * staminaRate, recoveryInnLimit);
            }
        }

        /// <summary>
        /// Reduces the fielding pitcher's stamina after a pitch. Network games skip it entirely.
        /// </summary>
        public void CalcPitcherStamina(DecreaseStaminaType type, int count = 1)
        {
            if (isNetworkGame)
                return;

            float decMaxCon = 0;
            float decMinCon = 0;

            // The release quality picks the table's minimum and maximum cost. Any release not
            // listed uses the Power values.
            switch (gameInfo.pitchRelease)
            {
                case PitchRelease.Normal:
                    decMaxCon = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Max);
                    decMinCon = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Min);
                    break;
                case PitchRelease.Best:
                    decMaxCon = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Max);
                    decMinCon = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Min);
                    break;
                case PitchRelease.Fail:
                    decMaxCon = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Max);
                    decMinCon = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Min);
                    break;
                default:
                    decMaxCon = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Max);
                    decMinCon = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Min);
                    break;
            }

            Player player = defenseTeam.pitcher;
            // The cost is interpolated by releaseRate and multiplied by count. For example, min
            // 0.5, max 1.5 and rate 0.4 give 0.9, and count 2 gives 1.8.
            float decreaseStamina = Mathf.Lerp(decMinCon, decMaxCon, gameInfo.releaseRate);
            decreaseStamina *= count;

            switch (type)
            {
                // Hits and home runs add a fixed extra cost. Hold replaces the whole cost,
                // ignoring release quality and count.
                case DecreaseStaminaType.Hit:
                    decreaseStamina += GameRuleTBL.GetData(GameRuleData.Hit_Decrease_Con);
                    break;
                case DecreaseStaminaType.Homerun:
                    decreaseStamina += GameRuleTBL.GetData(GameRuleData.HR_Decrease_Con);
                    break;
                case DecreaseStaminaType.Hold:
                    decreaseStamina = GameRuleTBL.GetData(GameRuleData.HoldStaminaMinus);
                    break;
            }

            // The full-count rule multiplies the final cost, including the Hold value.
            if (gameInfo.gameRule == GameRule.FullCount)
                decreaseStamina *= GameRuleTBL.GetData(GameRuleData.Fullcount_StaminaMinus_Protage);

            player.StaminaValue -= decreaseStamina;
            // Stamina is clamped at zero and never goes negative.
            if (player.StaminaValue < 0.0f)
                player.StaminaValue = 0.0f;
        }

        /// <summary>
        /// Runs the AI substitution checks in a fixed order: defense pitcher, defense fielder,
        /// attack batter, attack runner. The first check that picks someone is applied and returns
        /// true. A failed change or completion returns false immediately without trying later
        /// checks.
        /// </summary>
        public bool CheckPlayerChange()
        {
            if (defenseTeam.isAI == true)
            {
                {
                    //교체 AI
                    int changePlayerIndex = -1;

                    // In network games a check runs only while the team has a pause count above
                    // zero. Offline it always runs, and all-star games use their own pitcher
                    // check.
                    if (isNetworkGame == false || defenseTeam.pauseCount > 0)
                    {
                        if (isAllStar)
                            changePlayerIndex = aiPlayerFunc.CheckPitcherChange_AllStar();
                        else
                            changePlayerIndex = aiPlayerFunc.CheckPitcherChange();
                    }

                    if (changePlayerIndex != -1)
                    {
                        // Start takes false for a defensive change and true for an offensive one.
                        // Change takes the incoming player's ID first and the outgoing player's
                        // second.
                        changeMgr.Start(false);
                        if (changeMgr.Change(defenseTeam.pitchers[changePlayerIndex].playerID, defenseTeam.pitcher.playerID) == false)
                            return false;

                        List<ChangeData> tempChagngeData = null;
                        if (changeMgr.ChangeComplete(out tempChagngeData) == false)
                            return false;

                        // Network games pause and send the change to the server, and the
                        // defense-side branches here do not change the local state. Offline,
                        // without a keeper the change is applied directly and the state moves to
                        // ChangePlayer; with a keeper it goes through GameKeeper and the game
                        // pauses.
                        if (isNetworkGame)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                            Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == defenseTeam, tempChagngeData);
                        }
                        else
                        {	
                            if (gameKeeper == null)
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                ChangePlayer(defenseTeam.teamInfo.fieldType, tempChagngeData, null);
                                SetGameState(StateType.ChangePlayer);
                            }
                            else
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == defenseTeam, tempChagngeData);
                                SetGameState(StateType.Pause, true);
                            }
                        }
						
                        return true;
                    }
                }

                {
                    // The fielder check returns an index into the bench batters and the position
                    // to replace. Both must be valid for a change.
                    int changeDefenderIndex = -1;
                    PlayerPosition teamPosition = PlayerPosition.Max;

                    if(isNetworkGame == false || defenseTeam.pauseCount > 0)
                        changeDefenderIndex = aiPlayerFunc.CheckDefenderChange(out teamPosition);
                    if (changeDefenderIndex != -1 && teamPosition != PlayerPosition.Max)
                    {
                        changeMgr.Start(false);
                        // The outgoing player is whoever currently holds that defensive position.
                        if (changeMgr.Change(defenseTeam.batters[changeDefenderIndex].playerID, defenseTeam.defender[teamPosition].playerID) == false)
                            return false;

                        List<ChangeData> tempChagngeData = null;
                        if (changeMgr.ChangeComplete(out tempChagngeData) == false)
                            return false;

                        if (isNetworkGame)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                            Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == defenseTeam, tempChagngeData);
                        }
                        else
                        {
                            if (gameKeeper == null)
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                ChangePlayer(defenseTeam.teamInfo.fieldType, tempChagngeData, null);
                                SetGameState(StateType.ChangePlayer);
                            }
                            else
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == defenseTeam, tempChagngeData);
                                SetGameState(StateType.Pause, true);
                            }
                        }

                        return true;
                    }
                }
            }

            if (attackTeam.isAI == true)
            {
                {
                    int changeBatterIndex = -1;
                    if (isNetworkGame == false || attackTeam.pauseCount > 0)
                        changeBatterIndex = aiPlayerFunc.CheckBatterChange();
                    if (changeBatterIndex != -1)
                    {
                        changeMgr.Start(true);
                        // A pinch hitter replaces the current batter.
                        if (changeMgr.Change(attackTeam.batters[changeBatterIndex].playerID, attackTeam.curBatter.playerID) == false)
                            return false;

                        List<ChangeData> tempChagngeData = null;
                        if (changeMgr.ChangeComplete(out tempChagngeData) == false)
                            return false;

                        if (isNetworkGame)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                            Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == attackTeam, tempChagngeData);
                            // Unlike the defense-side network branches, offensive network changes
                            // also force the local Pause state.
                            SetGameState(StateType.Pause, true);
                        }
                        else
                        {
                            if (gameKeeper == null)
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                ChangePlayer(attackTeam.teamInfo.fieldType, tempChagngeData, null);
                                SetGameState(StateType.ChangePlayer);
                            }
                            else
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == attackTeam, tempChagngeData);
                                SetGameState(StateType.Pause, true);
                            }
                        }

                        return true;
                    }
                }

                {
                    // A pinch runner needs both a bench index and the runner being replaced.
                    int changeRunnerIndex = -1;
                    Player rewardRunner = null;

                    if (isNetworkGame == false || attackTeam.pauseCount > 0)
                        changeRunnerIndex = aiPlayerFunc.CheckRunnerChange(out rewardRunner);

                    if (changeRunnerIndex != -1 && rewardRunner != null)
                    {
                        changeMgr.Start(true);
                        if (changeMgr.Change(attackTeam.batters[changeRunnerIndex].playerID, rewardRunner.playerID) == false)
                            return false;

                        List<ChangeData> tempChagngeData = null;
                        if (changeMgr.ChangeComplete(out tempChagngeData) == false)
                            return false;

                        if (isNetworkGame)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                            Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == attackTeam, tempChagngeData);
                            SetGameState(StateType.Pause, true);
                        }
                        else
                        {
                            if (gameKeeper == null)
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                ChangePlayer(attackTeam.teamInfo.fieldType, tempChagngeData, null);
                                SetGameState(StateType.ChangePlayer);
                            }
                            else
                            {
                                gameSound.PlaySound(EffectSoundType.CallTime);
                                GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == attackTeam, tempChagngeData);
                                SetGameState(StateType.Pause, true);
                            }
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Simulates pitches for the current at-bat until one of them ends the at-bat or must be
        /// played out, then breaks and leaves gameInfo describing that pitch. Balls, strikes, pitch
        /// counts and stamina of the skipped pitches are applied inside the loop. Each pass first
        /// resets results, refreshes skills, centres the hit indicator, sets up runners and chooses
        /// a random pitch.
        /// </summary>
        public void CalcAIPitchAndSteal()
        {
            while (true)
            {
                gameInfo.ResetResult();
                skillCasting.RefreshGamePlayers();
                gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;

                // 좌우다른 보폭의 주자 세팅
                playerMgr.runnerMgr.OnEnterPitchAndSteal();

                // Each pass chooses a new random pitch and recomputes the AI release, hit timing
                // and indicator before building the flight path.
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();

                aiPlayerFunc.CalcPitching(defenseTeam.pitcher, true);

                gameInfo.aiHitTiming = aiPlayerFunc.CalcAIHitTimming(gameInfo.pitchRelease);

                CalcAIPitchIndicatorPos();

                BallData pitchBallData = BallDataTBL.GetBallData(gameInfo.pitchID);
                // The ball path starts from the AI simulation start point and ends at the chosen
                // pitch position, and the hit-by-pitch and strike checks below read it.
                ballMgr.BuildSplinePoint(pitchBallData, gameInfo.ballMovement, GameUtil.aiSimulPitchStart, gameInfo.pitchPos);

                // A hit batter always ends the loop, before any steal or swing decision is made.
                gameInfo.isHitByPitch = playerMgr.CheckHitByPitch();
                if (gameInfo.isHitByPitch == true)
                    break;

                // 도루, Lead Off
                playerMgr.aiPlayerFunc.CalcRunnerSteal();
                playerMgr.aiPlayerFunc.CalcRunnerLead();

                gameInfo.aiBunt = false;
                gameInfo.aiSwing = false;
                // buntType is computed here and again inside the bunt branch.
                gameInfo.aiBunt = aiPlayerFunc.CalcActiveBunt(defenseTeam.pitcher, attackTeam.curBatter);
                gameInfo.buntType = aiPlayerFunc.CalcAIBuntLR();

                if (gameInfo.aiBunt == true)
                {
                    gameInfo.buntType = aiPlayerFunc.CalcAIBuntLR();
                    // hitRatio = 0.9 − buntTiming ÷ ballSpeed. For example, 3 and 40 give 0.825.
                    gameInfo.hitRatio = 0.9f - (Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed);
                    gameInfo.isBuntReady = true;

                    playerMgr.OnBunt();

                    gameInfo.isBuntReady = false;

                    // A missed or fouled bunt adds a strike and loops again while under two
                    // strikes. A missed non-foul bunt during a steal breaks instead, so the steal
                    // is played out. With two strikes, or on contact, the loop ends.
                    if (gameInfo.isHit == false || gameInfo.isFoul == true)
                    {
                        if (gameInfo.strikeCount < 2)
                        {
                            if (gameInfo.isFoul == false && gameInfo.isSteal == true)
                                break;

                            gameInfo.IncStrikeCount();
                            if (isNetworkGame == false)
                                defenseTeam.pitcher.IncPitchCount(1);
                            CalcPitcherStamina(DecreaseStaminaType.Throw);
                        }
                        else
                            break;
                    }
                    else
                        break;

                    continue;
                }

                // 스윙 결정
                float battingeye = attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);
                // The AI decides whether to swing from the release, the path's crossing point, its
                // batting eye, the count and its handedness.
                gameInfo.aiSwing = aiPlayerFunc.CalcAISwing(gameInfo.pitchRelease, ballMgr.splineZeroPos, battingeye, gameInfo.ballCount, gameInfo.strikeCount, attackTeam.curBatter.isLeftHand);

                if (gameInfo.aiSwing == false)
                {
                    // A taken pitch adds a strike or a ball unless it would be the third strike or
                    // the fourth ball, which ends the loop. An active steal also ends it after the
                    // count is updated.
                    if (GameUtil.IsStrike(ballMgr.splineZeroPos) == true)
                    {
                        if (gameInfo.strikeCount < 2)
                            gameInfo.IncStrikeCount();
                        else
                            break;
                    }
                    else
                    {
                        if (gameInfo.ballCount < 3)
                            gameInfo.IncBallCount();
                        else
                            break;
                    }

                    if (gameInfo.isSteal == true)
                        break;

                    if (isNetworkGame == false)
                        defenseTeam.pitcher.IncPitchCount(1);
                    CalcPitcherStamina(DecreaseStaminaType.Throw);
                }
                else
                {
                    // On a swing the hit ratio is computed before the swing is resolved, since
                    // OnSwing uses it.
                    CalcAIHitRatio();
                    playerMgr.OnSwing(gameInfo.hitIndicatorPos);

                    // A foul adds a strike only under two strikes, so fouls with two strikes loop
                    // again without changing the count. A miss is handled like a missed bunt, and
                    // contact breaks out of the loop.
                    if (gameInfo.isFoul == true)
                    {
                        if (gameInfo.strikeCount < 2)
                            gameInfo.IncStrikeCount();

                        if (isNetworkGame == false)
                            defenseTeam.pitcher.IncPitchCount(1);
                        CalcPitcherStamina(DecreaseStaminaType.Throw);
                    }
                    else if (gameInfo.isHit == false)
                    {
                        if (gameInfo.strikeCount < 2)
                        {
                            if (gameInfo.isSteal == true)
                                break;

                            gameInfo.IncStrikeCount();
                            if (isNetworkGame == false)
                                defenseTeam.pitcher.IncPitchCount(1);
                            CalcPitcherStamina(DecreaseStaminaType.Throw);
                        }
                        else
                            break;
                    }
                    else
                        break;

                    continue;
                }
            }
        }

        /// <summary>
        /// AI 타자의 스윙 시작 지점 (hitRatio) : 모든 AI 의 투구 계산과, 사람이 던진 공에 AI 가 스윙할 때.
        /// </summary>
        public void CalcAIHitRatio()
        {
            // Searches spline parameters from 0.8 in steps of 0.005 for the first point whose
            // distance along z from ThrowDistance − 1 is at least aiHitTiming. It then steps back
            // once and refines upward in steps of 0.001. If the condition already holds at 0.8, or
            // the search reaches 1.0, it uses 0.7.
            float maxRatio = 0.8f;
            float splineOffset = 0.005f;
            Vector3 position = new Vector3();
            float distance = 0.0f;

            for (int i = 0; i < 40; ++i)
            {
                if (maxRatio >= 1.0f)
                {
                    maxRatio = 0.7f;
                    break;
                }

                position = ballMgr.splineBall.FindPosition(maxRatio);
                distance = Mathf.Abs(position.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f));

                // On the first match the search steps back one coarse step, then moves forward in
                // fifths of a step until the condition holds again or five sub-steps are used.
                if (distance >= gameInfo.aiHitTiming)
                {
                    if (i == 0 || i == 40)
                    {
                        maxRatio = 0.7f;
                        break;
                    }

                    maxRatio -= splineOffset;
                    for (int j = 0; j < 5; ++j)
                    {
                        position = ballMgr.splineBall.FindPosition(maxRatio);
                        distance = Mathf.Abs(position.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f));

                        if (distance >= gameInfo.aiHitTiming)
                            break;

                        maxRatio += (splineOffset / 5.0f);
                    }
                    break;
                }

                maxRatio += (splineOffset);
            }

            // The swing starts earlier by the motion time divided by ball speed. For example, 0.86
            // with a motion time of 2 and a ball speed of 40 gives 0.81.
            gameInfo.hitRatio = maxRatio - Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed;
        }

        /// <summary>
        /// Picks at most one cheer and does nothing while one is already playing. The batter's own
        /// song has a 30% chance if it is longer than 5 characters. Otherwise a team cheer has a
        /// 30% chance. Failing both, a defensive cheer plays with two strikes.
        /// </summary>
        public void PlayCheer()
        {
            if (gameSound.isPlayingCheer == true)
                return;

            if (attackTeam.curBatter.playerBase.playerData.cheerSong.Length > 5 && Utility.CheckRandomPer100(30.0f))
            {
                gameSound.PlayCheer(attackTeam.curBatter.playerBase.playerData.cheerSong);
                return;
            }

            if (Utility.CheckRandomPer100(30.0f))
            {
                TeamListData teamData = TeamListTBL.GetData(attackTeam.teamInfo.teamID);
                if (teamData != null)
                {
                    int max = 0;
                    // Counts the usable team cheers among the first five, stopping at the first
                    // one shorter than 5 characters.
                    for (; max < 5; max++)
                    {
                        if (teamData.teamCheer[max].Length < 5)
                            break;
                    }

                    // The integer range excludes its upper bound, so rand runs from 0 to max + 1.
                    // Values 0 and 1 pick the two batting cheers for the batting side, and higher
                    // values pick teamCheer[rand − 2]. With 3 usable songs, rand is 0 to 4.
                    int rand = UnityEngine.Random.Range(0, max + 2);
                    switch (rand)
                    {
                        case 0: gameSound.PlayCheer(attackTeam == homeTeam ? CheerSoundType.Home_Bat : CheerSoundType.Away_Bat); break;
                        case 1: gameSound.PlayCheer(attackTeam == homeTeam ? CheerSoundType.Home_Bat2 : CheerSoundType.Away_Bat2); break;
                        default: gameSound.PlayCheer(teamData.teamCheer[rand-2]); break;
                    }
                }
                // Once the team-cheer roll succeeds, no further cheer is tried, even if the team
                // data is missing.
                return;
            }

            if (gameInfo.strikeCount == 2)
            {
                // Which defensive cheer plays depends on whether the home team is fielding.
                gameSound.PlayCheer(defenseTeam == homeTeam ? CheerSoundType.Away_Def : CheerSoundType.Home_Def);
                return;
            }
        }

        /// <summary>
        /// True once play is past the finishing inning, or in the finishing half of it. With a
        /// finish of 9 Bottom, 9 Top is false, while 9 Bottom and 10 are true.
        /// </summary>
        public bool IsFinishInning()
        {
            if (gameInfo.inning > gameInfo.finishInning ||
                (gameInfo.inning == gameInfo.finishInning && gameInfo.inningType == gameInfo.finishInningType))
                return true;

            return false;
        }

        /// <summary>
        /// Restores a saved match state from the data manager's loader: count, scoreboard, inning,
        /// team records, batting order, pitcher stamina and runners. Returns false only if gameInfo
        /// or its score is missing.
        /// </summary>
        public bool RestartMatch()
        {
            if (gameInfo == null || gameInfo.gameScore == null)
                return false;

            DataManager dataMgr = Instance.dataMgr;

            gameInfo.SetOutCount(dataMgr.gameLoader.outCount);
            gameInfo.SetStrikeCount(dataMgr.gameLoader.strikeCount);
            gameInfo.SetBallCount(dataMgr.gameLoader.ballCount);

            // The scoreboard is reset for innings 1 to the configured maximum before the saved
            // per-inning scores are written into it.
            gameInfo.gameScore.Reset(1, Config.gameMaxInning);
            gameInfo.gameScore.SetInning(dataMgr.gameLoader.playInning);
            gameInfo.gameScore.SetInningType(dataMgr.gameLoader.playInningType);

            gameInfo.gameScore.awayScore = dataMgr.gameLoader.awayTeamInfo.score;
            foreach (xInningScore score in dataMgr.gameLoader.awayTeamInfo.inningScore)
                gameInfo.gameScore.awayInningScore.SetScore(score.inning, score.score);

            gameInfo.gameScore.homeScore = dataMgr.gameLoader.homeTeamInfo.score;
            foreach (xInningScore score in dataMgr.gameLoader.homeTeamInfo.inningScore)
                gameInfo.gameScore.homeInningScore.SetScore(score.inning, score.score);

            gameInfo.gameScore.awayRecord.SetHits(dataMgr.gameLoader.awayTeamInfo.hitCount);
            gameInfo.gameScore.awayRecord.SetBalls(dataMgr.gameLoader.awayTeamInfo.ballCount);
            gameInfo.gameScore.awayRecord.SetErrors(dataMgr.gameLoader.awayTeamInfo.errorCount);

            gameInfo.gameScore.homeRecord.SetHits(dataMgr.gameLoader.homeTeamInfo.hitCount);
            gameInfo.gameScore.homeRecord.SetBalls(dataMgr.gameLoader.homeTeamInfo.ballCount);
            gameInfo.gameScore.homeRecord.SetErrors(dataMgr.gameLoader.homeTeamInfo.errorCount);

            // Swaps the batting and fielding references for the saved half-inning before the
            // batting order and pitcher are set, so attackTeam and defenseTeam are correct below.
            ChangeInning(dataMgr.gameLoader.playInningType);
            if (awayTeam == attackTeam)
                attackTeam.SetBattingOrder(dataMgr.gameLoader.awayTeamInfo.batterIndex);
            else
                attackTeam.SetBattingOrder(dataMgr.gameLoader.homeTeamInfo.batterIndex);

            // The current pitcher's pitch count starts again from zero.
            defenseTeam.pitcher.playerBase.pitchCount = 0;

            xPlayerData pitcher = null;
            // The saved stamina is found by the current pitcher's ID in the fielding team's saved
            // roster. The pitcher must be in that list, since its data is read without a null
            // check.
            if (defenseTeam == awayTeam)
            {
                foreach (xPlayerData data in dataMgr.gameLoader.awayTeamInfo.players)
                {
                    if (data.playerID == defenseTeam.pitcher.playerID)
                    {
                        pitcher = data;
                        break;
                    }
                }
            }
            else if (defenseTeam == homeTeam)
            {
                foreach (xPlayerData data in dataMgr.gameLoader.homeTeamInfo.players)
                {
                    if (data.playerID == defenseTeam.pitcher.playerID)
                    {
                        pitcher = data;
                        break;
                    }
                }
            }

            defenseTeam.pitcher.StaminaRate = pitcher.staminaRate;

            int r1 = dataMgr.gameLoader.runner_01base.playerID;
            int r2 = dataMgr.gameLoader.runner_02base.playerID;
            int r3 = dataMgr.gameLoader.runner_03base.playerID;
            // The bases are rebuilt from the saved runner IDs.
            SynchRunner(r1, r2, r3);

            return true;
        }

        /// <summary>
        /// Chooses the defensive formation. A manual formation (ID above 0) on a human team is used
        /// as it is. Otherwise an automatic one is picked from the table and the manual ID is
        /// cleared to 0.
        /// </summary>
        public void AdjustDefenseFormation()
        {
            if (defenseTeam.defenseForm.formationId <= 0 || defenseTeam.isAI)
            {
                defenseTeam.defenseForm.formationId = 0;

                // int.MaxValue means nothing has matched yet. Rows whose uID is not below the best
                // so far are skipped, so the lowest matching uID wins whatever the table order.
                int adjustFormation_uID = int.MaxValue;
                AutoFormationData formationOption = null;

                // Without a batter no row is tested, and the default formation is used.
                Player hitter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
                if (hitter != null)
                {
                    Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                    Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                    List<AutoFormationData> tempFormation = AutoDefenseFormationTBL.GetDataList();

                    for (int i = 0; i < tempFormation.Count; i++)
                    {
                        formationOption = tempFormation[i];
                        if (formationOption.uID >= adjustFormation_uID)
                            continue;

                        // The score is from my team's side; when the home team is not mine the
                        // away side is used. For example, a home team that is mine, leading 5–3,
                        // gives +2.
                        int curScore = (homeTeam.isMyTeam == true) ? gameInfo.homeScore - gameInfo.awayScore : gameInfo.awayScore - gameInfo.homeScore;

                        // Every range is inclusive on both ends: score, inning, outs, strikes and
                        // balls.
                        if (formationOption.scoreMin <= curScore && curScore <= formationOption.scoreMax &&
                            formationOption.inningMin <= gameInfo.inning && gameInfo.inning <= formationOption.inningMax &&
                            formationOption.outCountMin <= gameInfo.outCount && gameInfo.outCount <= formationOption.outCountMax &&
                            formationOption.strikeCountMin <= gameInfo.strikeCount && gameInfo.strikeCount <= formationOption.strikeCountMax &&
                            formationOption.ballCountMin <= gameInfo.ballCount && gameInfo.ballCount <= formationOption.ballCountMax)
                        {
                            // The row must flag the exact set of occupied bases. For example,
                            // runners on 1B and 3B match only runner1B3B, not runner1B.
                            if ((formationOption.runnerEmpty == 1 && runner1B == null && runner2B == null && runner3B == null) ||
                                (formationOption.runner1B == 1 && runner1B != null && runner2B == null && runner3B == null) ||
                                (formationOption.runner2B == 1 && runner1B == null && runner2B != null && runner3B == null) ||
                                (formationOption.runner3B == 1 && runner1B == null && runner2B == null && runner3B != null) ||
                                (formationOption.runner1B2B == 1 && runner1B != null && runner2B != null && runner3B == null) ||
                                (formationOption.runner1B3B == 1 && runner1B != null && runner2B == null && runner3B != null) ||
                                (formationOption.runner2B3B == 1 && runner1B == null && runner2B != null && runner3B != null) ||
                                (formationOption.runnerFull == 1 && runner1B != null && runner2B != null && runner3B != null))
                            {
                                // Speed ranges are checked only for occupied bases; an empty base
                                // passes.
                                if ((runner1B == null || (formationOption.runner1BSpeedMin <= runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed) && runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= formationOption.runner1BSpeedMax)) &&
                                    (runner2B == null || (formationOption.runner2BSpeedMin <= runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed) && runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= formationOption.runner2BSpeedMax)) &&
                                    (runner3B == null || (formationOption.runner3BSpeedMin <= runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed) && runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= formationOption.runner3BSpeedMax)))
                                {
                                    if (formationOption.hitterSpeedMin <= hitter.playerStatus.GetStatus(PlayerStatusType.C_Speed) && hitter.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= formationOption.hitterSpeedMax &&
                                        formationOption.hitterPowerMin <= hitter.playerStatus.GetStatus(PlayerStatusType.B_Power) && hitter.playerStatus.GetStatus(PlayerStatusType.B_Power) <= formationOption.hitterPowerMax)
                                    {
                                        // HitType 0 accepts any batter, 1 only left-handed and 2
                                        // only right-handed.
                                        if (formationOption.HitType == 0 ||
                                            (formationOption.HitType == 1 && hitter.isLeftHand == true) ||
                                            (formationOption.HitType == 2 && hitter.isLeftHand == false))
                                        {
                                            adjustFormation_uID = formationOption.uID;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The tutorial always falls back to the default formation.
                if (isTutorial)
                    adjustFormation_uID = int.MaxValue;

                if (adjustFormation_uID == int.MaxValue)
                {
                    defenseTeam.defenseForm.adjustFormId = (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID);
                }
                else
                {
                    defenseTeam.defenseForm.adjustFormId = AutoDefenseFormationTBL.GetFormationData(adjustFormation_uID).formationGroupID;
                }

                defenseAIMgr.SetFormation(defenseTeam.defenseForm.adjustFormId);
                
            }
            else
            {
                defenseAIMgr.SetFormation(defenseTeam.defenseForm.formationId);
            }
        }

        /// <summary>
        /// Nothing plays on low graphics quality or without an effect manager. The fireworks need
        /// an open stadium, inning 5 or later and a path longer than 5 characters. The flash needs
        /// only its path.
        /// </summary>
        public void PlayHomerunEffect()
        {
            if(GameSetting.gQuality == GameSetting.GrapicQuality.Low || effectMgr == null)
                return;

            if (stadiumMgr.stadiumData.isDome == false && gameInfo.inning >= 5 && stadiumMgr.stadiumData.HRFirePath.Length > 5)
                effectMgr.PlayEffect(EffectType.HomeRun, stadiumMgr.stadiumData.HRFirePath);

            if (stadiumMgr.stadiumData.HRFlashPath.Length > 5)
                effectMgr.PlayEffect(EffectType.Flash, stadiumMgr.stadiumData.HRFlashPath);
        }

        /// <summary>
        /// Cancels steals blocked by an occupied next base whose runner is not stealing. 2B is
        /// checked first, so cancelling it can also cancel 1B in the same call. For example,
        /// runners on 1B and 2B both stealing with 3B occupied and not stealing lose both steals.
        /// </summary>
        public void CheckStealToggle()
        {
            if (gameInfo.stealInfo.steal2Bto3B == true && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null && gameInfo.stealInfo.steal3BtoHome == false)
            {
                gameInfo.stealInfo.steal2Bto3B = false;
                gameInfo.stealInfo.stealDelayTime2Bto3B = 0.0f;
            }

            if (gameInfo.stealInfo.steal1Bto2B == true && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null && gameInfo.stealInfo.steal2Bto3B == false)
            {
                gameInfo.stealInfo.steal1Bto2B = false;
                gameInfo.stealInfo.stealDelayTime1Bto2B = 0.0f;
            }
        }

        /// <summary>
        /// Turns the hit indicator's offset from the strike zone centre into animator blend values,
        /// one per axis. A value is 0 exactly at the centre, otherwise a ratio between the centre
        /// and the half-width or half-height edge. It then returns the swing type for the pitch
        /// result.
        /// </summary>
        public SwingType GetHitSwingMotion(bool isBunt = false)
        {
            Player player = playerMgr.batter;

            float blendX = 0.0f;
            float blendY = 0.0f;
            

            if (gameInfo.hitIndicatorPos.x < Utility.strikeZoneCenter.x) blendX = Utility.Ratio(Utility.strikeZoneCenter.x, Utility.strikeZoneCenter.x + (Utility.strikeZoneSize.width / 2.0f), gameInfo.hitIndicatorPos.x);
            else if (gameInfo.hitIndicatorPos.x > Utility.strikeZoneCenter.x) blendX = -Utility.Ratio(Utility.strikeZoneCenter.x, Utility.strikeZoneCenter.x - (Utility.strikeZoneSize.width / 2.0f), gameInfo.hitIndicatorPos.x);
            if (gameInfo.hitIndicatorPos.y < Utility.strikeZoneCenter.y) blendY = Utility.Ratio(Utility.strikeZoneCenter.y, Utility.strikeZoneCenter.y + (Utility.strikeZoneSize.height / 2.0f), gameInfo.hitIndicatorPos.y);
            else if (gameInfo.hitIndicatorPos.y > Utility.strikeZoneCenter.y) blendY = -Utility.Ratio(Utility.strikeZoneCenter.y, Utility.strikeZoneCenter.y - (Utility.strikeZoneSize.height / 2.0f), gameInfo.hitIndicatorPos.y);

            player.parameter.SetParameterFLOAT("HIT Blend X", blendX);
            player.parameter.SetParameterFLOAT("HIT Blend Y", blendY);

            int hitBlendXYIndex = 0;

            // The grid index stays 0 when both blends are inside the dead zone. It is computed
            // only when at least one axis is outside.
            if(!(-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= blendX && blendX <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) &&
                -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY && blendY <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y)))
                hitBlendXYIndex = GetHitBlendXYIndex(blendX, blendY, player.isLeftHand);

            // A hit uses the foul or fair swing types and a hit batter always gets Normal.
            // Anything else uses the miss types, where index 0 falls to Hut_Center_1.
            if (gameInfo.isHit)
            {
                if (gameInfo.isFoul) return GetFoulSwingType(player, hitBlendXYIndex, isBunt);
                else return GetHitSwingType(player, hitBlendXYIndex, isBunt);
            }
            else if (gameInfo.isHitByPitch)
            {
                return SwingType.Normal;
            }
            else return GetHutSwingType(player, blendX, blendY, hitBlendXYIndex, isBunt);
        }

        /// <summary>
        /// Maps the blends to a keypad-like grid. X gives column 1, 2 or 3 against the dead zone,
        /// and Y then gives the final cell. The result is always 2, 4, 5, 6 or 8. For example, X
        /// beyond the dead zone on the plus side with Y inside it gives 6.
        /// </summary>
        public int GetHitBlendXYIndex(float blendX, float blendY, bool bLeft)
        {
            int hitBlendXYIndex = 5;

            if (blendX < -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X))
                hitBlendXYIndex = 1;
            else if (GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= blendX)
                hitBlendXYIndex = 3;
            else
                hitBlendXYIndex = 2;

            // Below the dead zone on Y the centre column gives 8. The outer columns give 8 or a
            // side cell depending on the batter's hand.
            if (blendY < -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y))
            {
                if (hitBlendXYIndex == 1)
                    hitBlendXYIndex = (bLeft == true) ? 8 : 4;
                else if (hitBlendXYIndex == 2)
                    hitBlendXYIndex = 8;
                else if (hitBlendXYIndex == 3)
                    hitBlendXYIndex = (bLeft == true) ? 6 : 8;
            }
            else if (GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY)
            {
                // Above the dead zone on Y the centre column gives 2. The outer columns give 2 or
                // a side cell depending on the batter's hand.
                if (hitBlendXYIndex == 1)
                    hitBlendXYIndex = (bLeft == true) ? 4 : 2;
                else if (hitBlendXYIndex == 2)
                    hitBlendXYIndex = 2;
                else if (hitBlendXYIndex == 3)
                    hitBlendXYIndex = (bLeft == true) ? 2 : 6;
            }
            else
            {
                // Inside the dead zone on Y, the columns map to 4, 5 and 6.
                if (hitBlendXYIndex == 1)
                    hitBlendXYIndex = 4;
                else if (hitBlendXYIndex == 2)
                    hitBlendXYIndex = 5;
                else if (hitBlendXYIndex == 3)
                    hitBlendXYIndex = 6;
            }

            return hitBlendXYIndex;
        }

        /// <summary>
        /// In the homerun modes, a home run gets ST_HR and anything else PowerSwing. A bunt gets
        /// BuntSwing. Otherwise the impact distance decides.
        /// </summary>
        public SwingType GetHitSwingType(Player player, int index, bool isBunt = false)
        {
            if (isHomerun)
            {
                return (gameInfo.hitResult == HitResult.Homerun) ? SwingType.ST_HR : SwingType.PowerSwing;
            }
            else if (isBunt)
            {
                return SwingType.BuntSwing;
            }
            else
            {
                float impactDistance = gameInfo.impactDistance;

                // A home run beyond the big-homerun distance picks one of two big swings with
                // equal odds. Any ball at or past the big-hit distance gets Power, and the rest
                // get Normal.
                if (Singleton<GameGlobal>.Inst.bigHomerunDistance < impactDistance && gameInfo.hitResult == HitResult.Homerun)
                    return (Utility.CheckRandomPer100(50.0f)) ? SwingType.Big_Homerun : SwingType.Super_Big_Homerun;
                if (Singleton<GameGlobal>.Inst.bigHitDistance <= impactDistance)
                    return SwingType.Power;

                return SwingType.Normal;
            }
        }

        public SwingType GetFoulSwingType(Player player, int index, bool isBunt = false)
        {
            // The only distinction for fouls is whether the batter bunted.
            return (isBunt) ? SwingType.BuntFoul : SwingType.Foul;
        }

        /// <summary>
        /// In the homerun modes the miss reaches about 70% of the time (a draw above 30 out of
        /// 100). Otherwise the miss animation depends on the count, the bunt flag and the grid
        /// index.
        /// </summary>
        public SwingType GetHutSwingType(Player player, float blendX, float blendY, int index, bool isBunt = false)
        {
            if (isHomerun)
            {
                return (UnityEngine.Random.Range(0.0f, 100.0f) > 30.0f) ? SwingType.Homerun_Reach : SwingType.Homerun_Miss;
            }
            else
            {
                // With two strikes a bunt gets BuntOut. A swing gets a random value from
                // StrikeOut_Bunt up to StrikeOut_Swing; the integer range excludes its upper
                // bound, so StrikeOut_Swing itself is never returned.
                if (gameInfo.strikeCount >= 2)
                {
                    return isBunt ? SwingType.BuntOut : (SwingType)UnityEngine.Random.Range((int)SwingType.StrikeOut_Bunt, (int)SwingType.StrikeOut_Swing);      
                }
                else
                {
                    if (isBunt)
                        return SwingType.BuntHut;

                    // Edge cells map to their direction. Any index not listed, including 0 from
                    // inside the dead zone, gives Hut_Center_1.
                    switch (index)
                    {
                        case 2:
                            return SwingType.Hut_Top;
                        case 4:
                            return SwingType.Hut_Left;
                        case 6:
                            return SwingType.Hut_Right;
                        case 8:
                            return SwingType.Hut_Bottom;
                        // In the centre cell, half the time gives Hut_Center_1. Otherwise a 0.5
                        // blend threshold on X, which differs by batter hand, picks center 2 or 3.
                        case 5:
                            if (player.isLeftHand)
                                return (Utility.CheckRandomPer100(50f) ? ((blendX < -0.5f) ? SwingType.Hut_Center_3 : SwingType.Hut_Center_2) : SwingType.Hut_Center_1);
                            else
                                return (Utility.CheckRandomPer100(50f) ? ((blendX > 0.5f) ? SwingType.Hut_Center_2 : SwingType.Hut_Center_3) : SwingType.Hut_Center_1);
                        default:
                            return SwingType.Hut_Center_1;
                    }
                }
            }
        }

        /// <summary>
        /// True when the AI situation row matches the current game. scoreUnit must lie within its
        /// range. The runner state, outs, strikes and balls must each match or be the -1 wildcard.
        /// The score type must match or be Any. A missing row gives false.
        /// </summary>
        public bool IsEqualSituation(int situationID, int scoreType, int scoreUnit)
        {
            AISituationData data = AISituationTBL.GetData(situationID);
            if (data != null && data.scoreUnitMin <= scoreUnit && scoreUnit <= data.scoreUnitMax)
            {
                if (data.runnerState == (BaseRunnerState)(-1) || data.runnerState == playerMgr.runnerMgr.GetBaseRunnerState())
                {
                    if (data.outCount == -1 || data.outCount == gameInfo.outCount)
                    {
                        if (data.strikeCount == -1 || data.strikeCount == gameInfo.strikeCount)
                        {
                            if (data.ballCount == -1 || data.ballCount == gameInfo.ballCount)
                            {
                                if ((int)data.scoreType == scoreType || data.scoreType == AISituationTBL.ScoreType.Any)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tests one cutscene condition code. 0 always passes, 1 needs impactDistance ≥ value, 2
        /// needs impactDistance ≤ value, 3 needs LRValue ≥ value and 4 needs LRValue ≤ value. For
        /// example, condition 1 with value 80 passes at 95. An unknown code logs an error and
        /// fails.
        /// </summary>
        private bool isDirectionCondition(int condition, int value)
        {
            switch (condition)
            {
                case 0:
                    return true;

                case 1:
                    if (value <= gameInfo.impactDistance)
                        return true;
                    break;

                case 2:
                    if (gameInfo.impactDistance <= value)
                        return true;
                    break;

                case 3:
                    if (value <= gameInfo.LRValue)
                        return true;
                    break;

                case 4:
                    if (gameInfo.LRValue <= value)
                        return true;
                    break;

                default: Debug.LogErrorFormat("not exist direction condition : {0}", condition); break;
            }

            return false;
        }

        /// <summary>
        /// Target codes 11, 12 and 13 pick the pitcher, catcher and batter. 14 and 15 use the given
        /// position. Any other code, such as the ball code 99 used by PlayDirection, returns null.
        /// </summary>
        private Player GetDirectionTargetPlayer(int targetType, E_PLAYER_POSITION position)
        {
            switch (targetType)
            {
                case 11: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);
                case 12: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                case 13: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
                case 14: return playerMgr.GetPlayer(position);
                case 15: return playerMgr.GetPlayer(position);
            }
            return null;
        }

        /// <summary>
        /// Plays a cutscene motion on its target. The motion text is parsed as the situation enum
        /// for that target's role, so a name missing from that enum makes Enum.Parse throw. The
        /// detail index is drawn from indexMin to indexMax inclusive.
        /// </summary>
        private void PlayDirectionMotion(int targetType, E_PLAYER_POSITION position, string motion, int indexMin, int indexMax)
        {
            Player player = GetDirectionTargetPlayer(targetType, position);

            if (player == null)
                return;

            switch (targetType)
            {
                case 11:
                    E_PITCHER_SITUATION pitchSituation = (E_PITCHER_SITUATION)Enum.Parse(typeof(E_PITCHER_SITUATION), motion);
                    playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, (int)pitchSituation, (int)UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;

                case 12:
                    E_CATCHER_SITUATION catchSituation = (E_CATCHER_SITUATION)Enum.Parse(typeof(E_CATCHER_SITUATION), motion);
                    playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_C, (int)catchSituation, (int)UnityEngine.Random.Range(indexMin, indexMax + 1));
                    // The catcher's Change motion moves the catcher to the pitcher's spot, then
                    // resets both players' positions.
                    if (catchSituation == E_CATCHER_SITUATION.Change)
                    {
                        player.SetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P).GetPosition());
                        playerMgr.ResetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P));
                        playerMgr.ResetPosition(player);
                    }
                    break;

                case 13:
                    E_BATTER_SITUATION batterSituation = (E_BATTER_SITUATION)Enum.Parse(typeof(E_BATTER_SITUATION), motion);
                    playerMgr.SetAtkSituation(E_PLAYER_POSITION.ePP_BATTER, (int)batterSituation, (int)UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;

                case 14:
                    E_BATTER_SITUATION atkSituation = (E_BATTER_SITUATION)Enum.Parse(typeof(E_BATTER_SITUATION), motion);
                    playerMgr.SetAtkSituation((E_PLAYER_POSITION)position, (int)atkSituation, (int)UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;

                case 15:
                    E_DEFENDER_SITUATION defSituation = (E_DEFENDER_SITUATION)Enum.Parse(typeof(E_DEFENDER_SITUATION), motion);
                    playerMgr.SetDefSituation((E_PLAYER_POSITION)position, (int)defSituation, (int)UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;
            }
        }

        /// <summary>
        /// Shorthand with no mirroring and the TOTAL position; the play time is discarded.
        /// </summary>
        public bool PlayDirection(IngameDirectionType type)
        {
            float playTime;
            return PlayDirection(type, out playTime, false);
        }

        /// <summary>
        /// Picks one cutscene group for the type by weighted chance among the groups whose
        /// conditions hold. It then sets up the camera, plays each row's motion and records the
        /// chained next cutscene. Returns false when nothing qualifies or the roll picks nothing.
        /// </summary>
        public bool PlayDirection(IngameDirectionType type, out float playTime, bool mirror, E_PLAYER_POSITION position = E_PLAYER_POSITION.TOTAL)
        {
            playTime = 0.0f;
            // The next-cutscene chain is cleared first, so a failed call never leaves an older
            // link in place.
            gameInfo.nextDirectionType = IngameDirectionType.Max;

            Dictionary<int, List<IngameDirectionConditionData>> conditionDatas = IngameDirectionConditionTBL.GetData(type);
            if (conditionDatas == null)
                return false;

            // The score is seen from the batting team. scoreType is 0 when tied, 1 when leading
            // and 2 when trailing.
            int score = (attackTeam == homeTeam) ? gameInfo.homeScore - gameInfo.awayScore : gameInfo.awayScore - gameInfo.homeScore;
            int scoreType = 0;
            if (score != 0)
                scoreType = (0 < score) ? 1 : 2;

            int prop = 0;
            Dictionary<int, List<IngameDirectionConditionData>> list = new Dictionary<int, List<IngameDirectionConditionData>>();

            foreach (KeyValuePair<int, List<IngameDirectionConditionData>> pair in conditionDatas)
            {
                bool check = true;

                // A group qualifies only if every row passes its situation check, when its
                // situation ID is above 0, and all three of its conditions.
                for (int i = 0; i < pair.Value.Count; ++i)
                {
                    for (int j = 0; j < 3; ++j)
                    {
                        if (0 < pair.Value[i].situationID)
                        {
                            if (IsEqualSituation(pair.Value[i].situationID, scoreType, score) == false)
                            {
                                check = false;
                                break;
                            }
                        }

                        if (isDirectionCondition(pair.Value[i].condition[j], pair.Value[i].conditionValue[j]) == false)
                        {
                            check = false;
                            break;
                        }
                    }

                    if (check == false)
                        break;
                }

                if (check == false)
                    continue;

                // Only the first row's probability weights the group. Groups with a weight of 0 or
                // less are excluded even when they qualify.
                if (0 < pair.Value[0].probability)
                    prop += pair.Value[0].probability;
                else
                    continue;

                list.Add(pair.Key, pair.Value);
            }

            if (list.Count == 0)
                return false;

            // The roll runs from 0 up to the larger of the total and 100. With weights 30 and 20,
            // rolls 0–29 pick the first group, 30–49 the second and 50–99 none. With a total of
            // 150 every roll picks a group.
            prop = UnityEngine.Random.Range(0, Mathf.Max(prop, 100));

            List<IngameDirectionConditionData> tempData = null;
            foreach (KeyValuePair<int, List<IngameDirectionConditionData>> pair in list)
            {
                prop -= pair.Value[0].probability;
                if (0 > prop)
                {
                    tempData = pair.Value;
                    break;
                }
            }

            if (tempData == null)
                return false;

            CameraType camType = CameraType.Max;
            int camTarget = 0;
            Player target = null;

            // The play time is the longest row time. The camera target comes from the first row
            // that yields a player. The camera type comes from the first row with a type name
            // longer than one character.
            foreach (IngameDirectionConditionData data in tempData)
            {
                if (playTime < data.directionTime)
                    playTime = data.directionTime;

                if (target == null)
                {
                    camTarget = data.camTarget;
                    target = GetDirectionTargetPlayer(data.camTarget, position);
                }

                if (camType == CameraType.Max && 1 < data.camType.Length)
                {
                    camType = (CameraType)Enum.Parse(typeof(CameraType), data.camType);
                    if (camType != CameraType.Max)
                    {
                        // Camera target code 99 follows the ball. Otherwise the camera follows the
                        // target's body, or has no target if none was found.
                        if (camTarget == 99)
                            gameCamera.ActiveCamera(camType, false, ballMgr.ballObject);
                        else if (target == null)
                            gameCamera.ActiveCamera(camType, false, null);
                        else
                            gameCamera.ActiveCamera(camType, false, target.playerBody);
                    }
                }

                PlayDirectionMotion(data.motionPlayer, position, data.motion, data.motionMin, data.motionMax);

                // Later rows override earlier ones, so the last row with a next cutscene decides
                // the chain.
                if (data.nextDirection != IngameDirectionType.Max)
                    gameInfo.nextDirectionType = data.nextDirection;
            }

            return true;
        }

        /// <summary>
        /// The flag becomes the UI's Progress or None penalty value, stored as a byte.
        /// </summary>
        private void SetPanelty(bool isPanelty)
        {
            gameInterface.paneltyType = (byte)(isPanelty ? Define.UI.PaneltyType.Progress : Define.UI.PaneltyType.None);
        }
        #endregion
    }
}

///////////////////////////////////////////////////
/// GameInterface
/// 게임 상 필요한 기능들을 정의한 클래스
///////////////////////////////////////////////////
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// Connects the match UI and the game core. Input handlers for skip, swing, bunt, run, pitch,
    /// hold, throw, mode and camera changes update GameInfo and call into GameManager, its managers
    /// and MatchProtocol. The On* notifier methods near the end send events back to the UI by
    /// looking up string keys in a UIDelegaters table. Managers are never cached; each accessor
    /// below re-reads them through Instance and gameMgr. UI handlers must be registered with
    /// AddDelegate or AttachDelegate after Initialize, because Initialize removes every
    /// registration.
    /// </summary>
    public class GameInterface
    {
        //*********************************************************
        // delegate
        public delegate void dgOnInterface(object[] args);

        //*********************************************************
        // property
        private UIDelegaters uiDelegaters { get; set; }

        /// <summary>
        /// These accessors resolve on every read rather than caching. After GameManager swaps
        /// attackTeam and defenseTeam or replaces a manager, the next access here sees the new
        /// object. Reading any of them before Instance.gameMgr is set throws a
        /// NullReferenceException.
        /// </summary>
        private GameManager gameMgr { get { return Instance.gameMgr; } }
        private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
        private MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }
        private BallManager ballMgr { get { return gameMgr.ballMgr; } }
        private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
        private DefenseAIManager defenseAIMgr { get { return gameMgr.defenseAIMgr; } }
        private Team defenseTeam { get { return gameMgr.defenseTeam; } }
        private Team attackTeam { get { return gameMgr.attackTeam; } }
        private float lastSkipTime { get; set; }

        /// <summary>
        /// True only when paneltyType equals 2; any other value, including 0 and 1, counts as no
        /// penalty. OnManualMode reads this so that a penalized non-local game is not switched back
        /// to the Network module.
        /// </summary>
        public bool isPanelty { get { return paneltyType == 2 ? true : false; } }
        public byte paneltyType { get; set; }
        //*********************************************************

        public GameInterface()
        {
            // The table exists from construction, so handlers can be added before Initialize is
            // called. Initialize would then wipe them, though.
            uiDelegaters = new UIDelegaters();
        }

        public void Initialize()
        {
            // Drops every registered handler. UI registered before this call has to register again
            // afterward, or Execute silently skips its notifications.
            uiDelegaters.Clear();
        }
        
        public void AddDelegate(string key, dgOnInterface onInterface)
        {
            // Keeps the first handler for a key. A second Add with the same key is ignored, not
            // merged or replaced; AttachDelegate is the way to put another handler on an existing
            // key.
            uiDelegaters.Add(key, onInterface);
        }

        public void AttachDelegate(string key, dgOnInterface onInterface)
        {
            // Adds the handler to the key's multicast list and creates the key if needed.
            // Attaching the same handler again does not make it run twice.
            uiDelegaters.Attach(key, onInterface);
        }

        public void DelDelegate(string key)
        {
            // Removes the key together with every handler attached to it, not just one handler.
            uiDelegaters.Remove(key);
        }

        public void ExeDelegate(string key, params object[] args)
        {
            // A key nobody registered is a silent no-op, so a misspelled key shows up as a missing
            // UI reaction rather than an error.
            uiDelegaters.Execute(key, args);
        }

        /// <summary>
        /// Advances intro and between-play screens when the player skips. Dispatch is by play
        /// module first, then by current state. Each case either picks nextState or, in network
        /// modules, reports a MatchStatus and fires OnGameMessage, leaving the state change to
        /// arrive through the protocol. StateType.Max is the sentinel for "no local transition".
        /// Returns false only in PlayerStatusView when the pointer is over UI; every other path
        /// returns true.
        /// </summary>
        public bool OnSkip()
        {
            StateType curState = gameMgr.GetGameState();
            StateType nextState = StateType.Max;

            // Network and network-view modules. The early intro screens and the inning change
            // advance locally. DefenseLineupInfo, PlayerStatusView, ChangePlayer and HomeRun only
            // send their completion status, so nextState stays Max and the shared state comes back
            // through the match protocol. Every handled case also fires OnGameMessage, while Score
            // and ChangeInningEnd are left alone.
            if (gameMgr.curModuleType == PlayModuleType.Network || gameMgr.curModuleType == PlayModuleType.NetworkView)
            {
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        this.OnGameMessage();
                        break;
                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        this.OnGameMessage();
                        break;
                    case StateType.DefenseLineupInfo:
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                        this.OnGameMessage();
                        break;
                    case StateType.PitcherAdmission:
                        nextState = StateType.BatterAdmission;
                        this.OnGameMessage();
                        break;
                    case StateType.BatterAdmission:
                        nextState = StateType.PlayerStatusView;
                        this.OnGameMessage();
                        break;
                    case StateType.PlayerStatusView:
                        // A tap that lands on a UI control must not also skip the status view.
                        // Returning here also skips the BatterAdmissionComplete send, so the
                        // status can be sent on a later tap.
                        if (UIUtil.IsOverUI())
                        {
                            return false;
                        }
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                        this.OnGameMessage();
                        break;
                    case StateType.ChangeInning:
                        nextState = StateType.ChangeInningEnd;
                        this.OnGameMessage();
                        break;
                    case StateType.ChangePlayer:
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                        this.OnGameMessage();
                        break;
                    case StateType.HomeRun:
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                        this.OnGameMessage();
                        break;
                    case StateType.Score:
                    case StateType.ChangeInningEnd:
                    default: break;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.TurnVersus)
            {
                // Turn versus. A continued game jumps from MatchInfo straight to PlayerStatusView,
                // skipping the lineup and admission screens. Unhandled states return true with no
                // transition, the same outcome as leaving nextState at Max.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        if (Instance.dataMgr.isContinuGame)
                        {
                            nextState = StateType.PlayerStatusView;
                        }
                        else
                        {
                            nextState = StateType.AttackLineupInfo;
                        }
                        break;
                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;
                    case StateType.DefenseLineupInfo:
                        nextState = StateType.PitcherAdmission;
                        break;
                    case StateType.PitcherAdmission:
                        nextState = StateType.BatterAdmission;
                        break;
                    case StateType.BatterAdmission:
                        nextState = StateType.PlayerStatusView;
                        break;
                    case StateType.PlayerStatusView:
                        if (UIUtil.IsOverUI())
                        {
                            return false;
                        }
                        nextState = StateType.PitchAndSteal;
                        break;
                    case StateType.ChangeInning:
                        nextState = StateType.ChangeInningEnd;
                        break;
                    case StateType.ChangePlayer:
                        nextState = StateType.PlayerStatusView;
                        break;
                    case StateType.HomeRun:
                        nextState = StateType.Score;
                        break;
                    default: return true;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.Single || gameMgr.curModuleType == PlayModuleType.SingleView || gameMgr.curModuleType == PlayModuleType.Tutorial)
            {
                // Single, single-view and tutorial share the full local chain: MatchInfo, attack
                // lineup, defense lineup, pitcher, batter, status view, then PitchAndSteal once
                // the tap is not over UI. ChangePlayer returns to the status view, and HomeRun
                // moves on to Score.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        break;
                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;
                    case StateType.DefenseLineupInfo:
                        nextState = StateType.PitcherAdmission;
                        break;
                    case StateType.PitcherAdmission:
                        nextState = StateType.BatterAdmission;
                        break;
                    case StateType.BatterAdmission:
                        nextState = StateType.PlayerStatusView;
                        break;
                    case StateType.PlayerStatusView:
                        if (UIUtil.IsOverUI())
                        {
                            return false;
                        }
                        nextState = StateType.PitchAndSteal;
                        break;
                    case StateType.ChangeInning:
                        nextState = StateType.ChangeInningEnd;
                        break;
                    case StateType.ChangePlayer:
                        nextState = StateType.PlayerStatusView;
                        break;
                    case StateType.HomeRun:
                        nextState = StateType.Score;
                        break;
                    default: return true;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.SingleAI)
            {
                // Simulation lets only the three intro screens up to DefenseLineupInfo be skipped.
                // Every later state falls to default and keeps nextState at Max.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        break;
                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;
                    case StateType.DefenseLineupInfo:
                        nextState = StateType.PitcherAdmission;
                        break;
                    default: break;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
            {
                // Network AI advances the first two screens locally. From DefenseLineupInfo, like
                // the Network branch, it only reports IntroComplete and fires OnGameMessage.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        break;
                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;
                    case StateType.DefenseLineupInfo:
                        matchProtocol.OnSend_N_MATCH_STATUS( MatchStatus.IntroComplete );
                        this.OnGameMessage();
                        break;
                    default: break;
                }
            }
            else if (gameMgr.isHomerunDerby)
            {
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.PitchAndSteal;
                        break;
                    default: return true;
                }
            }
            else if (gameMgr.isHomerunMode)
            {
                switch (curState)
                {
                    case StateType.GameEnd:
                        nextState = StateType.GameExit;
                        break;
                    default: break;
                }
            }

            // For example, Single in BatterAdmission sets PlayerStatusView here, while network
            // DefenseLineupInfo leaves Max and nothing changes locally. Every skip transition
            // passes false as the second argument.
            if (nextState != StateType.Max)
            {
                gameMgr.SetGameState(nextState, false);
            }

            return true;
        }

        /// <summary>
        /// The state is reset to BatterAdmission only if RestartMatch reports success; otherwise
        /// nothing changes.
        /// </summary>
        public void OnMatchRestart()
        {
            if (gameMgr.RestartMatch())
            {
                gameMgr.SetGameState(StateType.BatterAdmission, true);
            }
        }

        /// <summary>
        /// Returns the field to a pre-pitch layout. Defense AI, runners and ball are reset first,
        /// then each player slot, then the formation is reapplied, then the umpires.
        /// AdjustDefenseFormation runs after every ResetPosition, so formation placement is applied
        /// on top of the reset positions.
        /// </summary>
        public void OnReset()
        {
            defenseAIMgr.Reset();

            playerMgr.runnerMgr.Reset(false);
            ballMgr.Reset();

            Player player = null;
            // Walks 13 consecutive E_PLAYER_POSITION values starting at ePP_C; the umpire loop
            // below walks four starting at ePP_JUDGE_H. Both loops depend on those positions being
            // contiguous in the enum, and empty slots are skipped.
            for (int i = 0; i < 13; i++)
            {
                player = playerMgr.GetPlayer((E_PLAYER_POSITION)( (int)E_PLAYER_POSITION.ePP_C + i ));
                if (player != null)
                {
                    player.Reset();
                    playerMgr.ResetPosition(player);
                }
            }

            gameMgr.AdjustDefenseFormation();

            for (int i = 0; i < 4; i++)
            {
                Judge judge = playerMgr.GetJudge((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_JUDGE_H + i));
                if (judge != null)
                {
                    judge.Reset(false);
                }
            }
        }

        /// <summary>
        /// Calls RefreshStatus on every non-null batter and pitcher of both teams. A player listed
        /// in two arrays is refreshed once per listing. OnSimulataionMode calls this before
        /// switching local games to SingleAI.
        /// </summary>
        public void RefreshPlayerStatus()
        {
            Player player = null;
            for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++)
            {
                player = gameMgr.attackTeam.batters[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }

            for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++)
            {
                player = gameMgr.attackTeam.pitchers[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.batters.Length; i++)
            {
                player = gameMgr.defenseTeam.batters[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++)
            {
                player = gameMgr.defenseTeam.pitchers[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }
        }

        /// <summary>
        /// Same four-array walk as RefreshPlayerStatus, but it recomputes each player's total
        /// record instead of the status.
        /// </summary>
        public void RefreshPlayerRecord()
        {
            Player player = null;
            for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++)
            {
                player = gameMgr.attackTeam.batters[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }

            for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++)
            {
                player = gameMgr.attackTeam.pitchers[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.batters.Length; i++)
            {
                player = gameMgr.defenseTeam.batters[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++)
            {
                player = gameMgr.defenseTeam.pitchers[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }
        }

        /// <summary>
        /// Stores the formation ID on the defending team and repositions fielders at once through
        /// AdjustDefenseFormation. A network game sends the switch to the other side. A local game
        /// tells the UI to redraw the shift through OnRefreshFormShift; in the network case this
        /// method does not notify the UI.
        /// </summary>
        public void OnSwitchDefenseFormation( int formId )
        {
            defenseTeam.defenseForm.formationId = formId;
            gameMgr.AdjustDefenseFormation();

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
            }
            else
            {
                this.OnRefreshFormShift();
            }
        }

        /// <summary>
        /// Sets the shared stop flag, then handles sound and time scale. Only bPause true together
        /// with bSoundStop true pauses sound. Every other combination, including a pause with
        /// bSoundStop false, restores Time.timeScale from GameGlobal.timeScale and unpauses sound.
        /// This method never sets Time.timeScale to zero.
        /// </summary>
        public void OnTime(bool bPause, bool bSoundStop = true)
        {
            gameMgr.gameInfo.isGameStop = bPause;

            if (bPause && bSoundStop)
            {
                gameMgr.gameSound.Pause();
            }
            else
            {
                Time.timeScale = GameGlobal.timeScale;
                gameMgr.gameSound.UnPause();
            }
        }

        /// <summary>
        /// Marks this side as the one pausing, tells the opponent and plays the call-time sound in
        /// a network game, then enters Pause. OnChangePlayerComplete or OnChangePlayerCancel ends
        /// the pause.
        /// </summary>
        public void OnChangePlayer()
        {
            gameMgr.gameInfo.isMyPause = true;

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(true, true);
                gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
            }

            gameMgr.SetGameState(StateType.Pause, false);
        }

        /// <summary>
        /// Ends the local pause. Network games send the substitution list and let the protocol
        /// apply it. Other non-local games apply it directly here after closing the waiting UI.
        /// Local games do neither in this method.
        /// </summary>
        public void OnChangePlayerComplete(List<ChangeData> datas)
        {
            gameMgr.gameInfo.isMyPause = false;

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, datas);
            }
            else if (!gameMgr.isLocalGame)
            {
                WaitingUI.Active(false, null);

                // The changed side is the one this client owns: Away when the away team is mine,
                // otherwise Home.
                FieldType type = gameMgr.awayTeam.isMyTeam ? FieldType.Away : FieldType.Home;
                // Runner IDs by base, index 0 for first through 2 for third. An empty base keeps
                // the default 0; runners only on first and third give {id1, 0, id3}, and with no
                // runners the array stays all zero. The loop relies on the three runner positions
                // after ePP_RUNNER_1B being consecutive.
                int[] runners = new int[3];
                if (!gameMgr.playerMgr.IsEmptyRunner())
                {
                    Player runnerPlayer = null;
                    for (int i = 0; i < 3; i++)
                    {
                        runnerPlayer = gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i));
                        if (runnerPlayer != null)
                        {
                            runners[i] = runnerPlayer.playerID;
                        }
                    }
                }
                
                gameMgr.ChangePlayer(type, datas, runners);
            }
        }

        /// <summary>
        /// Network games ask the server to lift the pause. Everywhere else play resumes directly at
        /// PitchAndSteal.
        /// </summary>
        public void OnChangePlayerCancel()
        {
            gameMgr.gameInfo.isMyPause = false;

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
            }
            else
            {
                gameMgr.SetGameState(StateType.PitchAndSteal, false);
            }
        }

        /// <summary>
        /// Only in network games, sends a pause request with the second flag false, unlike
        /// OnChangePlayer. It does not set isMyPause or change the local state.
        /// </summary>
        public void OnChangePlayerMeToo()
        {
            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
            }
        }

        /// <summary>
        /// The UI is notified first. During PitchAndSteal the selected pitch type and the AI pitch
        /// indicator position are then recomputed, so the new options apply to the pitch being set
        /// up.
        /// </summary>
        public void OnAdjustOption()
        {
            OnAdjustOptionUI();

            if (gameMgr.GetGameState() == StateType.PitchAndSteal)
            {
                gameMgr.OnSelectPitchType();
                gameMgr.CalcAIPitchIndicatorPos();
            }
        }

        /// <summary>
        /// Switches to a watch-only module. Local games use SingleView and pass true only when the
        /// switch happens during PitchAndSteal. Network games use NetworkView and always pass
        /// false.
        /// </summary>
        public void OnViewMode( bool setPlayStyle = false )
        {
            if (setPlayStyle)
            {
                gameMgr.gameInfo.SetPlayStyle_All();
            }

            if (gameMgr.isLocalGame)
            {
                gameMgr.ChangeModule(PlayModuleType.SingleView, gameMgr.GetGameState() == StateType.PitchAndSteal);
            }
            else
            {
                gameMgr.ChangeModule(PlayModuleType.NetworkView, false);
            }
        }

        /// <summary>
        /// Local games return to Single. Non-local games return to Network only when isPanelty is
        /// false; under a penalty the call does nothing beyond the optional play-style reset.
        /// </summary>
        public void OnManualMode(bool setPlayStyle = false)
        {
            if (setPlayStyle)
            {
                gameMgr.gameInfo.SetPlayStyle_All();
            }

            if (gameMgr.isLocalGame)
            {
                gameMgr.ChangeModule(PlayModuleType.Single, false);
            }
            else if (!gameMgr.gameInterface.isPanelty)
            {
                gameMgr.ChangeModule(PlayModuleType.Network, false);
            }
        }

        /// <summary>
        /// The UI is notified first. Only local games then refresh player status and switch to
        /// SingleAI, passing true when in PitchAndSteal. Non-local games get only the UI
        /// notification.
        /// </summary>
        public void OnSimulataionMode(bool setPlayStyle = false)
        {
            if (setPlayStyle)
            {
                gameMgr.gameInfo.SetPlayStyle_All();
            }

            OnChangeSimulation();

            if (gameMgr.isLocalGame)
            {
                RefreshPlayerStatus();
                gameMgr.ChangeModule(PlayModuleType.SingleAI, gameMgr.GetGameState() == StateType.PitchAndSteal);
            }
        }
        
        /// <summary>
        /// Cancels a pending module switch by setting the next module to the one already running.
        /// </summary>
        public void OnCancleModuleChange()
        {
            gameMgr.gameModule.SetNextModule(gameMgr.curModuleType);
        }

        /// <summary>
        /// Toggles between 0 and 1: 0 becomes 1, and 1 becomes 2, which wraps to 0. Any value of 1
        /// or more ends at 0. The result is then saved as the SimulGameSpeed setting.
        /// </summary>
        public void OnSimulationSpeed()
        {
            gameInfo.simulaionSpeed++;
            if (gameInfo.simulaionSpeed > 1)
            {
                gameInfo.simulaionSpeed = 0;
            }

            GameSetting.UpdateSetting(SettingType.SimulGameSpeed, gameInfo.simulaionSpeed);
        }

        /// <summary>
        /// View games cycle the view cameras. Otherwise the camera set follows this client's role:
        /// batting uses the batter cameras for the current batter's handedness, and fielding uses
        /// the pitcher cameras. The strike zone UI is then resized to match the new camera.
        /// </summary>
        public void OnViewCamChange()
        {
            if (gameMgr.isViewGame)
            {
                gameMgr.gameCamera.NextViewCamera();
            }
            else
            {
                if (gameMgr.attackTeam.isMyTeam)
                {
                    gameMgr.gameCamera.NextBatterCamera(gameMgr.attackTeam.curBatter.isLeftHand);
                }
                else
                {
                    gameMgr.gameCamera.NextPitcherCamera();
                }

                this.OnResizeStrikeZone();
            }
        }

        public void OnSendEmoticon(int ID, bool isAttackTeam)
        {
            // Sent through the match protocol without checking isNetworkGame. The local display
            // goes through OnShowEmoticon instead.
            matchProtocol.OnSend_N_MATCH_EMOTICON(ID, isAttackTeam);
        }

        public void OnShield()
        {
            // Uses up one homerun-derby shield first, then plays the UI shield effect.
            Instance.dataMgr.hrDerby.hrInfo.DecShieldCount();
            OnShieldEffect();
        }

        public void OnBurningStart()
        {
            gameMgr.gameSound.PlaySound(EffectSoundType.BurningCrowd);
            OnBurningEffect();
        }

        public void OnAutoContact()
        {           
           // Flips auto tracking by writing the opposite of the current gameMgr.isAutoTracking to
           // the settings. The new value is visible only once GameSetting feeds it back.
           GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, !gameMgr.isAutoTracking);
        }

        /// <summary>
        /// Acts only when this client's team is batting. If the pitching side is AI, its pitch is
        /// picked at random from the pitcher's repertoire before the wait state starts.
        /// </summary>
        public void OnBatterReady()
        {
            // 타자의 행동
            if (!attackTeam.isMyTeam)
            {
                return;
            }

            // 투수의 구종 선택
            if (defenseTeam.isAI)
            {
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
                gameMgr.OnSelectPitchType();
            }

            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        /// <summary>
        /// Starts a bunt on the pitched ball. It is ignored unless the ball is a PitchBall, and
        /// during an existing swing it is ignored unless force is true.
        /// </summary>
        public void OnBunt(bool force = false)
        {
            if (ballMgr.ballType != BallType.PitchBall)
            {
                return;
            }

            if (!force && gameInfo.isSwing)
            {
                return;
            }

            // Fielding-error values are rolled before the defense pre-calculation below, so that
            // scenario uses this pitch's rolls: tunnel and fumble chances in 0 to 100, two bounce
            // angles and a bounce speed. Unity's int Random.Range excludes its maximum, so
            // errorLHDegeree ends up from 5 to 29. The float bounce speed is truncated by the byte
            // cast, so 12.8 becomes 12.
            gameInfo.errorTunnelChance = UnityEngine.Random.Range( 0.0f, 100.0f );
            gameInfo.errorFumbleChance = UnityEngine.Random.Range( 0.0f, 100.0f );
            float upper = AIDefenseConstTBL.GetData( AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MAX );
            float lower = AIDefenseConstTBL.GetData( AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MIN );
            gameInfo.errorLRDegeree = UnityEngine.Random.Range( upper, lower );
            gameInfo.errorLHDegeree = (byte)UnityEngine.Random.Range( 5, 30 );
            gameInfo.errorPower = (byte)UnityEngine.Random.Range( AIDefenseConstTBL.GetData( AIDefenseConstantsType.ERR_BOUNCE_SPEED_MIN ), AIDefenseConstTBL.GetData( AIDefenseConstantsType.ERR_BOUNCE_SPEED_MAX ) );

            // Player-controlled modules compute contact through playerMgr.OnBunt, using the ball's
            // current pitch ratio. SingleAI and NetworkAI skip that step and only pre-calculate
            // the defense with the bunt flag.
            if (gameMgr.gameModule.curModule.GetModuleType() != PlayModuleType.SingleAI &&
                gameMgr.gameModule.curModule.GetModuleType() != PlayModuleType.NetworkAI)
            {
                gameInfo.hitRatio = ballMgr.pitchRatio;
                playerMgr.OnBunt();
                playerMgr.Pre_Calculate_Defense(true);
            }
            else
            {
                playerMgr.Pre_Calculate_Defense(true);
            }

            // 몸에 맞는 볼 이면 패스
            if (gameInfo.isHitByPitch)
            {
                // A hit by pitch stops here, after the defense pre-calculation. No swing motion,
                // swing message or GameManager bunt follows.
                return;
            }

            // The true flag asks for the bunt motion. In network games the swing is reported
            // before the local GameManager bunt starts.
            gameInfo.swingType = gameMgr.GetHitSwingMotion(true);

            if (gameMgr.isNetworkGame)
            {
                Instance.matchProtocol.OnSend_N_MATCH_SWING();
            }

            gameMgr.OnBunt();
        }

        // 번트 시의 버튼 입력
        public void OnPressBunt( BuntType buntType )
        {
            // Once OnBallsThrow has set the Balls result, pressing bunt only clears the bunt
            // stance and sends nothing.
            if (gameInfo.hitResult == HitResult.Balls)
            {
                gameInfo.isBuntReady = false;
                return;
            }

            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
            {
                // The batter's bBunt parameter is written only when it is off, so repeated presses
                // do not rewrite it.
                if (!player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()))
                {
                    player.parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bBunt.ToString(), 1 );
                }
            }

            gameInfo.isBuntReady = true;
            gameInfo.buntType = buntType;

            if (gameMgr.isNetworkGame)
            {
                // Only a side that controls the batting team, or whose batting team is AI, sends
                // the bunt message. Press and release send the same message.
                if (attackTeam.isControl || attackTeam.isAI)
                {
                    Instance.matchProtocol.OnSend_N_MATCH_BUNT();
                }
            }
        }

        /// <summary>
        /// Ignored once a swing has started, which leaves the bunt stance as it is. Otherwise it
        /// clears bBunt if set and the ready flag, and in network games sends the same bunt message
        /// as a press.
        /// </summary>
        public void OnReleaseBunt( BuntType buntType )
        {
            if (gameInfo.isSwing)
            {
                return;
            }

            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
            {
                if (player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()))
                {
                    player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
                }
            }

            gameInfo.isBuntReady = false;

            if (gameMgr.isNetworkGame)
            {
                if (attackTeam.isControl || attackTeam.isAI)
                {
                    Instance.matchProtocol.OnSend_N_MATCH_BUNT();
                }
            }
        }

        /// <summary>
        /// Indicator-based swing entry. It is rejected outside the Throw state, so the stored
        /// hitIndicatorPos changes only when a swing is possible.
        /// </summary>
        public void OnSwing(Vector2 indicatorPos, bool force = false)
        {
            if (gameMgr.GetGameState() != StateType.Throw)
            {
                return;
            }

            gameInfo.hitIndicatorPos = indicatorPos;
            this.OnSwing(force);
        }

        /// <summary>
        /// Uses the same ball and swing guards as OnBunt, plus the Balls check. It then rolls error
        /// values, resolves contact in player modules and the defense in all modules, picks the
        /// swing motion, plays the miss sound, reports the swing in network games and starts the
        /// GameManager swing.
        /// </summary>
        public void OnSwing(bool force = false)
        {
            if (ballMgr.ballType != BallType.PitchBall)
            {
                return;
            }

            if (gameInfo.hitResult == HitResult.Balls)
            {                
                return;
            }

            if (!force && gameInfo.isSwing)
            {
                return;
            }

            gameInfo.errorTunnelChance = UnityEngine.Random.Range(0.0f, 100.0f);
            gameInfo.errorFumbleChance = UnityEngine.Random.Range(0.0f, 100.0f);
            float upper = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MAX);
            float lower = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MIN);
            gameInfo.errorLRDegeree = UnityEngine.Random.Range(upper, lower);
            gameInfo.errorLHDegeree = (byte)UnityEngine.Random.Range(5, 30);
            gameInfo.errorPower = (byte)UnityEngine.Random.Range(AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MAX));

            if (gameMgr.gameModule.curModule.GetModuleType() != PlayModuleType.SingleAI &&
                gameMgr.gameModule.curModule.GetModuleType() != PlayModuleType.NetworkAI)
            {
                // hitRatio takes the ball's pitch ratio at the moment of the swing.
                // playerMgr.OnSwing reads the indicator position stored by the Vector2 overload; a
                // bool-only call reuses whatever was stored last.
                gameInfo.hitRatio = ballMgr.pitchRatio;
                playerMgr.OnSwing(gameInfo.hitIndicatorPos);
                playerMgr.Pre_Calculate_Defense(false);
            }
            else
            {
                playerMgr.Pre_Calculate_Defense(false);
            }

            // 히트타입 스윙타입 결정
            gameInfo.swingType = gameMgr.GetHitSwingMotion(false);

            #region CHECK_HIT_SOUND_PLAY
            // The miss sound plays only when the result is neither a hit nor a hit by pitch. A
            // foul hit plays nothing here, and other hits fall through both branches.
            if (gameInfo.isHit && gameInfo.isFoul)
            {

            }
            else if (!gameInfo.isHitByPitch && !gameInfo.isHit)
            {
                gameMgr.gameSound.PlaySound(EffectSoundType.HitMiss1);
            }
            #endregion

            if (gameMgr.isNetworkGame)
            {
                Instance.matchProtocol.OnSend_N_MATCH_SWING();
            }

            if (gameInfo.swingType == SwingType.None)
            {
                // A None swing type is only logged, and the swing still goes ahead.
                Debug.Log("gameInfo.swingType == SwingType.None");
            }

            gameMgr.OnSwing();
        }

        /// <summary>
        /// Handles the player's run or return orders for one base. isAdvance true pushes a runner
        /// toward that base, and false sends a runner back to it. Nothing happens at TurnEnd or
        /// after a GroundDouble or Homerun result. A runner found already out ends the whole call
        /// through return, while break ends only the switch.
        /// </summary>
        public void OnRun(BaseType baseType, bool isAdvance = true)
        {
            if (gameMgr.GetGameState() == StateType.TurnEnd)
            {
                return;
            }

            // 더블플레이 인때 선수 주루 못하게 함
            if (gameInfo.hitResult == HitResult.GroundDouble || gameInfo.hitResult == HitResult.Homerun)
            {
                return;
            }

            switch (baseType)
            {
                // Base_1 has only a return order; an advance toward first does nothing.
                case BaseType.Base_1:
                    {
                        // 뒤로 귀루
                        if (isAdvance == false)
                        {
                            // First choice for a return is the runner running to second. A runner
                            // past halfway gets returnbase. Otherwise a runner still running or
                            // stopped is sent back to base 1 if IsEnableRun2TargetBase and
                            // IsEnableReturnRun both allow it. Each success breaks out of the
                            // switch, so the fallback below runs only when no return was started.
                            E_PLAYER_POSITION runner = playerMgr.runnerMgr.GetRunnerAheadToBase(2);
                            Player player = playerMgr.GetPlayer(runner);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                if (player.runState == E_RUN_STATE.RunTo2B)
                                {
                                    if (player.aiAttack.isHalfWay)
                                    {
                                        // Half Way Return to Base에 진입!!
                                        player.aiAttack.SetActionStatus(AttackStatus.returnbase, false);
                                        break;
                                    }

                                    if ((player.aiAttack.GetActionStatus() == AttackStatus.run &&
                                        !player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString())) ||
                                        player.aiAttack.GetActionStatus() == AttackStatus.moveStop)
                                    {
                                        if (playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 1, isAdvance, false) && player.aiAttack.IsEnableReturnRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(runner, 1);
                                            break;
                                        }
                                    }
                                }
                            }

                            // Fallback: the player GetNextBasePlayer returns for base 2 just has
                            // its next base set to 1.
                            player = playerMgr.GetNextBasePlayer(2);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                player.aiAttack.SetNextBase(1);
                            }
                        }
                    }
                    break;
                // The Base_2 return works like Base_1 one base further on. Here the halfway check
                // sits inside the running-or-stopped test, so a halfway runner in any other action
                // status is not sent back this way.
                case BaseType.Base_2:
                    {
                        if (isAdvance == false)
                        {
                            E_PLAYER_POSITION runner = playerMgr.runnerMgr.GetRunnerAheadToBase(3);
                            Player player = playerMgr.GetPlayer(runner);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                if (player.runState == E_RUN_STATE.RunTo3B)
                                {                                   
                                    if ((player.aiAttack.GetActionStatus() == AttackStatus.run &&
                                        !player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString())) ||
                                        player.aiAttack.GetActionStatus() == AttackStatus.moveStop)
                                    {
                                        if (player.aiAttack.isHalfWay)
                                        {
                                            // Half Way Return to Base에 진입!!
                                            player.aiAttack.SetActionStatus(AttackStatus.returnbase, false);
                                            break;
                                        }

                                        if (playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 2, isAdvance, false) && player.aiAttack.IsEnableReturnRun())
                                        {                                        
                                            playerMgr.runnerMgr.SetBaseRun(runner, 2);                                          
                                            break;
                                        }
                                    }
                                }
                            }

                            player = playerMgr.GetNextBasePlayer(3);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                player.aiAttack.SetNextBase(2);
                            }
                        }
                        else
                        {
                            // Advance to second: the runner from GetRunnerAheadToBase(1), or else
                            // the one standing on first. Runners that are out or under a pickoff
                            // hold are left alone.
                            E_PLAYER_POSITION runner = playerMgr.runnerMgr.GetRunnerAheadToBase(1);
                            if (runner == E_PLAYER_POSITION.ePP_NONE)
                            {
                                runner = playerMgr.runnerMgr.GetOnBaseRunner(1);
                            }

                            Player player = playerMgr.GetPlayer(runner);
                            if (player != null)
                            {
                                // 아웃당한 상태
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                // 견제홀드상태
                                if (player.aiAttack.isCatchRunHold)
                                {
                                    return;
                                }

                                // 1루출 2베이스 목표
                                if (player.runState == E_RUN_STATE.RunTo1B && player.aiAttack.isEnableOverRun)
                                {
                                    // 뛰고 있으면 오버런
                                    if (player.aiAttack.GetActionStatus() == AttackStatus.run)
                                    {
                                        // An overrun to second is ordered only while the runner is
                                        // still moving (bMoveComplete false), the target base
                                        // allows it and the runner's IsEnableOverRun agrees. A
                                        // runner already on first takes the else-if branch below.
                                        if (!player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) && 
                                            playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 2, isAdvance, false) &&
                                            player.aiAttack.IsEnableOverRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(runner, 2);
                                        }
                                    }
                                }
                                else if (player.runState == E_RUN_STATE.OnBase1B && playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 2, isAdvance, false))
                                {
                                    playerMgr.runnerMgr.SetBaseRun(runner, 2);
                                }
                            }
                        }
                    }
                    break;
                case BaseType.Base_3:
                    {
                        if (isAdvance == false)
                        {
                            // The Base_3 return finds the runner by target base 4 rather than by
                            // running state. An out runner stops the call only if it has not
                            // scored.
                            PlayerAIAttack playerAIAtk = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
                            if (playerAIAtk != null)
                            {
                                if (playerAIAtk.isOut && playerAIAtk.isScore == false)
                                {
                                    return;
                                }

                                if (playerAIAtk.m_Player.runState == E_RUN_STATE.RunToH)
                                {
                                    if (playerAIAtk.isHalfWay)
                                    {
                                        // Half Way Return to Base에 진입!!
                                        playerAIAtk.SetActionStatus(AttackStatus.returnbase, false);
                                        break;
                                    }

                                    if ((playerAIAtk.GetActionStatus() == AttackStatus.run &&
                                        !playerAIAtk.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString())) ||
                                        playerAIAtk.GetActionStatus() == AttackStatus.moveStop)
                                    {
                                        if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerAIAtk.m_Player.playerRole, 3, isAdvance, false) && playerAIAtk.IsEnableReturnRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(playerAIAtk.m_Player.playerRole, 3);
                                            break;
                                        }
                                    }
                                }
                            }

                            // Fallback as in the other returns: sets next base 3 for the player
                            // from GetNextBasePlayer(4).
                            Player player = playerMgr.GetNextBasePlayer(4);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                player.aiAttack.SetNextBase(3);
                            }
                        }
                        else
                        {
                            // Advance to third mirrors advance to second one base up: the runner
                            // heading toward second overruns, or the runner on second starts
                            // running.
                            E_PLAYER_POSITION runner = playerMgr.runnerMgr.GetRunnerAheadToBase(2);
                            if (runner == E_PLAYER_POSITION.ePP_NONE)
                            {
                                runner = playerMgr.runnerMgr.GetOnBaseRunner(2);
                            }

                            Player player = playerMgr.GetPlayer(runner);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut)
                                {
                                    return;
                                }

                                if (player.aiAttack.isCatchRunHold)
                                {
                                    return;
                                }

                                if (player.runState == E_RUN_STATE.RunTo2B && player.aiAttack.isEnableOverRun)
                                {
                                    if (player.aiAttack.GetActionStatus() == AttackStatus.run)
                                    {
                                        if (!player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) &&
                                            playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 3, isAdvance, false) &&
                                            player.aiAttack.IsEnableOverRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(runner, 3);
                                        }
                                    }
                                }
                                else if (player.runState == E_RUN_STATE.OnBase2B && playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 3, isAdvance, false))
                                {
                                    playerMgr.runnerMgr.SetBaseRun(runner, 3);
                                }
                            }
                        }
                    }
                    break;
                // Base_H only advances; a return order for home has no body. A runner already
                // OnBaseH, out or under a pickoff hold is ignored.
                case BaseType.Base_H:
                    {
                        if (isAdvance)
                        {
                            E_PLAYER_POSITION runner = playerMgr.runnerMgr.GetRunnerAheadToBase(3);
                            if (runner == E_PLAYER_POSITION.ePP_NONE)
                            {
                                runner = playerMgr.runnerMgr.GetOnBaseRunner(3);
                            }

                            Player player = playerMgr.GetPlayer(runner);
                            if (player != null)
                            {
                                if (player.aiAttack.isOut || player.runState == E_RUN_STATE.OnBaseH)
                                {
                                    return;
                                }

                                if (player.aiAttack.isCatchRunHold)
                                {
                                    return;
                                }

                                if (player.runState == E_RUN_STATE.RunTo3B && player.aiAttack.isEnableOverRun)
                                {
                                    if (player.aiAttack.GetActionStatus() == AttackStatus.run)
                                    {
                                        if (!player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) &&
                                            playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 4, isAdvance, false) &&
                                            player.aiAttack.IsEnableOverRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(runner, 4);
                                        }
                                    }
                                }
                                else if (player.runState == E_RUN_STATE.OnBase3B && playerMgr.runnerMgr.IsEnableRun2TargetBase(runner, 4, isAdvance, false))
                                {
                                    playerMgr.runnerMgr.SetBaseRun(runner, 4);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        public void OnRunAll(bool isAdvance = true)
        {
            // Advance orders go from home down to first, so each trailing runner's checks run
            // after the runner ahead of it has been ordered. Return orders go the other way, from
            // first upward.
            if (isAdvance)
            {
                OnRun(BaseType.Base_H);
                OnRun(BaseType.Base_3);
                OnRun(BaseType.Base_2);
                OnRun(BaseType.Base_1);
            }
            else
            {
                OnRun(BaseType.Base_1, false);
                OnRun(BaseType.Base_2, false);
                OnRun(BaseType.Base_3, false);
                OnRun(BaseType.Base_H, false);
            }
        }

        public void OnSteal(E_PLAYER_POSITION runnerType, bool isActive)
        {
            // Steal toggles are only stored by GameManager; nothing is sent from here.
            gameMgr.SetStealToggle(runnerType, isActive);
        }

        public void OnUpperHit(Vector2 indicatorPos)
        {
            // All three hit buttons perform the same indicator swing; the hit kind is not passed
            // on.
            OnSwing(indicatorPos);
        }

        public void OnDownHit(Vector2 indicatorPos)
        {
            OnSwing(indicatorPos);
        }

        public void OnLevelHit(Vector2 indicatorPos)
        {
            OnSwing(indicatorPos);
        }

        public void OnPitchStart()
        {
            gameInfo.isPitchStart = true;
        }

        /// <summary>
        /// Records the pitcher's choice and converts pitchType to this pitcher's pitch ID. It then
        /// refreshes the pitch selection and moves to ThrowWait.
        /// </summary>
        public void OnPitch(Vector2 indicatorPos, PitchType pitchType, PitchRelease releaseType, float releaseRate, float speedRate)
        {
            gameInfo.pitchIndicatorPos = indicatorPos;
            gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetPitchID(pitchType);
            gameInfo.pitchRelease = releaseType;
            gameInfo.releaseRate = releaseRate;
            gameInfo.ballSpeedRate = speedRate;

            gameMgr.OnSelectPitchType();
            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        /// <summary>
        /// Hold request for a base. Only baseType values below 3 are accepted, and pitchRelease Max
        /// marks this throw as a hold rather than a pitch. Local and tutorial games run the defense
        /// hold now and enter Hold. Other games use up one hold from the count and go to ThrowWait.
        /// </summary>
        public void OnHold(BaseType baseType)
        {
            if ((int)baseType < 3)
            {
                gameInfo.holdBase = baseType;
                gameInfo.pitchRelease = PitchRelease.Max;

                if (gameMgr.isLocalGame || gameMgr.isTutorial)
                {
                    switch (baseType)
                    {
                        case BaseType.Base_1:
                            gameMgr.defenseAIMgr.Excute_RunnerHold( DEFENSE_ACTION_BASE.Base1 );
                            break;
                        case BaseType.Base_2:
                            gameMgr.defenseAIMgr.Excute_RunnerHold( DEFENSE_ACTION_BASE.Base2 );
                            break;
                        case BaseType.Base_3:
                            gameMgr.defenseAIMgr.Excute_RunnerHold( DEFENSE_ACTION_BASE.Base3 );
                            break;
                    }

                    gameMgr.SetGameState(StateType.Hold, true);
                }
                else
                {
                    gameInfo.DecHoldCount();
                    gameMgr.SetGameState(StateType.ThrowWait, true);
                }
            }
        }

        /// <summary>
        /// Base_H throws home and BaseType.Max makes a relay throw; any other value does nothing.
        /// </summary>
        public void OnThrow(BaseType baseType)
        {
            switch (baseType)
            {
                case BaseType.Base_1:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall( DEFENSE_ACTION_BASE.Base1 );
                    break;
                case BaseType.Base_2:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall( DEFENSE_ACTION_BASE.Base2 );
                    break;
                case BaseType.Base_3:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall( DEFENSE_ACTION_BASE.Base3 );
                    break;
                case BaseType.Base_H:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall( DEFENSE_ACTION_BASE.BaseH );
                    break;
                case BaseType.Max:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall( DEFENSE_ACTION_BASE.Relay );
                    break;
            }
        }

        /// <summary>
        /// Throws at most once, at the lead stealing runner. A runner on third stealing home comes
        /// first, then second stealing third, then first stealing second; with no matching runner
        /// nothing is thrown.
        /// </summary>
        public void OnStealThrow()
        {
            if (gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null &&
                gameInfo.stealInfo.steal3BtoHome)
            {
                OnThrow(BaseType.Base_H);
            }
            else if (gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null &&
                    gameInfo.stealInfo.steal2Bto3B)
            {
                OnThrow(BaseType.Base_3);
            }
            else if (gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null &&
                    gameInfo.stealInfo.steal1Bto2B)
            {
                OnThrow(BaseType.Base_2);
            }
        }

        /// <summary>
        /// Adds the missing balls up to three, each one also counted as a pitch. With ballCount 1
        /// the loop runs twice, and at 3 or more it runs zero times. The first pitch ID is then
        /// selected and hitResult becomes Balls, which blocks later swings and bunts. A fixed pitch
        /// position is picked by batter handedness, the count is reported in network games, and
        /// ThrowWait starts the throw.
        /// </summary>
        public void OnBallsThrow()
        {
            int ballsNum = 3 - gameInfo.ballCount;
            for (int i = 0; i < ballsNum; i++)
            {
                gameMgr.defenseTeam.pitcher.IncPitchCount(1);
                gameInfo.IncBallCount();
            }

            gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
            gameMgr.OnSelectPitchType();

            gameInfo.hitResult = HitResult.Balls;
            gameInfo.pitchRelease = PitchRelease.Normal;
            gameInfo.pitchPos = gameMgr.attackTeam.curBatter.isLeftHand ? new Vector2(-1.63f, 1.37f) : new Vector2(1.47f, 1.32f);

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_BALL_COUNT(false);
            }

            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        public void OnGamePause()
        {
            // The notifier methods from here on only forward to the UI table, and their key
            // strings must match what the UI registered. Several keys differ from the method name:
            // OnAdjustOptionUI uses "OnAdjustOption", OnShieldEffect "OnShield", OnBurningEffect
            // "OnBurningStart", OnHRResult "OnHRHitResult", and both error methods use
            // "OnShowError".
            ExeDelegate("OnGamePause");
        }

        public void OnGameEnd(GameMode mode, PlayModuleType type)
        {
            ExeDelegate("OnGameEnd", mode, type);
        }

        public void OnGameExit(GameMode mode, PlayModuleType type)
        {
            ExeDelegate("OnGameExit", mode, type);
        }

        public void OnPlayerChange( List<ChangeData> lstDatas )
        {
            // The list is passed as one element of the argument array, so the handler reads
            // args[0] as List<ChangeData>.
            ExeDelegate("OnPlayerChange", lstDatas);
        }

        public void OnTurnResult(TurnResult turnResult, Player player = null)
        {
            // player defaults to null, so a handler can find args[1] null.
            ExeDelegate("OnTurnResult", turnResult, player);
        }

        public void OnGameMessage()
        {
            ExeDelegate("OnGameMessage");
        }

        public void OnShowEmoticon(int ID, bool bAttackTeam)
        {
            ExeDelegate("OnShowEmoticon", ID, bAttackTeam);
        }

        public void OnAdjustOptionUI()
        {
            ExeDelegate("OnAdjustOption");
        }

        public void OnChangeSimulation()
        {
            ExeDelegate("OnChangeSimulation");
        }

        public void OnResizeStrikeZone()
        {
            ExeDelegate("OnResizeStrikeZone");
        }

        public void OnRefreshScoreBoard()
        {
            ExeDelegate("OnRefreshScoreBoard");
        }

        public void OnShowExclamationError(Player player, bool bPitcher = false)
        {
            // Arguments are the player, then kind 0 for this exclamation variant (1 for the
            // question one), then 0 when the player is the pitcher and 1 otherwise.
            ExeDelegate("OnShowError", player, 0, bPitcher ? 0 : 1);
        }

        public void OnShowQuestionError(Player player, bool bPitcher)
        {
            // Same argument layout with kind 1. bPitcher has no default here, unlike the
            // exclamation variant.
            ExeDelegate("OnShowError", player, 1, bPitcher ? 0 : 1);
        }

        public void OnShieldEffect()
        {
            ExeDelegate("OnShield");
        }

        public void OnSpecialBall(int ballID)
        {
            ExeDelegate("OnSpecialBall", ballID);
        }

        public void OnStartTime(int time)
        {
            ExeDelegate("OnStartTime", time);
        }

        public void OnBullsEye(bool isL, bool isC, bool isR)
        {
            ExeDelegate("OnBullsEye", isL, isC, isR);
        }

        public void OnBurningEffect()
        {
            ExeDelegate("OnBurningStart");
        }

        public void OnStadiumHR(bool isL, bool isC, bool isR)
        {
            ExeDelegate("OnStadiumHR", isL, isC, isR);
        }

        public void OnRefreshFormShift()
        {
            ExeDelegate("OnRefreshFormShift");
        }

        public void OnHRResult(HRGameResult hrGameResult, int value, int subValue = 0, int rate = 0)
        {
            // subValue and rate default to 0, so handlers always receive four arguments.
            ExeDelegate("OnHRHitResult", hrGameResult, value, subValue, rate);
        }

        /// <summary>
        /// String-keyed table of multicast UI handlers. Duplicate Adds are dropped, and Remove and
        /// Execute ignore keys that are missing.
        /// </summary>
        public class UIDelegaters
        {
            //*********************************************************
            // field

            private Dictionary<string, dgOnInterface> dicDelegates;

            //*********************************************************
            // property
            private bool isAvailable { get { return dicDelegates == null ? false : true; } }
            /// <summary>
            /// isAvailable is true once the constructor has run, since no shown code sets the
            /// dictionary back to null. isExistData also requires at least one key, so on an empty
            /// table IsContain, Remove and Execute return early.
            /// </summary>
            private bool isExistData { get { return dicDelegates == null ? false : dicDelegates.Count > 0 ? true : false; } }

            //*********************************************************

            public UIDelegaters()
            {
                // Fields start null, so this check always passes; the table is created once per
                // instance.
                if (dicDelegates == null)
                {
                    dicDelegates = new Dictionary<string, dgOnInterface>();
                }
            }

            public bool IsContain(string key)
            {
                if (!isExistData)
                {
                    return false;
                }

                return dicDelegates.ContainsKey(key);
            }

            public void Add(string key, dgOnInterface onInterface)
            {
                if (!isAvailable)
                {
                    return;
                }

                if (IsContain(key))
                {
                    return;
                }

                dicDelegates.Add(key, onInterface);
            }

            public void Attach(string key, dgOnInterface onInterface)
            {
                if (!isAvailable)
                {
                    return;
                }

                if (!IsContain(key))
                {
                    Add(key, onInterface);
                }
                else
                {
                    // Removing before adding keeps a handler from being listed twice. If it was
                    // attached, it moves to the end of the invocation list; if not, the removal
                    // does nothing. If the key held only this handler, the removal leaves null and
                    // the add restores it.
                    dicDelegates[key] -= onInterface;
                    dicDelegates[key] += onInterface;
                }
            }

            public void Remove(string key)
            {
                if (!isExistData)
                {
                    return;
                }

                if (!IsContain(key))
                {
                    return;
                }

                dicDelegates.Remove(key);
            }

            public void Execute(string key, params object[] args)
            {
                if (!isExistData)
                {
                    return;
                }

                dgOnInterface onInterface;
                // Handlers run synchronously in attach order and all share the same args array. An
                // exception thrown by one handler stops the rest and reaches the caller of
                // ExeDelegate.
                if (dicDelegates.TryGetValue(key, out onInterface))
                {
                    onInterface.Invoke(args);
                }
            }

            public void Clear()
            {
                // Clears the keys but keeps the dictionary, so isAvailable stays true and Add
                // works again right away.
                if (dicDelegates != null)
                {
                    dicDelegates.Clear();
                }
            }
        }
    }
}

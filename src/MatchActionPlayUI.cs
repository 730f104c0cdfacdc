/*
 * Builds and runs the in-match heads-up UI for the action play screen as one parent over many
 * child panels. Init loads each child panel into its own enum-indexed slot and collects those that
 * implement Match.IGameStateUI into stateUIs. It then wires menu, pause and player-change
 * callbacks to the game interface. The game manager drives this object through OnEnter, OnUpdate
 * and OnExit, and it forwards each call to stateUIs. The whole screen is shown only in manual or
 * view games, and OnEnter reaches the children only while it is shown.
 */
using UnityEngine;

public class MatchActionPlayUI : UIManager, Match.IGameStateUI
{
    /// <summary>
    /// Each value is the slot index passed to Active in LoadUI, and Max is the slot count given to
    /// NewBases, so new panels must be added before Max.
    /// </summary>
    private enum MatchUI
    {
        GameMenu,       // 게임 메뉴
        ScoreBoard,     // 스코어보드
        ChangePlayer,   // 선수교체
        GameOption,     // 설정
        PausePopup,     // 일시정지
        HitResult,      // 결과
        
        PitcherAdmission,       // 투수교체
        BatterAdmission,        // 타자교체
        PlayerInfo,             // 선수정보
        GetScore,               // 득점
        VersusTimer,

        InningChange,           // 이닝 체인지
        PlayerChangeView,       // 선수 교체 뷰 

        Error,                  // 게임도중 에러
        DetailView,             // 선수 시점

        Message,                // 이벤트 메시지

        Max,
    }

    [HideInInspector]
    public MatchGameMenuUI          gameMenuUI          { get; private set; }
    [HideInInspector]
    public MatchActionScoreBoardUI  scoreBoardUI        { get; private set; }
    [HideInInspector]
    public MatchPausePopupUI        pausePopupUI        { get; private set; }
    [HideInInspector]
    public MatchHitResultUI         hitResultUI         { get; private set; }
    [HideInInspector]
    public MatchPlayerChangeUI      changePlayerUI      { get; private set; }
    [HideInInspector]
    public GamePlayerInfoUI         playerInfoUI        { get; private set; }
    [HideInInspector]
    public GameGetScoreUI           getScoreUI          { get; private set; }
    [HideInInspector]
    public GamePitcherAdmissionUI   pitcherAdmissionUI  { get; private set; }
    [HideInInspector]
    public GameBatterAdmissionUI    batterAdmissionUI   { get; private set; }
    [HideInInspector]
    public GameActionInningChangeUI inningChangeUI      { get; private set; }
    [HideInInspector]
    public GameOptionUI             optionUI            { get; private set; }
    [HideInInspector]
    public GamePlayerChangeViewUI   changeViewUI        { get; private set; }
    [HideInInspector]
    public GameErrorUI              errorUI             { get; private set; }
    [HideInInspector]
    public MatchDetailViewUI        detailViewUI        { get; private set; }
    [HideInInspector]
    public MatchMessageUI           messageUI           { get; private set; }


    Match.GameStateUI stateUIs { get; set; }

    Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }


    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }


    Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }


    Match.GameInterface gameInterface
    {
        get { return gameMgr.gameInterface; }
    }

    Match.PlayModuleType playModule
    {
        get { return gameMgr.curModuleType; }
    }

    public override void Init()
    {
        // stateUIs must exist before the LoadUI calls below, because LoadUI registers a panel's
        // IGameStateUI only while stateUIs is non-null.
        stateUIs = new Match.GameStateUI();

        NewBases((int)MatchUI.Max);

        base.Init();

        // UI 로드
        gameMenuUI          = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
        scoreBoardUI        = LoadUI<MatchActionScoreBoardUI>(MatchUI.ScoreBoard, "ScoreBoardUI");
        pausePopupUI        = LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, "PausePopupUI");
        hitResultUI         = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
        changePlayerUI      = LoadUI<MatchPlayerChangeUI>(MatchUI.ChangePlayer, "PlayerChangeUI");
        playerInfoUI        = LoadUI<GamePlayerInfoUI>(MatchUI.PlayerInfo, "PlayerInfoUI");
        getScoreUI          = LoadUI<GameGetScoreUI>(MatchUI.GetScore, "GetScoreUI");
        pitcherAdmissionUI  = LoadUI<GamePitcherAdmissionUI>(MatchUI.PitcherAdmission, "PitcherAdmissionUI");
        batterAdmissionUI   = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "BatterAdmissionUI");
        inningChangeUI      = LoadUI<GameActionInningChangeUI>(MatchUI.InningChange, "InningChangeUI");
        optionUI            = LoadUI<GameOptionUI>(MatchUI.GameOption, "OptionUI");
        changeViewUI        = LoadUI<GamePlayerChangeViewUI>(MatchUI.PlayerChangeView, "ChangeViewUI");
        errorUI             = LoadUI<GameErrorUI>(MatchUI.Error, "ErrorUI");
        detailViewUI        = LoadUI<MatchDetailViewUI>(MatchUI.DetailView, "DetailViewUI");
        messageUI           = LoadUI<MatchMessageUI>(MatchUI.Message, "MessageUI");

        // Each panel may fail to load and come back null, so callbacks are wired only for the
        // panels that are present.
        if (gameMenuUI != null)
        {
            gameMenuUI.onReserve_Manual = OnChangeManual;
            gameMenuUI.onReserve_View = OnChangeView;
            gameMenuUI.onReserve_Simul = OnChangeSimulation;
            gameMenuUI.onTime = OnTime;
            gameMenuUI.onCameraChange = OnChangeCamera;
            gameMenuUI.onPlayerChange = OnSendPlayerChange;
        }

        if (pausePopupUI != null)
        {
            pausePopupUI.onClickConfig = OnOpenConfig;
            pausePopupUI.onClickChange = OnOpenPlayerChange;

            // The game-side pause event reuses the same pause path as the menu button, through the
            // object[] overload, and is attached only when there is a popup to show.
            gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
        }

        if (changePlayerUI != null)
        {
            changePlayerUI.onClose = OnClosePlayerChange;
        }
    }

    public override void Clear()
    {
        gameMenuUI = null;
        scoreBoardUI = null;
        pausePopupUI = null;
        hitResultUI = null;
        changePlayerUI = null;
        playerInfoUI = null;
        getScoreUI = null;
        pitcherAdmissionUI = null;
        batterAdmissionUI = null;
        inningChangeUI = null;
        optionUI = null;
        changeViewUI = null;

        detailViewUI = null;

        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    // 로드
    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc(path));

        if (stateUIs != null)
        {
            var iface = ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
            if (iface != null)
            {
                stateUIs.Add(iface);
            }
        }

        return ui;
    }

    void OnChangeManual()
    {
        gameInterface.OnManualMode();
    }

    void OnChangeView()
    {
        gameInterface.OnViewMode();
    }

    void OnChangeSimulation()
    {
        gameInterface.OnSimulataionMode();
    }

    /// <summary>
    /// Opens the pause popup and pauses the game, but does nothing while any tutorial is running or
    /// when no popup is loaded.
    /// </summary>
    void OnTime()
    {
        if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
        {
            return;
        }

        if (pausePopupUI != null)
        {
            pausePopupUI.SetActive(true);

            // 일시정지 상태로 변경
            gameInterface.OnTime(true);
        }
    }

    /// <summary>
    /// Adapter with the object[] signature for the "OnGamePause" delegate; args are ignored.
    /// </summary>
    void OnTime(object[] args)
    {
        // 일시정지를 한다.
        OnTime();
    }

    void OnChangeCamera()
    {

    }

    void OnOpenConfig()
    {
        if (optionUI != null)
        {
            optionUI.OnOpen();
        }
    }

    /// <summary>
    /// Closes the pause popup and marks the pause as this side's own before moving the game into
    /// the Pause state. Nothing happens to the state when the player-change panel failed to load.
    /// </summary>
    void OnOpenPlayerChange()
    {
        if (pausePopupUI != null)
        {
            pausePopupUI.Close();
        }

        if (changePlayerUI != null)
        {
            gameInfo.isMyPause = true;
            gameMgr.SetGameState(Match.StateType.Pause);
        }
    }

    /// <summary>
    /// After the change is cancelled, a local game is paused again through OnTime, which reopens
    /// the popup, and the state returns to PitchAndSteal. A non-local game only sends the cancel.
    /// </summary>
    void OnClosePlayerChange()
    {
        gameInterface.OnChangePlayerCancel();

        if (gameMgr.isLocalGame == true)
        {
            OnTime();

            gameMgr.SetGameState(Match.StateType.PitchAndSteal);
        }
    }

    /// <summary>
    /// Commits the player change chosen in the game menu through the game interface.
    /// </summary>
    void OnSendPlayerChange()
    {
        gameInterface.OnChangePlayer();
    }
    //-------------------------------------------------------------------
    // 사운드
    //-------------------------------------------------------------------
    public void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnClickCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    /// <summary>
    /// Uses the match's own sound player rather than AppSound, unlike the UI sounds above.
    /// </summary>
    public void OnTimeSound()
    {
        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
    }
    //-------------------------------------------------------------------
    // Match.IGameStateUI
    //-------------------------------------------------------------------
    public void OnEnter(Match.StateType state)
    {
        // Visibility is decided first, so children get OnEnter only while this screen is active;
        // OnUpdate and OnExit below are forwarded without that check.
        SetActive(state);

        if (isActive == false)
            return;

        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(Match.StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(Match.StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    /// <summary>
    /// Every listed state turns the screen on only when the game is manual or view, so in other
    /// game types it stays hidden in all states. Any state not listed, including ones added later
    /// to StateType, hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
        case Match.StateType.None:
        case Match.StateType.StartWait:
        case Match.StateType.Wait:
        case Match.StateType.MatchInfo:
        case Match.StateType.AttackLineupInfo:
        case Match.StateType.DefenseLineupInfo:
        case Match.StateType.PitcherAdmission:
        case Match.StateType.BatterAdmission:
        case Match.StateType.PlayerStatusView:

        case Match.StateType.PitchAndSteal:
        case Match.StateType.ThrowWait:
        case Match.StateType.ThrowStart:
        case Match.StateType.Throw:
        case Match.StateType.Hit:
        case Match.StateType.ThrowEnd:

        case Match.StateType.Hold:
        case Match.StateType.Control:
        case Match.StateType.ControlEnd:

        case Match.StateType.TurnEnd:
            
        case Match.StateType.HomeRun:
        case Match.StateType.Score:

        case Match.StateType.ChangeInning:
        case Match.StateType.ChangeInningEnd:
        case Match.StateType.ChangePlayer:
            
        case Match.StateType.Pause:

        case Match.StateType.GameEnd:
        case Match.StateType.GameExit:

        case Match.StateType.BenchClearing_Test:

            bActive = (gameMgr.isManualGame || gameMgr.isViewGame);
            break;
        }

        this.SetActive(bActive);
    }
}

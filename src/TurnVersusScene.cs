/*
 * Unity entry component of the turn versus scene. On Start it registers with AppScene and builds
 * the protocol, the sub-scene state manager and the scene UI. It then sets the max inning count,
 * requests user info and enters the sub-scene stored in AppScene. Update drives the state manager
 * every frame, and OnDestroy tears everything down. OnMatchStart resets the sub-scene type, sets
 * the game mode and loads the gameplay scene.
 */
using UnityEngine;
using System;


public class TurnVersusScene : MonoBehaviour, IScene
{
    #region Event
    public TurnVersusSceneProtocol sceneProtocol { get; private set; }
    public TurnVersusSceneUI sceneUI { get; private set; }
    public TurnVersusSceneManager sceneMgr { get; private set; }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    #endregion Event


    #region UnityFunc
    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Update()
    {
        // sceneMgr is null before Initialize and after Destroy, so frames in those periods are
        // skipped.
        if (null != sceneMgr)
        {
            sceneMgr.Update();
        }
    }
    #endregion UnityFunc


    #region Iscene
    public bool OnBack()
    {
        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        return true;
    }
    #endregion Iscene


    #region MyFunc
    bool Initialize()
    {
        // The screen stays awake for as long as this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // 프로토콜 초기화
        sceneProtocol = new TurnVersusSceneProtocol();
        sceneProtocol.Initialize(this);

        // Scene State Manager
        sceneMgr = new TurnVersusSceneManager();
        sceneMgr.Initialize(this);

        sceneUI = MainUI.ActiveUI<TurnVersusSceneUI>(UI.TurnVersusScene, new UIResc("TurnVersus/TurnVersusSceneUI"));

        // The extension inning count from the define table becomes the max inning count for games
        // played from here.
        Config.OnGameMaxInning(TurnVersusDefineTBL.GetData(TurnVersusDefineTBL.Type.ExtentionInningCount));

        sceneProtocol.OnSend_R_TURNVERSUS_USER_INFO();

        MainTopUI.Active(true);

        // The starting sub-scene comes from the type stored in AppScene, cast to a sub-scene type.
        StateChange((TurnVersusSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

        return true;
    }

    void Destroy()
    {
        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if (null != sceneUI)
        {
            // Only the reference is cleared here; MainUI.CleanUIs removes the UIs.
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    // state Change : 
    public void StateChange(TurnVersusSubScene.Type type)
    {
        sceneMgr.Change(type);
    }
    

    // 경기 시작
    public void OnMatchStart()
    {
        // 매치 시작하기전에는 Default 서브씬 사용
        Singleton<AppScene>.Inst.ChangeSubSceneType((int)SubSceneType.Default);
        // The game mode and the match protocol are set before the gameplay scene is loaded.
        GameData.OnMatchMode(Match.GameMode.TurnVersus);
        TurnVersusMatchProtocol.Apply();
        AppScene.Load(SceneType.GamePlayScene);
        
        AppSound.StopBGMSound();
    }
    #endregion MyFunc
}

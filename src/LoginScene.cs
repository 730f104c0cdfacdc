using UnityEngine;

/// <summary>
/// The first scene: it runs the login steps (LoginSceneSeq) one after another and, once the
/// account is logged in, enters the game from the enter button (club connect, then the main
/// menu).
/// </summary>
public class LoginScene : MonoBehaviour, IScene
{
    public LoginSceneProtocol sceneProtocol { get; private set; }
    public LoginSceneUI sceneUI { get; private set; }
    public TStateManager<LoginSceneSeq> stateMgr { get; private set; }

    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    void Update()
    {
        if (stateMgr != null)
            stateMgr.Update();
    }

    /// <summary>
    /// The protocol goes first so that no reply reaches a scene that is being torn down.
    /// </summary>
    void OnDestroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (stateMgr != null)
        {
            stateMgr.Destroy();
            stateMgr = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    bool Initialize()
    {
        // The app's own strings (AppStringTBL) ship with it: they are read before the tables are
        // loaded, so the login's first messages show their text.
        AppString.Initialize();

        // A login (the first, or again after the link was lost) starts with nothing loaded.
        Net.GServer.OnLogin(false);
        Net.GServer.OnLoadDataCount(0);

        // The UI comes first: every step writes its message to it.
        sceneUI = MainUI.ActiveUI<LoginSceneUI>(UI.LoginScene, new UIResc("Login/LoginSceneUI"));
        sceneUI.onEnterGame = OnEnterGame;

        sceneProtocol = new LoginSceneProtocol();
        sceneProtocol.Initialize(this);

        // Patch mode (setting PATCH_MODE=1) takes the configs and the resource bundles from the CDN
        // (setting CDN_ROOT); otherwise the resources ship with the app and PatchResources is skipped.
        Config.OnPatchMode(System.Environment.GetEnvironmentVariable("PATCH_MODE") == "1");
        // The league's edition (setting PROJECT_TYPE: CYVERA, SYVIZO, NPB, CPBL) picks the season's
        // all-star squads, post-season names and bracket, the default stadium; unset it is NON.
        Config.ProjectType project;
        Config.OnProjectType(System.Enum.TryParse(System.Environment.GetEnvironmentVariable("PROJECT_TYPE"), out project) ? project : Config.ProjectType.NON);
        stateMgr = new TStateManager<LoginSceneSeq>();
        stateMgr.Add(LoginSceneSeq.CDNCheck,        new LoginStateCDNCheck(stateMgr, this));
        stateMgr.Add(LoginSceneSeq.Authentication,  new Authentication(stateMgr, this));
        stateMgr.Add(LoginSceneSeq.PatchResources,  new LoginStatePatchResources(stateMgr, this));
        stateMgr.Add(LoginSceneSeq.PatchComplete,   new LoginStatePatchComplete(stateMgr, this));
        stateMgr.Add(LoginSceneSeq.ServerConnect,   new LoginStateServerConnect(stateMgr, this));
        stateMgr.Add(LoginSceneSeq.GameServerLogin, new LoginStateAccountLogin(stateMgr, this));
        stateMgr.Add(LoginSceneSeq.Error,           new LoginStateError(stateMgr, this));

        stateMgr.ChangeState(LoginSceneSeq.CDNCheck);
        return true;
    }

    void OnEnterGame()
    {
        // 팀이 없는 새 계정은 팀 선택으로 (튜토리얼 경기, 팀 이름, 생성을 거쳐 메인 메뉴로)
        if (Singleton<UserBase>.Inst.isNewbie)
            AppScene.Load(SceneType.TeamCreateScene, (int)TeamCreateScene.Step.SelectTeam);
        else
            sceneProtocol.OnSend_R_CLUB_CONNECT();
    }

    public bool OnBack()
    {
        AppMaster.ShowGameExit();
        return true;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }
}

/*
 * Runs the login step that signs the player in through the platform SDK. On entry it hooks
 * handlers to the SDK listener events and asks the SDK to log in with the reconnect type. If the
 * SDK reports no platform, the channel buttons are shown, and those buttons in LoginSceneUI start
 * the login. A successful login hides the buttons and moves on to resource patching or straight to
 * patch completion. A failed login shows an error box and brings the buttons back, and a logout
 * reloads the login scene.
 */
using UnityEngine;
using Gong.Platform;

public class Authentication : LoginState
{
    public Authentication(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();

        // The SDK answers through these events, so they are hooked before Login is called below.
        GPListener.onFinishedLogin += finishedLogin;
        GPListener.onFailedLogin += failedLogin;
        GPListener.onFinishedLogout += finishedLogout;
        GPListener.onFailedLogout += failedLogout;
        GPListener.onFinishedGetAccountLinkStatus += finishedGetAccountLinkStatus;
        GPListener.onFinishedLoginForLink += finishedLoginForLink;
        GPListener.onFinishedBilling += finishedBilling;
        GPListener.onTerminateApp += terminateApp;

        {
            // The result goes into the static platformType shared by all login states; NONE leaves
            // the choice of platform to the player.
            platformType = GPSDK.Login((int)ePlatformType.kPlatformType_Reconnect);

            if (platformType == (int)ePlatformType.NONE)
            {
                sceneUI.UpdateSelectChannel();
            }
        }

        GPSDK.PushLog("[Authentication] Enter - platformType : " + platformType);
    }

    void terminateApp()
    {
        GPSDK.PushLog("[Authentication] terminateApp");
    }

    void finishedLogin()
    {
        UIUtil.SetActive(sceneUI.uiSelectChannel, false);

        GPSDK.PushLog("[Authentication] FinishedLogin");

        // Patch mode decides whether resources are patched before the game is entered.
        if (Config.isPatchMode)
            ChangeState(LoginSceneSeq.PatchResources);
        else
            ChangeState(LoginSceneSeq.PatchComplete);

        // Called after ChangeState, so the link status arrives while the next state is already
        // current.
        GPSDK.GetAccountLinkStatus();
    }

    void finishedLoginForLink()
    {
        GPSDK.PushLog("finishedLoginForLink");
        GPSDK.GetAccountLinkStatus();
    }

    void failedLogin(string code)
    {
        GPSDK.PushLog("[Authentication] FailedLogin - code : " + code);
        MessageLogoBoxUI.Open(null, 0, "로그인 실패", "로그인을 실패하였습니다.(Code : " + code + ")", "확인", null);
        UIUtil.SetActive(sceneUI.uiSelectChannel, true);
    }

    void finishedLogout()
    {
        GPSDK.PushLog("[Authentication] finishedLogout");
        MessageLogoBoxUI.Open(
            (MsgID id) => 
            {
                AppScene.Load(SceneType.LoginScene);


                // The login scene is loaded first, then the state manager is sent back to CDNCheck
                // with the forced flag set.
                ChangeState(LoginSceneSeq.CDNCheck, true);
            },
            0,
            "로그 아웃 성공",
            "로그 아웃을 성공하였습니다. 확인을 누르시면 초기 화면으로 이동합니다.",
            "확인", 
            null);
    }

    void failedLogout()
    {
        GPSDK.PushLog("[Authentication] failedLogout");
        MessageLogoBoxUI.Open(
            (MsgID id) => { },
            0,
            "경고", 
            "로그 아웃 실패",
            "확인", 
            null);
    }

    void finishedGetAccountLinkStatus()
    {
        GPSDK.PushLog("[Authentication] finishedGetAccountLinkStatus");
    }

    void finishedBilling(string state)
    {
        GPSDK.PushLog("[Authentication] finishedBilling");
        WaitingUI.Active(false);
    }
}

/*
 * Shows the login failure dialog, chosen by the state that led here.
 */
using UnityEngine;
using Gong.Platform;

public class LoginStateError : LoginState
{
    public LoginStateError(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();

        GPSDK.PushLog(">>> LoginSeqError :: Enter >>> Error - LoginSceneSeq : " + stateMgr.previousState.ToString());
        // After ServerConnect, GameServerLogin or CDNCheck, a question box offers a retry, and its
        // callback reloads the login scene whatever button id it gets. Every other step gets an
        // alert that quits the app on OK.
        switch (stateMgr.previousState)
        {
            case LoginSceneSeq.ServerConnect:
            case LoginSceneSeq.GameServerLogin:
            case LoginSceneSeq.CDNCheck:
                MessageBoxUI.Open(MsgType.OkCancel, ReloadScene, NotiType.Question, 900959, 999015);
                break;
            default:
                string sMessage = string.Format(Manage.Utility.GetString(999024), string.Format("Login Sequence Error : {0}", stateMgr.previousState.ToString()));
                MessageBoxUI.Open(
                    MsgType.Ok, AppMaster.OnForceQuit,
                    NotiType.Alert, Manage.Utility.GetString(900958), sMessage, null, null);
                break;
        }
    }
    
    public void ReloadScene(MsgID id)
    {
        AppScene.Load(SceneType.LoginScene);
    }
}

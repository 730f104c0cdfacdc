/*
 * Sends the game-account login request on entry and shows the enter-game button once, on the first
 * Execute after GServer reports a login.
 */
using UnityEngine;
using Gong.Platform;

public class LoginStateAccountLogin : LoginState
{
    /// <summary>
    /// Keeps the button from being shown again on later Execute calls.
    /// </summary>
    private bool bFirstExecute = false;

    public LoginStateAccountLogin(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {

    }

    public override void Enter()
    {
        GPSDK.PushLog("[LoginStateAccountLogin] Enter");
        base.Enter();
        sceneUI.UpdateStateMsg( Manage.Utility.GetString( 999032 ) );

        protocol.OnSend_R_GAMEACCOUNT_LOGIN();
    }

    public override void Execute()
    {
        base.Execute();
        if (Net.GServer.isLogin && !bFirstExecute)
        {
            bFirstExecute = true;
            sceneUI.UpdateEnterGame();
        }
    }
}

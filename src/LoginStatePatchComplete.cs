using UnityEngine;
using Gong.Platform;

/// <summary>
/// The resources are in place: the app's tables and strings are loaded (the load bar shows it)
/// before the game server is connected.
/// </summary>
public class LoginStatePatchComplete : LoginState
{
    public LoginStatePatchComplete(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();
        GPSDK.PushLog("[LoginStatePatchComplete] Enter");

        sceneUI.UpdateLoad(0f);
        if (AppData.Initialize() == false)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
        sceneUI.UpdateLoad(100f);

        ChangeState(LoginSceneSeq.ServerConnect);
    }
}

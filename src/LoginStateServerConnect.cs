/*
 * Connects to the game server on entry and routes its messages to the scene protocol, then moves
 * to GameServerLogin on success or to Error, with forced set, on failure.
 */
using UnityEngine;

public class LoginStateServerConnect : LoginState
{
    public LoginStateServerConnect(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();
        sceneUI.UpdateStateMsg( Manage.Utility.GetString( 999030 ) );

        ConnectServer();
    }

    public void ConnectServer()
    {
        Singleton<Net.NetworkManager>.Inst.ConnectToServerEx(OnConnectResult, SERVER_TYPE.GSERVER);
        // The receive callback is set right after the connection starts, before any result
        // arrives.
        Singleton<Net.NetworkManager>.Inst.CallBackRecv(protocol.OnRecvMessage);
    }

	public void OnConnectResult(NetworkResult result)
	{
		if( result.bResult )
		{
			Debug.LogWarning("##Network connect success!!");
            sceneUI.UpdateStateMsg( Manage.Utility.GetString( 999031 ) );
			ChangeState( LoginSceneSeq.GameServerLogin );
		}
		else
		{
			Gong.Platform.GPSDK.PushLog("##Network connect failed!!");
			ChangeState( LoginSceneSeq.Error, true );
		}
	}
}

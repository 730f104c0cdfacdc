using System;

//------------------------------------------------------------------------------
// 접속 끊김, 재접속, packet 이상 등 network 상황에서 게임이 할 일.
// g_NetManager 가 호출한다.
//------------------------------------------------------------------------------
public interface INetworkAction
{
	void GoToLoginScene(bool bResume);
	void GoToMenuScene();
	// 재접속 모드에 들어감 : 게임이 준비되면 reconnect 를 호출한다.
	void OnReconnectMode(Action reconnect);
	void OnBreakGamePlay();
	void OnPacketDisorder();
	void OnException(string message);
}

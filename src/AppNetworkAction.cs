using System;
using UnityEngine;

/// <summary>
/// What the app does on the network's events (g_NetManager calls it): a lost link goes back to the
/// login or the menu, a reconnect starts at once behind the waiting screen, and a request left
/// without an answer or a handler's exception only clears the waiting screen and is logged.
/// </summary>
public class AppNetworkAction : INetworkAction
{
	public void GoToLoginScene(bool bResume)
	{
		WaitingUI.Active(false);
		AppScene.Load(SceneType.LoginScene, true);
	}

	public void GoToMenuScene()
	{
		WaitingUI.Active(false);
		AppScene.Load(SceneType.MainMenuScene, true);
	}

	public void OnReconnectMode(Action reconnect)
	{
		WaitingUI.Active(true);
		reconnect();
	}

	public void OnBreakGamePlay()
	{
		WaitingUI.Active(false);
	}

	public void OnPacketDisorder()
	{
		WaitingUI.Active(false);
	}

	public void OnException(string message)
	{
		WaitingUI.Active(false);
		Debug.LogError("[Network] " + message);
	}
}

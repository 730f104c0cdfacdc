using UnityEngine;

/// <summary>
/// App-wide actions: the back key (an open box first, then the scene), the exit prompt and the
/// quits that the login and error boxes end in.
/// </summary>
public static class AppMaster
{
	/// <summary>
	/// The topmost box that closes itself takes the back key; otherwise the current scene does, and
	/// a scene that leaves it (false) goes back to the previous screen (or the main menu).
	/// </summary>
	public static void OnBack()
	{
		if (MainUI.OnBack())
			return;

		IScene scene = AppScene.scene;
		if (scene != null && !scene.OnBack())
			AppScene.BackOrMainMenu();
	}

	public static void ShowGameExit()
	{
		MessageBoxUI.Open(MsgType.OkCancel, 999000, OnGameExit, NotiType.Question, 900959);
	}

	static void OnGameExit(MsgID id)
	{
		if (id == MsgID.Ok)
			Quit();
	}

	/// <summary>
	/// The end of a box that leaves the app no way on (failed login, server error).
	/// </summary>
	public static void OnForceQuit(MsgID id)
	{
		Quit();
	}

	/// <summary>
	/// A required update: the store page opens (on the phones) and the app quits.
	/// </summary>
	public static void OnUpdateVersion(MsgID id)
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				if (LoginStateCDNCheck.marketConfig != null)
					Application.OpenURL(LoginStateCDNCheck.marketConfig.url);
				break;
		}
		Quit();
	}

	static void Quit()
	{
		Debug.Log("[APP] Quit");
		Application.Quit();
	}
}

using System;
using System.IO;
using Gong.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// What the tests that play from a login share: a game server stand-in on a free port that the game
// reaches through its settings, the login and main menu scenes with the test's own, and a guest's
// login through the login scene's buttons. Dispose leaves no login behind for the next test.
public abstract class OnlineTest : IDisposable
{
	protected readonly GameServer.GameServer server;

	protected OnlineTest(params Type[] scenes)
	{
		PlayerLoop.Reset();
		Net.GServer.OnLogin(false);
		Net.GServer.OnLoadDataCount(0);
		PacketChecker.UnlockAll();
		PlayerLoop.minFrameMilliseconds = 1;		// the server answers in real time: game-time waits keep up with it
		// A fresh device: no guest of an earlier test signs itself in again beside the test's own login.
		GameServer.PlatformService.Reset();
		server = new GameServer.GameServer(0, 0);
		server.Log = TextWriter.Null;
		server.NewUsers = false;		// the tests' guests hold a made team, as accounts from before
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
		PlayerLoop.AddScene("LoginScene", typeof(LoginScene));
		PlayerLoop.AddScene("MainMenuScene", typeof(MainMenuScene));
		foreach (Type scene in scenes)
		{
			if (scene == typeof(GamePlayScene)) PlayerLoop.AddScene(scene.Name, new[] { scene }, MatchSetup.sceneObjects);
			else PlayerLoop.AddScene(scene.Name, scene);
		}
		UnityEngine.Object.DontDestroyOnLoad(PlayerLoop.CreateSceneObject(typeof(g_AppManager)));
	}

	public virtual void Dispose()
	{
		if (Net.GServer.isLogin)
		{
			// Back to the main menu with no way back, as a login leaves the app for the next test.
			AppScene.Load(SceneType.MainMenuScene, true);
			PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 10f);
		}
		Singleton<Net.NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
		Singleton<Net.NetworkManager>.Inst.Disconnect(SERVER_TYPE.CSERVER);
		server.Stop();
		Net.GServer.OnLogin(false);
		PacketChecker.UnlockAll();
		PlayerLoop.minFrameMilliseconds = 0;
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", null);
	}

	// The login scene's steps up to the enter button (a guest signs in, the account is logged in and loaded).
	protected LoginSceneUI SignIn()
	{
		SceneManager.LoadNow("LoginScene");
		PlayerLoop.RunFrames(3);
		LoginSceneUI loginUI = null;
		Assert.True(PlayerLoop.RunUntil(() => (loginUI = MainUI.GetUI<LoginSceneUI>(UI.LoginScene)) != null, 30f));
		// The device's guest of an earlier login signs in again by itself (the reconnect login);
		// only a first login shows the channel buttons.
		if (loginUI.uiSelectChannel.activeSelf)
		{
			loginUI.OnClick_Guest();
			MessageLogoBoxUI.main.OnOk();
		}
		Assert.True(PlayerLoop.RunUntil(() => Net.GServer.isLogin, 30f));
		return loginUI;
	}

	// A guest's login through to the main menu; the server's account of that guest.
	protected GameServer.Account Login()
	{
		SignIn().OnClick_EnterGame();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
		return server.GetAccount(GPSDK.getUser().platformUID);
	}

	// A tap on the named object's button, as the widget kit hands it to the game.
	protected static void Click(string objectName)
	{
		GameObject go = GameObject.Find(objectName);
		Assert.NotNull(go);
		EventDelegate.Execute(go.GetComponent<UIButton>().onClick);
	}
}

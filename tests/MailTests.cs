using System;
using System.IO;
using Gong.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The mail box through the game's code against the server stand-in: a guest logs in, opens the
// mail box from the main menu and receives the welcome mail.
public class MailTests : IDisposable
{
	readonly GameServer.GameServer server;

	public MailTests()
	{
		PlayerLoop.Reset();
		Net.GServer.OnLogin(false);
		Net.GServer.OnLoadDataCount(0);
		PacketChecker.UnlockAll();
		server = new GameServer.GameServer(0, 0);
		server.Log = TextWriter.Null;
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
		PlayerLoop.AddScene("LoginScene", typeof(LoginScene));
		PlayerLoop.AddScene("MainMenuScene", typeof(MainMenuScene));
		PlayerLoop.AddScene("MailBoxScene", typeof(MailBoxScene));
		UnityEngine.Object.DontDestroyOnLoad(PlayerLoop.CreateSceneObject(typeof(g_AppManager)));
	}

	public void Dispose()
	{
		AppScene.Load(SceneType.MainMenuScene, true);
		PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 10f);
		Singleton<Net.NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
		server.Stop();
		Net.GServer.OnLogin(false);
		PacketChecker.UnlockAll();
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", null);
	}

	// 우편함: the welcome mail is listed; receiving all pays its gold into the money the client
	// shows and leaves the list empty.
	[Fact]
	public void ReceivingTheWelcomeMailPaysItsGoldAndEmptiesTheList()
	{
		SceneManager.LoadNow("LoginScene");
		PlayerLoop.RunFrames(3);
		LoginSceneUI loginUI = MainUI.GetUI<LoginSceneUI>(UI.LoginScene);
		loginUI.OnClick_Guest();
		MessageLogoBoxUI.main.OnOk();
		Assert.True(PlayerLoop.RunUntil(() => Net.GServer.isLogin, 30f));
		loginUI.OnClick_EnterGame();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
		GameServer.Account account = server.GetAccount(GPSDK.getUser().platformUID);
		long gold = account.point;

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Mail();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MailBoxScene, 30f));
		MailBoxScene scene = (MailBoxScene)AppScene.scene;
		MailScene mail = null;
		Assert.True(PlayerLoop.RunUntil(() => (mail = scene.sceneMgr.Find(MailBoxSubScene.Type.Mail) as MailScene) != null && mail.mails.Count == 1, 30f));
		Assert.Equal(49900001, mail.mails[0].nItemUID);

		EventDelegate.Execute(GameObject.Find("button_RecvAll").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => mail.mails.Count == 0, 30f));
		Assert.Equal(gold + GameServer.GameServer.WELCOME_MAIL_GOLD, account.point);
		Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
	}
}

using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game mode screen from the main menu: its lobby info, asked of the game server stand-in,
// arrives through GameModeSceneProtocol and fills every mode card.
public class GameModeTests : IDisposable
{
	readonly GameServer.GameServer server;

	public GameModeTests()
	{
		PlayerLoop.Reset();
		PacketChecker.UnlockAll();
		server = new GameServer.GameServer(0, 0);
		server.Log = TextWriter.Null;
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
		PlayerLoop.AddScene("LoginScene", typeof(LoginScene));
		PlayerLoop.AddScene("MainMenuScene", typeof(MainMenuScene));
		PlayerLoop.AddScene("GameModeScene", typeof(GameModeScene));
		UnityEngine.Object.DontDestroyOnLoad(PlayerLoop.CreateSceneObject(typeof(g_AppManager)));
	}

	public void Dispose()
	{
		Singleton<Net.NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", null);
	}

	[Fact]
	public void PlayModeOpensTheGameModeScreenWithTheLobbyInfoOnEveryCard()
	{
		SceneManager.LoadNow("LoginScene");
		PlayerLoop.RunFrames(3);
		LoginSceneUI loginUI = MainUI.GetUI<LoginSceneUI>(UI.LoginScene);
		loginUI.OnClick_Guest();
		MessageLogoBoxUI.main.OnOk();
		Assert.True(PlayerLoop.RunUntil(() => Net.GServer.isLogin, 30f));
		loginUI.OnClick_EnterGame();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.MainMenuScene, 30f));

		Assert.True(PlayerLoop.RunUntil(() => MainUI.GetUI<MainMenuSceneUI>(UI.MainMenuScene) != null, 30f));
		Singleton<SeasonManager>.Inst.lobbyInfo.Clear();
		MainUI.GetUI<MainMenuSceneUI>(UI.MainMenuScene).OnClick_PlayMode();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.GameModeScene, 30f));
		Assert.True(PlayerLoop.RunUntil(() => Singleton<SeasonManager>.Inst.lobbyInfo.isInitialzed, 30f));

		GameModeScene scene = UnityEngine.Object.FindObjectOfType<GameModeScene>();
		GameModeItemUI[] cards = scene.sceneUI.GetComponentsInChildren<GameModeItemUI>(true);
		Assert.Equal((int)GameModeSelectUI.BTN.MAX, cards.Length);
		foreach (GameModeItemUI card in cards)
			Assert.NotNull(card.onClickAction);
	}
}

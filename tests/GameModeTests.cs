using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game mode screen from the main menu: its lobby info, asked of the game server stand-in,
// arrives through GameModeSceneProtocol and fills every mode card; back returns to the main menu.
public class GameModeTests : OnlineTest
{
	public GameModeTests() : base(typeof(GameModeScene)) { }

	[Fact]
	public void PlayModeOpensTheGameModeScreenWithTheLobbyInfoOnEveryCard()
	{
		Login();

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

		// the back key: it closes the event box the game modes open, then the game mode screen leaves it
		// to the way back, to the main menu
		AppMaster.OnBack();
		AppMaster.OnBack();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.MainMenuScene, 30f));
	}
}

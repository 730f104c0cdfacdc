/*
 * Puts the shared static game state into a season match of two AI teams ready for GamePlayScene:
 * player reset, app data loaded, both scenes registered, then the match data given a stadium, two
 * teams, its play and module types and the season mode. Every step asserts success, so a caller
 * fails at the first step that goes wrong.
 */
using UnityEngine;
using Xunit;

// A season match of two AI teams (3 away, 4 home, stadium 200001, AI alone) made ready for the game scene.
public static class MatchSetup
{
	/// <summary>
	/// Names of the blank objects registered with the game scene next to GamePlayScene.
	/// </summary>
	public static readonly string[] sceneObjects = { "Directional Light", "InFieldCamera", "[Stadium]", "[_HOME]", "[_AWAY]", "[JUDGE]", "[COACH]" };

	public static void SeasonAIMatch()
	{
		PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		PlayerLoop.AddScene("GamePlayScene", new[] { typeof(GamePlayScene) }, sceneObjects);
		PlayerLoop.AddScene("MainMenuScene", new System.Type[0]);
		Singleton<SeasonManager>.Inst.Initialize();
		Match.DataManager data = Singleton<SeasonManager>.Inst.matchDataMgr;
		Assert.True(data.Initialize());
		data.setInfo.stadiumID = 200001;
		Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Away, 3));
		Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Home, 4));
		data.SetPlayType(Match.PlayType.Simul);
		data.SetModuleType(Match.PlayModuleType.SingleAI);
		GameData.OnMatchMode(Match.GameMode.Season);
	}
}

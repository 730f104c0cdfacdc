using UnityEngine;
using Xunit;

/// <summary>
/// A season match of two AI teams made ready for the game scene, as the match tests start it.
/// </summary>
public static class MatchSetup
{
	// The match scene's objects, as the player's scene table gives them.
	public static readonly string[] sceneObjects = { "Directional Light", "InFieldCamera", "[Stadium]", "[_HOME]", "[_AWAY]", "[JUDGE]", "[COACH]" };

	// The tables, the game scene and the main menu in the player's scene table, and the season's
	// match data: AI teams 3 (away) and 4 (home) at stadium 200001, played out by the AI alone.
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

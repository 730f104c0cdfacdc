using UnityEngine;
using Xunit;

/// <summary>
/// The match's scene and screens, through the game's own classes.
/// </summary>
[Collection("PlayerLoop")]
public class MatchUITests
{
	static readonly string[] s_StadiumObjects = { "Directional Light", "InFieldCamera", "[Stadium]", "[_HOME]", "[_AWAY]", "[JUDGE]", "[COACH]" };

	// A season match handed to the game scene starts from GameManager (intro, lineups, the first
	// pitch) with the module's screens, and the pause popup's exit leaves the scene: the match is
	// torn down and its screens go with it.
	[Fact]
	public void GameSceneStartsTheMatchAndItsExitLeavesIt()
	{
		PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		PlayerLoop.AddScene("GamePlayScene", new[] { typeof(GamePlayScene) }, s_StadiumObjects);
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

		AppScene.Load(SceneType.GamePlayScene, true);
		Assert.True(PlayerLoop.RunUntil(() => Match.Instance.gameMgr != null
			&& Match.Instance.gameMgr.GetGameState() == Match.StateType.BatterAdmission, 60f));

		Match.GameManager gameMgr = Match.Instance.gameMgr;
		Assert.Equal(Match.PlayModuleType.SingleAI, gameMgr.curModuleType);
		Assert.Equal(1, gameMgr.gameInfo.inning);
		Assert.Same(gameMgr.awayTeam, gameMgr.attackTeam);
		Assert.NotNull(gameMgr.attackTeam.curBatter);
		Assert.NotNull(gameMgr.defenseTeam.pitcher);
		GameSimulScoreBoardUI board = Object.FindObjectOfType<GameSimulScoreBoardUI>();
		Assert.NotNull(board);

		gameMgr.gameInterface.OnGameExit(Match.GameMode.Season, gameMgr.curModuleType);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.MainMenuScene, 10f));
		PlayerLoop.RunFrames(2);
		Assert.Null(Match.Instance.gameMgr);
		Assert.True(board == null);
		Assert.Equal(0, PlayerLoop.exceptionCount);
	}

	// The rank gauge maps each stretch of points to its own share of the bar: below the demotion
	// point to [0, A], between demotion and promotion to [A, B], above to [B, 1]. A tier with no
	// demotion point (the lowest) runs straight from 0 to B.
	[Fact]
	public void RankGaugeMapsEachStretchOfPointsToItsShareOfTheBar()
	{
		PointGaugeValue gauge = new PointGaugeValue();
		gauge.SetValueA(0.2f);
		gauge.SetValueB(0.8f);

		gauge.SetPoint(1000, 1200, 1800, 2000);
		Assert.Equal(0.1f, gauge.GetValue(1100), 3);
		Assert.Equal(0.2f, gauge.GetValue(1200), 3);
		Assert.Equal(0.5f, gauge.GetValue(1500), 3);
		Assert.Equal(0.9f, gauge.GetValue(1900), 3);
		Assert.Equal(1f, gauge.GetValue(2500), 3);

		gauge.SetPoint(0, 0, 1600, 2000);
		Assert.True(gauge.point_a_none);
		Assert.False(gauge.point_b_none);
		Assert.Equal(0.4f, gauge.GetValue(800), 3);
	}
}

using UnityEngine;
using Xunit;

/// <summary>
/// The match's scene and screens, through the game's own classes.
/// </summary>
[Collection("PlayerLoop")]
public class MatchUITests
{
	// A season match handed to the game scene starts from GameManager (intro, lineups, the first
	// pitch) with the module's screens, and the pause popup's exit leaves the scene: the match is
	// torn down and its screens go with it.
	[Fact]
	public void GameSceneStartsTheMatchAndItsExitLeavesIt()
	{
		MatchSetup.SeasonAIMatch();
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

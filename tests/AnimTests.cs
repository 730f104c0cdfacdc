using Match;
using UnityEngine;
using Xunit;

/// <summary>
/// The players' animator controllers (src/Resources/Animator) drive the match: the pitcher's throw
/// motion lets the ball go, the ball reaches the catcher and the pitch is called.
/// </summary>
[Collection("PlayerLoop")]
public class AnimTests
{
	static GameManager StartAIGame(out GameObject light)
	{
		Assert.True(AppTables.Initialize());
		Match.DataManager data = new Match.DataManager(Match.GameMode.Season);
		Assert.True(data.Initialize());
		data.SetModuleType(PlayModuleType.SingleAI);
		Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Away, 1));
		Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Home, 2));
		light = new GameObject("Directional Light");
		light.AddComponent<Light>();
		Assert.True(Match.Instance.Initialize(data));
		GameManager gm = Match.Instance.gameMgr;
		for (int i = 0; i < 1000 && Match.Instance.isLoading; ++i) { Match.Instance.Loading(); PlayerLoop.Step(); }
		gm.ChangeModule(data.moduleType, true);
		gm.SetGameState(StateType.NormalGame);
		return gm;
	}

	static void Frame()
	{
		Match.Instance.Update();
		Match.Instance.FixedUpdate();
		PlayerLoop.Step();
	}

	// The pitcher's controller goes from its wait to its throw motion at the throw start; the end of the
	// throw clip (the ball leaving the hand) moves the game to Throw, and the ball flies to the mitt.
	[Fact]
	public void The_pitchers_throw_motion_lets_the_ball_go_and_the_pitch_reaches_the_catcher()
	{
		GameObject light = null;
		try
		{
			GameManager gm = StartAIGame(out light);
			for (int f = 0; f < 3000 && gm.GetGameState() != StateType.ThrowStart; ++f) Frame();
			Assert.Equal(StateType.ThrowStart, gm.GetGameState());

			Match.Player pitcher = gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);
			float start = Time.time;
			for (int f = 0; f < 3000 && gm.GetGameState() == StateType.ThrowStart; ++f) Frame();
			Assert.Equal(StateType.Throw, gm.GetGameState());
			Assert.True(pitcher.animator.GetCurrentAnimatorStateInfo(0).IsName("DEFENDER.PITCHER.P_THROW.P_throw_end"));
			Assert.InRange(Time.time - start, 1.0f, 2.0f);   // the throw clip's length

			for (int f = 0; f < 3000 && gm.GetGameState() == StateType.Throw; ++f) Frame();
			Assert.Equal(StateType.ThrowEnd, gm.GetGameState());
			Assert.True(gm.ballMgr.isPitchEnd);
			Assert.InRange(gm.gameInfo.ballSpeed, 0.3f, 1.0f);
			Assert.True(gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C).animator.GetCurrentAnimatorStateInfo(0).IsName("DEFENDER.CATCHER.C_CATCH.C_catch"));
		}
		finally
		{
			Match.Instance.Destroy();
			if (light != null) Object.Destroy(light);
		}
	}
}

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
		// the field camera that follows a batted and a thrown ball (the stadium scene's object)
		new GameObject("InFieldCamera").AddComponent<Camera>().transform.parent = light.transform;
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
			// the play module's forced swing miss: the AI batter swings and misses, the pitch goes to the mitt
			gm.gameForce.Start();
			gm.gameForce.hitForce.isHitMiss = true;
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

	static readonly string[] s_StadiumObjects = { "Directional Light", "InFieldCamera", "[Stadium]", "[_HOME]", "[_AWAY]", "[JUDGE]", "[COACH]" };

	// A whole AI-vs-AI season match in the game scene, pitch by pitch through the players' animators,
	// from the intro to the game's end: at least the regulation innings are played, the last half
	// ends with three outs (or a walk-off), and the final score is the sum of the inning-by-inning board.
	[Fact]
	public void An_AI_match_runs_through_every_pitch_to_its_final_score()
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

		AppScene.Load(SceneType.GamePlayScene);
		int pitches = 0;
		StateType last = StateType.None;
		// the AI's substitutions go to the server, which answers with the change: here the test answers
		System.Collections.Generic.List<ChangeData> change = null;
		FieldType changeSide = FieldType.Max;
		Assert.True(PlayerLoop.RunUntil(() =>
		{
			GameManager g = Match.Instance.gameMgr;
			if (g == null) return false;
			GameKeeper.onSendPlayerChange = (isAway, list) => { changeSide = isAway ? FieldType.Away : FieldType.Home; change = list; return true; };
			if (g.GetGameState() != last && (last = g.GetGameState()) == StateType.Throw) ++pitches;
			if (last == StateType.Pause && change != null)
			{
				g.ChangePlayer(changeSide, change, null);
				g.SetGameState(StateType.ChangePlayer, true);
				change = null;
			}
			return last == StateType.GameEnd;
		}, 3000f));

		GameManager gm = Match.Instance.gameMgr;
		GameScore score = gm.gameInfo.gameScore;
		Assert.True(score.inning >= 9);
		Assert.True(pitches >= score.inning * 2 * 3);
		int away = 0, home = 0;
		for (int i = 1; i <= score.inning; ++i)
		{
			away += score.GetInningScore(i, InningType.Top);
			home += score.GetInningScore(i, InningType.Bottom);
		}
		Assert.Equal(away, score.awayScore);
		Assert.Equal(home, score.homeScore);

		// leave the match for the tests that follow
		gm.gameInterface.OnGameExit(Match.GameMode.Season, gm.curModuleType);
		PlayerLoop.RunUntil(() => Match.Instance.gameMgr == null, 10f);
	}
}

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
	// An AI game of two season teams, driven frame by frame by the test's body, then taken down
	static void PlayAIGame(System.Action<GameManager> body)
	{
		GameObject light = null;
		try
		{
			body(StartAIGame(out light));
		}
		finally
		{
			Match.Instance.Destroy();
			if (light != null) Object.Destroy(light);
		}
	}

	internal static GameManager StartAIGame(out GameObject light)
	{
		// the AI's pitches and swings draw on the engine's random numbers: the same game each run
		Random.InitState(7);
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
		// the play module's forcing, on: each test sets what it forces (nothing else is forced)
		gm.gameForce.Start();
		return gm;
	}

	// The play module's forced hit: each ball the bat meets leaves at these angles and hit force (300: 35 m/s)
	internal static void ForceHit(GameManager gm, float lh, float lr, float force)
	{
		gm.gameForce.Start();
		gm.gameForce.hitForce.isForceHit = true;
		gm.gameForce.hitForce.hitPosition = new Vector3(0.0f, 0.8f, 0.0f);
		gm.gameForce.hitForce.LHValue = lh;
		gm.gameForce.hitForce.LRValue = lr;
		gm.gameForce.hitForce.hitForce = force;
	}

	// The batter up (his status shown): the outs, and runners (the 7th to 9th batters) on these bases
	static void BatterUp(GameManager gm, int outs, params int[] bases)
	{
		for (int f = 0; f < 3000 && gm.GetGameState() != StateType.PlayerStatusView; ++f) Frame();
		gm.gameInfo.SetOutCount(outs);
		foreach (int b in bases)
			gm.playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + (b - 1), gm.attackTeam.batters[5 + b].playerID);
	}

	internal static void Frame()
	{
		Match.Instance.Update();
		Match.Instance.FixedUpdate();
		PlayerLoop.Step();
	}

	// The pitcher's controller goes from its wait to its throw motion at the throw start; the end of the
	// throw clip (the ball leaving the hand) moves the game to Throw, and the ball flies to the mitt.
	// The batter, made to miss, has swung through two strikes in the AI's reckoning: the one pitch
	// thrown is the third strike, and the recorder has one pitch and the strike-out on both sides.
	[Fact]
	public void The_pitchers_throw_motion_lets_the_ball_go_and_the_pitch_reaches_the_catcher_for_a_recorded_strike_out()
	{
		PlayAIGame(gm =>
		{
			// the play module's forced swing miss: the AI batter swings and misses, the pitch goes to the mitt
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
			Assert.InRange(gm.gameInfo.ballSpeed, 0.6f, 1.5f);   // the flight in view, past the catcher's 0.6 s catch cue
			Assert.True(gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C).animator.GetCurrentAnimatorStateInfo(0).IsName("DEFENDER.CATCHER.C_CATCH.C_catch"));
			Assert.Equal(1, gm.gameRecorder.pitchCount);
			Assert.Equal(HitResult.StrikeOut, gm.gameInfo.hitResult);

			Match.Player batter = gm.attackTeam.curBatter;
			for (int f = 0; f < 3000 && gm.GetGameState() != StateType.TurnEnd; ++f) Frame();
			Assert.Equal(1, gm.gameInfo.outCount);
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Bat));
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.StrikeOut));
			Assert.Equal(1, gm.defenseTeam.pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut));
			Assert.Equal(1, gm.defenseTeam.pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.Outs));
		});
	}

	// The play module's forced hit: the leadoff batter's drive leaves the park by the ball's own flight,
	// the batter scores, and the recorder has his home run, run and run batted in, the pitcher's run
	// allowed, and the score and the first inning's line one run each.
	[Fact]
	public void A_drive_over_the_fence_scores_the_batter_in_the_recorder_and_on_the_board()
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, 28.0f, 0.0f, 404.3f);
			for (int f = 0; f < 3000 && gm.GetGameState() != StateType.ThrowStart; ++f) Frame();
			Match.Player batter = gm.attackTeam.curBatter;
			Match.Player pitcher = gm.defenseTeam.pitcher;

			bool homeRun = false;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f)
			{
				Frame();
				homeRun |= gm.GetGameState() == StateType.HomeRun;
			}
			Assert.True(homeRun);
			Assert.Equal(StateType.TurnEnd, gm.GetGameState());
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Homerun));
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Runs));
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.RBI));
			Assert.Equal(1, pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PRuns));
			Assert.Equal(1, gm.gameInfo.awayScore);
			Assert.Equal(1, gm.gameInfo.gameScore.GetInningScore(1, InningType.Top));
			Assert.Equal(GameSituationType.HR, gm.gameSituation.FindFromDesc(batter.playerID, InningType.Top).situation);
		});
	}

	// A forced grounder to the left side: the fielder throws to first, whose baseman takes it on the
	// bag before the batter gets there: a ground out, one out, the out the pitcher's.
	[Fact]
	public void A_grounder_fielded_and_thrown_to_first_puts_the_batter_out()
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, -3.0f, -15.0f, 237.8f);
			for (int f = 0; f < 3000 && gm.GetGameState() != StateType.ThrowStart; ++f) Frame();
			Match.Player batter = gm.attackTeam.curBatter;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f) Frame();
			Assert.Equal(StateType.TurnEnd, gm.GetGameState());
			Assert.Equal(HitResult.GroundBall, gm.gameInfo.hitResult);
			Assert.Equal(1, gm.gameInfo.outCount);
			Assert.Equal(GameSituationType.GO, gm.gameSituation.FindFromDesc(batter.playerID, InningType.Top).situation);
			Assert.Equal(1, gm.defenseTeam.pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.Outs));
		});
	}

	// A grounder through the left side into the outfield: the batter reaches first and holds there, as the
	// left fielder's throw would beat him to second (his run, less the runner table's allowance in seconds,
	// is longer than the throw): a single, no run, the batter on first for the next batter.
	[Fact]
	public void A_batter_holds_at_first_where_the_throw_would_beat_him_to_second()
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, -1.0f, -20.0f, 416.2f);
			for (int f = 0; f < 3000 && gm.GetGameState() != StateType.ThrowStart; ++f) Frame();
			Match.Player batter = gm.attackTeam.curBatter;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f) Frame();
			Assert.Equal(GameSituationType.HIT, gm.gameSituation.FindFromDesc(batter.playerID, InningType.Top).situation);
			Assert.Equal(0, gm.gameInfo.outCount);
			Assert.Equal(0, gm.gameInfo.awayScore);
			for (int f = 0; f < 3000 && gm.GetGameState() == StateType.TurnEnd; ++f) Frame();
			Assert.Equal(batter.playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B).playerID);
			Assert.Null(gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
		});
	}

	// The bases loaded, one out and a pop-up to the right side: the forced runners go part of the way on
	// (halfway) and, on the catch, back to their bases (the runner from third had scored before the catch),
	// the batter out: no run, and the next batter faces the bases loaded with two out. The easy fly is
	// taken by the fielder's fly catch, not a jump.
	[Fact]
	public void Forced_runners_go_halfway_on_a_fly_and_back_to_their_bases_on_the_catch()
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, 35.0f, 0.0f, 300.0f);
			BatterUp(gm, 1, 1, 2, 3);
			int halfway = 0;
			bool flyCatch = false;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f)
			{
				Frame();
				for (int i = 0; i < 3; ++i)
					if (gm.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i).GetActionStatus() == AttackStatus.halfway) halfway |= 1 << i;
				DefenseAI catcher = gm.defenseAIMgr.GetDefensePlayer(gm.defenseAIMgr.CatchPlayerPosition);
				flyCatch |= catcher != null && catcher.CurAction == DEFENSE_ACTION.eDR_CATCH_FLY_BALL;
			}
			Assert.Equal(7, halfway);
			Assert.True(flyCatch);
			Assert.Equal(HitResult.FlyOut, gm.gameInfo.hitResult);
			Assert.Equal(2, gm.gameInfo.outCount);
			for (int f = 0; f < 3000 && gm.GetGameState() == StateType.TurnEnd; ++f) Frame();
			Assert.Equal(0, gm.gameInfo.awayScore);
			for (int i = 0; i < 3; ++i)
				Assert.Equal(gm.attackTeam.batters[6 + i].playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i).playerID);
		});
	}

	// Two out, the bases loaded and a high fly to center: the runners run at the hit, the runner from third
	// touches home while the batter runs to first and the runner from second while he stands on it, both
	// before the catch, the third out: no run on the board, the score or the records, and no hit.
	[Fact]
	public void Runs_that_touched_home_before_a_fly_caught_for_the_third_out_do_not_count()
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, 60.0f, 0.0f, 320.0f);
			BatterUp(gm, 2, 1, 2, 3);
			int home = 0;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f)
			{
				Frame();
				for (int i = 2; i <= 3 && !gm.playerMgr.runnerMgr.isCatch; ++i)
					if (gm.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER + i).currentBase == 4) home |= 1 << i;
			}
			Assert.Equal(12, home);
			Assert.Equal(HitResult.FlyOut, gm.gameInfo.hitResult);
			Assert.Equal(3, gm.gameInfo.outCount);
			Assert.Equal(0, gm.gameInfo.awayScore);
			Assert.Equal(0, gm.gameInfo.gameScore.GetInningScore(1, InningType.Top));
			Assert.Equal(0, Total(gm.awayTeam, BatterRecord.Type.Runs, BatterRecord.Type.RBI, BatterRecord.Type.Hit1));
			Assert.Equal(0, gm.defenseTeam.pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PRuns));
		});
	}

	// The bottom of the ninth, tied, two out, runners on first and third and a high fly to center: the runner
	// from third touches home while the ball is in the air, then the runner from first reaches second; the
	// catch is the third out. The game is not won on the fly: no walk-off (Score), and the half ends tied.
	[Fact]
	public void A_fly_in_the_air_in_the_bottom_of_the_ninth_is_no_walk_off()
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, 60.0f, 0.0f, 320.0f);
			BatterUp(gm, 2, 1, 3);
			gm.gameInfo.SetInning(9);
			gm.gameInfo.SetInningType(InningType.Bottom);
			bool walkOff = false;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f)
			{
				Frame();
				walkOff |= gm.GetGameState() == StateType.Score;
			}
			Assert.False(walkOff);
			Assert.Equal(HitResult.FlyOut, gm.gameInfo.hitResult);
			Assert.Equal(3, gm.gameInfo.outCount);
			Assert.Equal(0, gm.gameInfo.homeScore);
		});
	}

	// Bases loaded and the batter hit by the pitch: every runner is forced one base on, the runner
	// from third scores (the batter's run batted in), and the next batter faces the bases loaded again.
	[Fact]
	public void A_batter_hit_by_the_pitch_with_the_bases_loaded_forces_in_a_run()
	{
		PlayAIGame(gm =>
		{
			gm.gameForce.pitchForce.isHitByPitch = true;
			BatterUp(gm, 0, 1, 2, 3);
			Match.Player fromThird = gm.attackTeam.batters[8];
			Match.Player batter = gm.attackTeam.curBatter;

			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f) Frame();
			Assert.Equal(HitResult.HitByPitch, gm.gameInfo.hitResult);
			Assert.Equal(1, gm.gameInfo.awayScore);
			Assert.Equal(1, fromThird.recorder.batterRecord.GetRecord(BatterRecord.Type.Runs));
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.BallD));
			Assert.Equal(1, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.RBI));

			for (int f = 0; f < 3000 && gm.GetGameState() == StateType.TurnEnd; ++f) Frame();
			Assert.Equal(batter.playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B).playerID);
			Assert.Equal(gm.attackTeam.batters[6].playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B).playerID);
			Assert.Equal(gm.attackTeam.batters[7].playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B).playerID);
		});
	}

	// Bases loaded and a ball that bounces over the fence: a ground-rule double, each runner two bases on,
	// whether the ball goes out as they run (a drive: the runner from second, on his way to third, runs on)
	// or after they stopped on the next base (a high fly: the play waits for it). The runners from second and
	// third score (the batter's two runs batted in), the runner from first stands on third, the batter on second.
	[Theory]
	[InlineData(15.0f, 404.3f)]
	[InlineData(45.0f, 360.0f)]
	public void A_ground_rule_double_moves_every_runner_two_bases_and_scores_those_who_pass_home(float lh, float force)
	{
		PlayAIGame(gm =>
		{
			ForceHit(gm, lh, 0.0f, force);
			BatterUp(gm, 0, 1, 2, 3);
			Match.Player batter = gm.attackTeam.curBatter;
			for (int f = 0; f < 6000 && gm.GetGameState() != StateType.TurnEnd; ++f) Frame();
			Assert.Equal(HitResult.GroundDouble, gm.gameInfo.hitResult);
			Assert.Equal(2, gm.gameInfo.awayScore);
			Assert.Equal(2, gm.gameInfo.gameScore.GetInningScore(1, InningType.Top));
			Assert.Equal(2, batter.recorder.batterRecord.GetRecord(BatterRecord.Type.RBI));
			for (int i = 7; i <= 8; ++i)
				Assert.Equal(1, gm.attackTeam.batters[i].recorder.batterRecord.GetRecord(BatterRecord.Type.Runs));

			for (int f = 0; f < 3000 && gm.GetGameState() == StateType.TurnEnd; ++f) Frame();
			Assert.Null(gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
			Assert.Equal(batter.playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B).playerID);
			Assert.Equal(gm.attackTeam.batters[6].playerID, gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B).playerID);
		});
	}

	// The team's batters' records of these kinds, summed
	static int Total(Team team, params BatterRecord.Type[] types)
	{
		int sum = 0;
		foreach (Match.Player batter in team.batters)
			if (batter != null && batter.recorder != null)
				foreach (BatterRecord.Type type in types)
					sum += batter.recorder.batterRecord.GetRecord(type);
		return sum;
	}

	// A whole AI-vs-AI season match in the game scene, pitch by pitch through the players' animators,
	// from the intro to the game's end: at least the regulation innings are played, the last half
	// ends with three outs (or a walk-off), and the final score is the sum of the inning-by-inning board.
	// The batters put balls in play: there are hits, and the runs the recorder gives the runners make the score.
	[Fact]
	public void An_AI_match_runs_through_every_pitch_to_its_final_score()
	{
		MatchSetup.SeasonAIMatch();
		Random.InitState(22);   // a game where an outfielder runs in to tag and must throw the ball back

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
		Assert.True(away + home >= 1);
		Assert.True(Total(gm.awayTeam, BatterRecord.Type.Hit1, BatterRecord.Type.Hit2, BatterRecord.Type.Hit3, BatterRecord.Type.Homerun)
			+ Total(gm.homeTeam, BatterRecord.Type.Hit1, BatterRecord.Type.Hit2, BatterRecord.Type.Hit3, BatterRecord.Type.Homerun) >= 1);
		Assert.Equal(away, Total(gm.awayTeam, BatterRecord.Type.Runs));
		Assert.Equal(home, Total(gm.homeTeam, BatterRecord.Type.Runs));

		// leave the match for the tests that follow
		gm.gameInterface.OnGameExit(Match.GameMode.Season, gm.curModuleType);
		PlayerLoop.RunUntil(() => Match.Instance.gameMgr == null, 10f);
	}
}

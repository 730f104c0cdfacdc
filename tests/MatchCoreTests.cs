using Match;
using UnityEngine;
using Xunit;

/// <summary>
/// A match of the game's own classes, from the start to its first pitch.
/// </summary>
[Collection("PlayerLoop")]
public class MatchCoreTests
{
	// An AI game between two season teams, played by the local module: the screens of the start
	// pass by themselves and the home starter faces the away leadoff batter with the AI's pitch
	// decided (taken pitches already counted, never a fourth ball or third strike before the call). The AI
	// batter's swing is timed to meet this pitch at the first point (to a fifth of the scan's step) that is
	// his timing's distance from the release.
	[Fact]
	public void An_AI_game_of_two_season_teams_comes_to_its_first_pitch()
	{
		GameObject light = null;
		try
		{
			GameManager gm = AnimTests.StartAIGame(out light);
			Match.DataManager data = Match.Instance.dataMgr;
			for (int f = 0; f < 3000 && gm.GetGameState() != StateType.ThrowStart; ++f) AnimTests.Frame();

			Assert.Equal(StateType.ThrowStart, gm.GetGameState());
			Assert.Equal(1, gm.gameInfo.inning);
			Assert.Equal(InningType.Top, gm.gameInfo.inningType);
			Assert.Same(gm.awayTeam, gm.attackTeam);
			Assert.Equal(0, gm.awayTeam.curBattingOrder);
			Assert.NotNull(gm.attackTeam.curBatter);
			Assert.Equal(data.teamMgr.homeTeam.startPitcher.playerID, gm.defenseTeam.pitcher.playerID);
			Assert.InRange(gm.gameInfo.ballCount, 0, GameInfo.BALL_MAX - 1);
			Assert.InRange(gm.gameInfo.strikeCount, 0, GameInfo.STRIKE_MAX - 1);

			gm.CalcAIHitRatio();
			float contact = gm.gameInfo.hitRatio + Singleton<GameGlobal>.Inst.hitMotionTime / gm.gameInfo.ballSpeed;
			float plane = GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f;
			Assert.True(Mathf.Abs(gm.ballMgr.splineBall.FindPosition(contact + 0.0001f).z - plane) >= gm.gameInfo.aiHitTiming);
			Assert.True(Mathf.Abs(gm.ballMgr.splineBall.FindPosition(contact - 0.0011f).z - plane) < gm.gameInfo.aiHitTiming);
		}
		finally
		{
			Match.Instance.Destroy();
			if (light != null) Object.Destroy(light);
		}
	}

	// A batted ball's force is in the first commit's unit (a speed RevertForce'd, times the ball's mass):
	// the force the fence catch solves for a ball to come down 60 m out in 3 s (PhysicsUtil, as
	// PlayerManager hands it to MakeHitBall) lands it there, short only by the air's drag.
	[Fact]
	public void A_hit_force_solved_for_a_distance_and_time_lands_the_ball_there()
	{
		BallManager ballMgr = new BallManager();
		ballMgr.Initialize();
		PhysicsUtil.CalcDegreeAndVel_ByTime_HitBall(0.0f, 60.0f, 3.0f, out float force, out float degreeLH);
		ballMgr.MakeHitBall(Vector3.zero, degreeLH, 0.0f, force, false, 0.0f, 0.0f);
		Assert.InRange(ballMgr.ballPhysics.GetImpactTime(0), 2.5f, 3.0f);
		Assert.InRange(ballMgr.ballPhysics.GetImpactPosition(0).magnitude, 48.0f, 60.0f);
		Object.Destroy(ballMgr.ballObject);
	}
}

using Match;
using UnityEngine;
using Xunit;

/// <summary>
/// The batted ball's path (BallPhysics) and the fence, as the defence AI reads them.
/// </summary>
[Collection("PlayerLoop")]
public class MatchCoreTests
{
	static BallPhysics Hit(float lh, float lr, float speed)
	{
		BallPhysics ball = new GameObject("ball").AddComponent<BallPhysics>();
		ball.SetStartPos(new Vector3(0.0f, 1.0f, 0.5f));
		ball.SetLHDegree(lh);
		ball.SetLRDegree(lr);
		Assert.True(ball.AddForce(speed * ball.GetMass(), true, true, true));
		return ball;
	}

	static float Flat(Vector3 v) { return new Vector2(v.x, v.z).magnitude; }

	// A grounder bounces, then rolls out to a stop: it never comes back toward the plate on the way
	// (each roll segment is read in its own time), and it comes to rest where the last segment ends.
	[Fact]
	public void A_ground_ball_bounces_and_rolls_away_from_the_plate_to_a_stop()
	{
		BallPhysics ball = Hit(5.0f, 20.0f, 35.0f);

		int roll;
		float end = ball.GetEndTime();
		Assert.True(ball.IsRoll(end - 0.01f, out roll));
		Assert.False(ball.IsOverFence(out int over));

		float prev = 0.0f;
		for (float t = 0.0f; t <= end; t += 0.05f)
		{
			float d = Flat(ball.GetPosition(t));
			Assert.True(d >= prev - 0.001f, string.Format("ball moved back at {0:F2}s: {1:F2} < {2:F2}", t, d, prev));
			prev = d;
		}
		Vector3 stop = ball.GetBallRollItem(roll).GetImpactPos();
		Assert.True(Vector3.Distance(stop, ball.GetPosition(end + 1.0f)) < 0.01f);
		Assert.True(Flat(stop) > 30.0f && Flat(stop) < FieldShape.GetFenceDistance(20.0f));
	}

	// The fence catch play measures from the plate along the hit's direction: a fair direction meets
	// the fence at the field's fence distance, a foul direction has no fence.
	[Fact]
	public void The_fence_lies_at_the_fields_distance_for_a_fair_direction_and_not_at_all_for_a_foul_one()
	{
		Vector3 fence;
		float dist = PhysicsUtil.GetFenceImpactDistance(Vector3.zero, 30.0f, out fence);
		Assert.Equal(FieldShape.GetFenceDistance(30.0f), dist, 1);
		Assert.True(FieldShape.IsOutSideFence(fence));
		Assert.Equal(30.0f, FieldShape.GetDegreeLR(fence), 1);

		Assert.Equal(0.0f, PhysicsUtil.GetFenceImpactDistance(Vector3.zero, 60.0f, out fence));
	}

	// An AI game between two season teams, played by the local module: the screens of the start
	// pass by themselves and the home starter faces the away leadoff batter with the AI's pitch
	// decided (taken pitches already counted, never a fourth ball or third strike before the call).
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
		}
		finally
		{
			Match.Instance.Destroy();
			if (light != null) Object.Destroy(light);
		}
	}
}

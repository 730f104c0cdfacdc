/*
 * Checks GameScore's inning flow and game-end rules, then a pitch spline and the AI's high-strike
 * aim, calling the game's classes directly with no scene or player loop. The inning tests rely on
 * each ChangeInning flipping top to bottom or bottom to the next top, so n calls from the top of
 * the 1st land on inning n/2 + 1 (integer division), on the top when n is even: 17 gives the
 * bottom of the 9th, 18 the top of the 10th, 23 the bottom of the 12th.
 */
using Match;
using Xunit;

/// <summary>
/// Rules of the match, through the game's own classes.
/// </summary>
public class MatchTests
{
    // Plays the half-innings in order, adding the runs of each half; stops when the game is over.
    static GameScore Play(int[] away, int[] home, int maxInning = 12)
    {
        GameScore score = new GameScore();
        score.Reset(1, maxInning);
        for (int i = 0; i < away.Length; ++i)
        {
            score.AddScore(away[i]);
            // Checked before the switch, so a game that ends here leaves the score on the top of
            // that inning.
            if (score.IsGameEnd(3)) break;
            score.ChangeInning();
            if (i < home.Length)
            {
                score.AddScore(home[i]);
                // Asked with 0 and with 3 right after the home runs go in, so either answer stops
                // the loop before the next ChangeInning.
                if (score.IsGameEnd(0) || score.IsGameEnd(3)) break;
            }
            score.ChangeInning();
        }
        return score;
    }

    [Fact]
    public void Home_team_leading_after_the_top_of_the_ninth_does_not_bat()
    {
        // Home scores 1 in the 1st and away never scores; after the away half of the 9th it stands
        // 0-1, Play stops there, and home's 9th-inning cell stays 0.
        GameScore score = Play(new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }, new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 });

        Assert.Equal(9, score.inning);
        Assert.Equal(InningType.Top, score.inningType);
        Assert.Equal(1, score.homeScore);
        Assert.Equal(0, score.homeInningScore.GetScore(9));
    }

    [Fact]
    public void A_run_that_puts_home_ahead_in_the_ninth_ends_the_game_before_three_outs()
    {
        GameScore score = new GameScore();
        score.Reset(1, 12);
        for (int i = 0; i < 17; ++i) score.ChangeInning();   // bottom of the 9th, 0-0
        Assert.Equal(9, score.inning);
        Assert.Equal(InningType.Bottom, score.inningType);
        Assert.False(score.IsGameEnd(1));

        score.AddScore(1);

        Assert.True(score.IsGameEnd(1));
        Assert.Equal(1, score.homeInningScore.GetScore(9));
    }

    [Fact]
    public void A_tie_after_nine_goes_to_extra_innings_until_the_last_inning()
    {
        GameScore score = new GameScore();
        score.Reset(1, 12);
        for (int i = 0; i < 18; ++i) score.ChangeInning();   // 9th over, 0-0
        Assert.Equal(10, score.inning);
        Assert.False(score.IsGameEnd(0));

        for (int i = 0; i < 5; ++i) score.ChangeInning();    // bottom of the 12th
        Assert.Equal(12, score.inning);
        Assert.Equal(InningType.Bottom, score.inningType);
        Assert.False(score.IsGameEnd(2));
        Assert.True(score.IsGameEnd(3));                     // tie stands at the limit
    }

    [Fact]
    public void Runs_go_to_the_batting_side_and_its_inning_on_the_board()
    {
        // Three full innings end 3-3, and each iteration calls ChangeInning twice, so the board
        // sits at the top of the 4th.
        GameScore score = Play(new[] { 2, 0, 1 }, new[] { 0, 3, 0 });

        Assert.Equal(3, score.awayScore);
        Assert.Equal(3, score.homeScore);
        Assert.Equal(2, score.awayInningScore.GetScore(1));
        Assert.Equal(3, score.homeInningScore.GetScore(2));
        Assert.Equal(1, score.awayInningScore.GetScore(3));
        Assert.Equal(4, score.inning);
    }

    [Fact]
    public void A_pitch_spline_passes_through_each_of_its_waypoints()
    {
        SplineData data = new SplineData();
        Assert.True(data.Initialize());

        // 릴리스에서 포수 미트까지 휘어 떨어지는 공
        UnityEngine.Vector3[] points =
        {
            new UnityEngine.Vector3(0.0f, 1.7f, 18.0f),
            new UnityEngine.Vector3(0.05f, 1.5f, 13.25f),
            new UnityEngine.Vector3(0.12f, 1.25f, 8.5f),
            new UnityEngine.Vector3(0.2f, 0.95f, 3.75f),
            new UnityEngine.Vector3(0.3f, 0.6f, -1.0f),
        };
        Spline spline = new Spline();
        Assert.True(spline.Initialize(points.Length, points, data));

        for (int i = 0; i < points.Length; ++i)
        {
            // i/(n-1) gives 0, 0.25, 0.5, 0.75 and 1 for the five points, so FindPosition must map
            // 0..1 onto the waypoints at even steps.
            UnityEngine.Vector3 pos = spline.FindPosition((float)i / (points.Length - 1));
            Assert.True(UnityEngine.Vector3.Distance(points[i], pos) < 0.01f, "waypoint " + i + ": " + pos);
        }
    }

    [Fact]
    public void The_AIs_high_strike_goes_along_the_top_edge_of_the_zone()
    {
        UnityEngine.Rect zone = Utility.strikeZoneSize;
        for (int i = 0; i < 10; ++i)
        {
            UnityEngine.Vector3 pos = new AIPlayerFunction().CalcAIPitchingPositionByConner(PitchCourse.Up, 0.05f, AIPitchSideType.Outside);
            // The band runs from 0.051 below the zone's top edge to 0.001 above it: the 0.05
            // passed in, with 0.001 of slack each way.
            Assert.InRange(pos.y, zone.yMax - 0.051f, zone.yMax + 0.001f);
        }
    }
}

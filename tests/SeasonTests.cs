using System.Collections.Generic;
using Xunit;

[Collection("PlayerLoop")]
public class SeasonTests
{
	// The pennant race finds the user's game of each round (GetRoundUserMatch) and numbers the user's
	// games 1..N (AdjustMatchNo): every difficulty's shipped schedule gives the season team one game a
	// round, as many as the difficulty's game count, for each of the season's teams.
	[Fact]
	public void EveryDifficultyScheduleGivesTheSeasonTeamOneGameEachRound()
	{
		TableManager tables = new TableManager();
		tables.Register(Singleton<SeasonSettingDifficultTBL>.Inst);
		tables.Register(Singleton<SeasonSpecTBL>.Inst);
		tables.Register(Singleton<SeasonScheduleTBL>.Inst);
		Assert.True(tables.Initialize());

		for (int level = 1; level <= Singleton<SeasonSettingDifficultTBL>.Inst.length; level++)
		{
			SeasonSettingDifficult difficult = SeasonSettingDifficultTBL.GetData(level);
			SeasonSpecData spec = SeasonSpecTBL.GetData(level);
			List<SeasonScheduleData> rows = SeasonScheduleTBL.GetSchedule(level);

			foreach (int teamID in spec.teams)
			{
				Season.MatchSchedule schedule = new Season.MatchSchedule(rows.Count);
				foreach (SeasonScheduleData row in rows)
					schedule.Add(new Season.MatchInfo(row.round, 1, row.awayTeamID, row.homeTeamID,
						row.awayTeamID == teamID || row.homeTeamID == teamID, row.hrDerby, row.allStar, row.stadiumID));
				Assert.True(schedule.AdjustMatchNo());

				for (int round = 1; round <= difficult.gameCount; round++)
				{
					Season.MatchInfo match;
					Assert.True(schedule.GetRoundUserMatch(round, out match));
					Assert.Equal(round, match.userMatchNo);
				}
				Season.MatchInfo none;
				Assert.False(schedule.GetRoundUserMatch(difficult.gameCount + 1, out none));
			}
		}
	}
}

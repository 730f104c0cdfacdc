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
	// Season.Utility finds an AI player's season team from the lineups of the level's teams and
	// keeps one team a player: every team of every level needs a lineup of shipped players, nine
	// starters and a starting pitcher, and no player may stand in two teams' lineups.
	[Fact]
	public void EverySeasonTeamHasALineupOfItsOwnPlayers()
	{
		TableManager tables = new TableManager();
		tables.Register(Singleton<PlayerTBL>.Inst);
		tables.Register(Singleton<SeasonSpecTBL>.Inst);
		tables.Register(Singleton<SeasonTeamLineupTBL>.Inst);
		Assert.True(tables.Initialize());

		for (int level = 1; level <= Singleton<SeasonSpecTBL>.Inst.length; level++)
		{
			Dictionary<int, int> playerTeam = new Dictionary<int, int>();
			foreach (int teamID in SeasonSpecTBL.GetData(level).teams)
			{
				SeasonTeamLineupData lineup = SeasonTeamLineupTBL.GetData(teamID, true);
				Assert.NotNull(lineup);
				Assert.Equal(9, System.Array.FindAll(lineup.startingBatterLineUp, id => 0 < id).Length);
				Assert.True(0 < lineup.startingPitcher[0]);

				List<int> ids = new List<int>();
				ids.AddRange(lineup.startingBatterLineUp);
				ids.AddRange(lineup.subBatter);
				ids.AddRange(lineup.startingPitcher);
				ids.AddRange(lineup.subPitcher);
				foreach (int id in ids)
				{
					if (id <= 0) continue;
					Assert.NotNull(PlayerTBL.GetData(id));
					Assert.False(playerTeam.ContainsKey(id), string.Format("player {0} in teams {1} and {2}", id, playerTeam.ContainsKey(id) ? playerTeam[id] : 0, teamID));
					playerTeam.Add(id, teamID);
				}
			}
		}
	}

	// The activity-point reward steps: a step the user's points have not reached gives no item,
	// and the bar's full length is the last step.
	[Fact]
	public void ActionPointRewardStepsGiveOnlyTheReachedItems()
	{
		TableManager tables = new TableManager();
		tables.Register(Singleton<SeasonActionPointRewardTBL>.Inst);
		Assert.True(tables.Initialize());

		SeasonActionPointRewardData data = SeasonActionPointRewardTBL.GetData(1);
		SeasonActionPointRewardData.Step first = data.GetRewardStep(0);
		SeasonActionPointRewardData.Step second = data.GetRewardStep(1);

		Assert.True(data.GetRewardStep(0, first.actionPoint).rewardItem.isValid);
		Assert.False(data.GetRewardStep(1, second.actionPoint - 1).rewardItem.isValid);
		Assert.False(data.GetRewardStep(99).rewardItem.isValid);
		Assert.Equal(data.GetRewardStep(2).actionPoint, data.GetMaxActionPoint());
	}

	// After a game the user picks among reward items drawn for that kind of game: the draw gives
	// as many different items as asked (fewer when the pool runs out) and never the item already
	// taken.
	[Fact]
	public void GameRewardItemsAreDistinctAndSkipTheTakenItem()
	{
		TableManager tables = new TableManager();
		tables.Register(Singleton<SeasonGameRewardItemTBL>.Inst);
		Assert.True(tables.Initialize());

		for (int i = 0; i < 20; i++)
		{
			List<ItemUnit> items = SeasonGameRewardItemTBL.GetRewardItems(false, false, true, 2, new ItemUnit(100001, 2));
			Assert.Equal(2, items.Count);
			Assert.NotEqual(items[0].itemID, items[1].itemID);
			Assert.DoesNotContain(items, item => item.itemID == 100001);
		}
		Assert.Equal(2, SeasonGameRewardItemTBL.GetRewardItems(false, false, false, 5, new ItemUnit()).Count);
	}
}

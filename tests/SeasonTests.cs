using System;
using System.Collections.Generic;
using Xunit;

[Collection("PlayerLoop")]
public class SeasonTests
{
	// The tables a test reads, loaded from the shipped files.
	static void LoadTables(params ITable[] list)
	{
		TableManager tables = new TableManager();
		foreach (ITable table in list)
			tables.Register(table);
		Assert.True(tables.Initialize());
	}

	// The pennant race of every difficulty, started for each of its teams as the season manager
	// starts one: its shipped schedule gives the user's team one game a round (GetRoundUserMatch,
	// numbered 1..N by AdjustMatchNo), as many as the difficulty's game count.
	[Fact]
	public void EveryDifficultyScheduleGivesTheSeasonTeamOneGameEachRound()
	{
		UnityEngine.PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		SeasonManager season = Singleton<SeasonManager>.Inst;

		for (int level = 1; level <= Singleton<SeasonSettingDifficultTBL>.Inst.length; level++)
		{
			int gameCount = SeasonSettingDifficultTBL.GetData(level).gameCount;
			foreach (int teamID in SeasonSpecTBL.GetData(level).teams)
			{
				season.Initialize();
				Assert.True(season.Start(2017, level, teamID, false));
				season.Reset(SeasonSeries.PennantRace, 0, SeasonMatchStatus.Waiting);
				Season.MatchSchedule schedule = season.pennantRace.matchSchedule;

				for (int round = 1; round <= gameCount; round++)
				{
					Season.MatchInfo match;
					Assert.True(schedule.GetRoundUserMatch(round, out match));
					Assert.Equal(round, match.userMatchNo);
				}
				Season.MatchInfo none;
				Assert.False(schedule.GetRoundUserMatch(gameCount + 1, out none));
			}
		}
		season.Initialize();
	}

	// Season.Utility finds an AI player's season team from the lineups of the level's teams
	// (GetSeasonTeamIDFromPlayerID, which fails on a player in two lineups): every team of every
	// level has a lineup of shipped players, nine starters and a starting pitcher, and each of its
	// players is found in that team.
	[Fact]
	public void EverySeasonTeamHasALineupOfItsOwnPlayers()
	{
		LoadTables(Singleton<PlayerTBL>.Inst, Singleton<SeasonSpecTBL>.Inst, Singleton<SeasonTeamLineupTBL>.Inst);

		for (int level = 1; level <= Singleton<SeasonSpecTBL>.Inst.length; level++)
		{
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
					Assert.Equal(teamID, Season.Utility.GetSeasonTeamIDFromPlayerID(level, id));
				}
			}
		}
	}

	// A season of the first level as the season manager starts one (the user's team 1), its first
	// round set up.
	static SeasonManager StartSeason()
	{
		UnityEngine.PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		Singleton<UserBase>.Inst.TeamNo = 1;

		SeasonManager season = Singleton<SeasonManager>.Inst;
		season.Initialize();
		Assert.True(season.Start(2017, 1, 1, true));
		season.Reset(SeasonSeries.PennantRace, 0, SeasonMatchStatus.Waiting);
		Assert.True(season.ApplyNextRound());
		return season;
	}

	// The round's other games take each AI team's starter from its rotation (Season.Team.starter, its
	// game count over five starters) and the season's lineup table (TeamFactory, then the match's team):
	// in five games in a row every AI team sends out a starting pitcher in his role, another each game.
	[Fact]
	public void ASeasonAITeamStartsAStarterInEachOfFiveGamesInARow()
	{
		SeasonManager season = StartSeason();
		foreach (Season.Team team in season.teamMgr.teams)
		{
			if (team.isUserTeam) continue;
			HashSet<int> starters = new HashSet<int>();
			for (int game = 0; game < 5; game++)
			{
				team.SetGameCount(game);
				Match.DataManager data = season.matchDataMgr;
				Assert.True(data.Initialize());
				Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Away, team.teamID, team.starter));
				Match.Team onField = new Match.Team();
				onField.Initialize(data.teamMgr.awayTeam);
				Assert.Equal(PlayerPosition.SP, onField.pitcher.position);
				Assert.Equal(PlayerPosition.SP, onField.pitcher.playerBase.mainPosition);
				starters.Add(onField.pitcher.playerID);
			}
			Assert.Equal(5, starters.Count);
		}
	}

	// A season of the first level: its teams and schedule are made, the first round's games are
	// played (each home team wins), and the standings take the round in: winners 1-0 above the
	// losers 0-1.
	[Fact]
	public void ARoundOfTheSeasonGoesIntoTheStandings()
	{
		SeasonManager season = StartSeason();
		Assert.Equal(10, season.pennantRace.maxRoundNumber);
		Assert.NotNull(season.GetUserMatchPlay());

		Season.MatchPlaying round = season.GetMatchPlaying();
		Assert.Equal(3, round.roundMatches.Count);
		foreach (Season.MatchPlay play in round.roundMatches)
		{
			Match.GameResult result = new Match.GameResult();
			result.gameScore = new Match.GameScore();
			result.gameScore.Reset(1, 12);
			result.gameScore.AddScore(2);
			result.gameScore.ChangeInning();
			result.gameScore.AddScore(5);
			result.awayTeamRecord = new TeamRecord(play.awayTeamID, play.awayTeamID, false);
			result.homeTeamRecord = new TeamRecord(play.homeTeamID, play.homeTeamID, false);
			play.OnMatchResult(result);
		}
		Assert.True(round.IsRoundEnd());
		Assert.True(season.ApplyRoundResult());

		foreach (Season.MatchPlay play in round.roundMatches)
		{
			Season.Team home = season.teamMgr.FindTeam(play.homeTeamID);
			Season.Team away = season.teamMgr.FindTeam(play.awayTeamID);
			Assert.Equal(1, home.rankInfo.winCount);
			Assert.Equal(1, away.rankInfo.loseCount);
			Assert.True(home.ranking < away.ranking);
			Assert.True(play.matchInfo.isMatchEnd);
		}
	}

	// Making a season: the level list shows every level, and a tap on a level the user has not
	// opened yet (fewer seasons won than its terms) is turned down; an open one is chosen.
	[Fact]
	public void ALockedSeasonLevelCannotBeChosen()
	{
		UnityEngine.PlayerLoop.Reset();
		Assert.True(AppData.Initialize());

		Season.CreateInfo info = new Season.CreateInfo();
		info.AddCreateInfo(new Season.CreateBaseInfo(1, 1, 2017, 0));
		info.AddCreateInfo(new Season.CreateBaseInfo(2, 0, 2017, 0));

		SeasonLevelSelectUI ui = MainUI.ActiveUI<SeasonLevelSelectUI>(UI.SeasonScene, new UIResc("Season/SeasonLevelSelectUI"));
		List<int> chosen = new List<int>();
		ui.onSelectLevel = level => chosen.Add(level);
		ui.Apply(info);

		// the list's rows (the row prefab the screen holds is not one of them)
		SeasonLevelSelectListItem[] items = System.Array.FindAll(ui.GetComponentsInChildren<SeasonLevelSelectListItem>(), item => item.isInit);
		Assert.Equal(2, items.Length);
		foreach (SeasonLevelSelectListItem item in items)
			item.OnSelectLevel();

		Assert.Equal(new List<int> { 1 }, chosen);
		Assert.Equal(1, ui.selectLevel);
		MainUI.CleanUIs();
	}
	// The season's end gives its awards from the season's records: the home run title goes to the
	// batter with the most home runs, the next one is second.
	[Fact]
	public void TheSeasonsHomeRunTitleGoesToTheBatterWithTheMostHomeRuns()
	{
		SeasonManager season = StartSeason();

		int[] teams = { 3, 4, 5 };
		int[] players = { 30001, 30016, 30031 };
		int[] homeRuns = { 12, 30, 7 };
		for (int i = 0; i < teams.Length; i++)
			InsertCatchersRecord(season, teams[i], players[i], homeRuns[i]);

		Assert.True(season.RefreshAwardPlayers(true));
		Assert.Equal(30016, season.playerAwardMgr.GetPlayerAwardInfo(Season.PlayerAwardType.Batter_Homerun, 1).playerID);
		Assert.Equal(30001, season.playerAwardMgr.GetPlayerAwardInfo(Season.PlayerAwardType.Batter_Homerun, 2).playerID);
	}

	// A catcher's season record in his team's records: 10 games, 40 at bats, 8 singles and the home runs given.
	static void InsertCatchersRecord(SeasonManager season, int team, int player, int homeRuns)
	{
		BatterRecord record = new BatterRecord(player, player, team);
		record.SetRecord(BatterRecord.Type.Game, 10);
		record.SetRecord(BatterRecord.Type.Bat, 40);
		record.SetRecord(BatterRecord.Type.Hit1, 8);
		record.SetRecord(BatterRecord.Type.Homerun, homeRuns);
		record.SetBaseInfo(3, (int)PlayerPosition.C);
		season.teamMgr.FindTeam(team).recordInfo.InsertBatterRecord(record, true);
	}

	// The awards' batter page lists each record's top five: a click on its home run list asks for
	// the detail of the leader (his player ID, not 0), and once the page turns to the pitchers (none
	// with a record), that list's click asks for none.
	[Fact]
	public void ARecordsRankingClickedAsksForItsLeadersDetail()
	{
		SeasonManager season = StartSeason();
		InsertCatchersRecord(season, 4, 30016, 30);
		Assert.True(season.RefreshAwardPlayers(true));

		var page = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Season/SeasonResultPlayerAwardPageUI")).GetComponent<SeasonResultPlayerAwardPageUI>();
		page.Init();
		int asked = -1;
		page.GetComponentInChildren<SeasonAwardRankScrollViewUI>().onClickPlayerDetail = id => asked = id;
		page.ApplyResult(false);
		page.GetComponentsInChildren<SeasonAwardRankItemUI>()[(int)SeasonBatterAwardType.B_Homerun].OnClickValueListItem();
		Assert.Equal(30016, asked);

		page.ApplyResult(true);
		page.GetComponentsInChildren<SeasonAwardRankItemUI>()[(int)SeasonBatterAwardType.B_Homerun].OnClickValueListItem();
		Assert.Equal(0, asked);
	}

	// The season MVP's page for a pitcher shows his pitching record (27 innings), and the sixth is his ERA (6 runs in
	// 27 innings: 2.00), not a batter's RBI.
	[Fact]
	public void TheMVPPageOfAPitcherShowsHisERA()
	{
		SeasonManager season = StartSeason();
		int pitcher = SeasonTeamLineupTBL.GetData(3, true).startingPitcher[0];
		PitcherRecord record = new PitcherRecord(pitcher, pitcher, 3);
		record.SetRecord(PitcherRecord.Type.Game, 5);
		record.SetRecord(PitcherRecord.Type.Outs, 81);
		record.SetRecord(PitcherRecord.Type.PRuns, 6);
		record.SetBaseInfo(0, (int)PlayerPosition.SP);
		season.teamMgr.FindTeam(3).recordInfo.InsertPitcherRecord(record, true);
		Assert.True(season.RefreshAwardPlayers(true));

		var page = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Season/SeasonResultMVPAwardPageUI")).GetComponent<SeasonResultMVPAwardPageUI>();
		page.Init();
		page.ApplyResult(Season.PlayerAwardType.Season_MVP);
		Unit.RecordUI sixth = page.GetComponentInChildren<Unit.PlayerRecordUI>().records[5];
		Assert.Equal("ERA", sixth.label_Name.text);
		Assert.Equal("2.00", sixth.label_Value.text);
		Assert.Equal("27", page.GetComponentInChildren<Unit.PlayerRecordUI>().records[3].label_Value.text);
	}
}

// The season as a player walks it from the main menu: the game modes, the season's level list, a
// season made, a match of it simulated (SeasonSub.MatchSimulScene through the match simulator), its
// result pages, and the main screen with the standings that took the result in.
public class SeasonPlayTests : OnlineTest
{
	public SeasonPlayTests() : base(typeof(GameModeScene), typeof(SeasonScene)) { }

	static SeasonScene scene { get { return UnityEngine.Object.FindObjectOfType<SeasonScene>(); } }
	static SeasonManager season { get { return Singleton<SeasonManager>.Inst; } }

	static bool RunUntilState(SeasonSubScene.Type type)
	{
		return UnityEngine.PlayerLoop.RunUntil(() => null != scene && null != scene.sceneMgr && scene.sceneMgr.IsState(type), 30f);
	}

	// The main menu's play mode, the season card, the first level and the create box's OK.
	void CreateSeason()
	{
		season.Initialize();		// as the app starts: no season of an earlier test
		Login();
		EnterSeason();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonCreate));
		MainUI.GetUI<SeasonSceneUI>(UI.SeasonScene).GetComponentInChildren<SeasonCreateSceneUI>().OnCreate();
		MainUI.GetUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI).OnClick1stBtn();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonMain));
	}

	// From the main menu: play mode, then the season card.
	static void EnterSeason()
	{
		season.lobbyInfo.Clear();
		MainUI.GetUI<MainMenuSceneUI>(UI.MainMenuScene).OnClick_PlayMode();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.GameModeScene && season.lobbyInfo.isInitialzed, 30f));
		UnityEngine.Object.FindObjectOfType<GameModeScene>().sceneUI.GetComponentInChildren<GameModeItemUI>().OnSeason();
	}

	// The result screen's pages through to the season's main screen.
	static void NextPagesToMain()
	{
		Assert.True(RunUntilState(SeasonSubScene.Type.MatchResult));
		for (int page = 0; page < 8 && scene.sceneMgr.IsState(SeasonSubScene.Type.MatchResult); page++)
			((SeasonMatchResultScene)scene.sceneMgr.currentObject).OnNextPage();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonMain));
	}

	[Fact]
	public void ASimulatedMatchOfANewSeasonGoesIntoItsStandings()
	{
		CreateSeason();
		Assert.Equal(1, season.roundNumber);
		Season.MatchInfo mine = season.GetUserMatchPlay().matchInfo;

		((SeasonMainScene)scene.sceneMgr.currentObject).OnClickSimul();
		NextPagesToMain();

		Assert.Equal(2, season.roundNumber);
		Assert.True(mine.isMatchEnd);
		Season.Team user = season.userTeam;
		Assert.Equal(1, user.rankInfo.gameCount);
		int my = mine.homeTeamID == user.teamID ? mine.homeTeamScore : mine.awayTeamScore;
		int other = mine.homeTeamID == user.teamID ? mine.awayTeamScore : mine.homeTeamScore;
		Assert.Equal(my > other ? 1 : 0, user.rankInfo.winCount);
		Assert.Equal(my < other ? 1 : 0, user.rankInfo.loseCount);
		foreach (Season.Team team in season.teamMgr.teams)
			Assert.Equal(1, team.rankInfo.gameCount);
	}

	// A headless simulation that fails partway (a match whose teams were never set) tells its caller
	// so, and leaves no match behind.
	[Fact]
	public void AFailedSimulationIsReportedAndLeavesNoMatchBehind()
	{
		Match.DataManager match = new Match.DataManager(Match.GameMode.Season);
		match.Initialize();
		Assert.False(Season.Utility.ApplySimulation(match));
		Assert.Null(Match.Instance.gameMgr);
	}

	static string TeamRecord(Season.Team team)
	{
		return string.Format("{0}-{1}-{2} {3}", team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount, team.rankInfo.winContinue);
	}

	// Leaving the season and entering it again (the season loaded from the server anew) shows what was
	// played: the same six teams with their records, the user's game's score the same way round; the
	// top bar's gold is the server's after the game's reward.
	[Fact]
	public void ASeasonEnteredAgainShowsTheSameScoresRecordsAndTeams()
	{
		CreateSeason();
		GameServer.Account account = server.GetAccount(Gong.Platform.GPSDK.getUser().platformUID);
		Season.MatchInfo mine = season.GetUserMatchPlay().matchInfo;
		((SeasonMainScene)scene.sceneMgr.currentObject).OnClickSimul();
		NextPagesToMain();
		Assert.Equal(Manage.Utility.GetMoneyText(account.point), UnityEngine.GameObject.Find("MainUI/MainTopUI/label_Gold").GetComponent<UILabel>().text);
		Dictionary<int, string> records = new Dictionary<int, string>();
		foreach (Season.Team team in season.teamMgr.teams)
			records[team.teamID] = TeamRecord(team);
		List<Season.MatchInfo> round1 = new List<Season.MatchInfo>();
		season.pennantRace.matchSchedule.GatherRoundMatches(1, ref round1);
		Assert.Contains(round1, m => 0 != m.awayPitcherUID && 0 != m.homePitcherUID);

		AppScene.Load(SceneType.MainMenuScene, true);
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
		EnterSeason();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonMain));
		Season.MatchInfo again = null;
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => null != (again = season.pennantRace.matchSchedule.Find(1, mine.awayTeamID, mine.homeTeamID)) && again.isMatchEnd, 30f));
		Assert.Equal(mine.awayTeamScore, again.awayTeamScore);
		Assert.Equal(mine.homeTeamScore, again.homeTeamScore);
		// The round's games keep their pitchers (the server holds what the client reported).
		foreach (Season.MatchInfo game in round1)
		{
			Season.MatchInfo kept = season.pennantRace.matchSchedule.Find(1, game.awayTeamID, game.homeTeamID);
			Assert.Equal(game.awayPitcherUID + " : " + game.homePitcherUID, kept.awayPitcherUID + " : " + kept.homePitcherUID);
		}
		Assert.Equal(6, season.teamMgr.teamCount);
		foreach (Season.Team team in season.teamMgr.teams)
			Assert.Equal(records[team.teamID], TeamRecord(team));
	}

	// A simulated game's result as the code sets it out: the box of the match mission just played,
	// the game's MVP box (its OK leads on), the game's records and the round's other games from the
	// result screen, then the reward slots: the one picked opens with the reward the server paid, the
	// others with other candidates of that kind of game.
	[Fact]
	public void ASimulatedGamesResultShowsItsMissionMVPRecordsAndTheRewardPicked()
	{
		CreateSeason();
		Season.MatchMission.Info played = season.matchMission.playMission;
		Assert.True(played.isValid);
		((SeasonMainScene)scene.sceneMgr.currentObject).OnClickSimul();
		Assert.True(RunUntilState(SeasonSubScene.Type.MatchResult));
		SeasonMatchResultScene result = (SeasonMatchResultScene)scene.sceneMgr.currentObject;

		Assert.Equal(played.uID, season.matchMission.prevMission.uID);
		SeasonGameMissionData data = SeasonGameMissionTBL.GetData(played.uID);
		Assert.Equal(Manage.Utility.GetStringFormat(data.stringID, played.goals, played.currCount, played.goals),
			MatchPlayTests.Label(MainUI.GetUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI), "label_MissionDesc"));

		// The round's other games: a decided game names its two starting pitchers (the winner's and the loser's).
		result.OnClickOtherRecord();
		SeasonMatchOtherRecordBoxUI others = MainUI.GetUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI);
		SeasonMatchOtherRecordListItemUI[] rows = System.Array.FindAll(others.GetComponentsInChildren<SeasonMatchOtherRecordListItemUI>(), i => i.name != "goPrefab");
		Assert.Equal(season.GetMatchPlaying().roundMatches.Count - 1, rows.Length);
		List<string> pitchers = new List<string>(System.Array.ConvertAll(rows, r => MatchPlayTests.Label(r, "label_NameAway") + " : " + MatchPlayTests.Label(r, "label_NameHome")));
		foreach (Season.MatchPlay play in season.GetMatchPlaying().roundMatches)
		{
			Match.GameResult game = play.matchResult;
			if (game.awayScore == game.homeScore)
				continue;
			Assert.Equal(Starter(game.awayTeamRecord), game.awayPitcherUID);
			Assert.Equal(Starter(game.homeTeamRecord), game.homePitcherUID);
			if (!play.isUserMatch)
				Assert.Contains(PlayerTBL.GetData(game.awayPitcherUID).name + " : " + PlayerTBL.GetData(game.homePitcherUID).name, pitchers);
		}

		// The game's records: the batter tab lists the user's lineup in batting order, each with his records.
		result.OnClickRecord();
		SeasonMatchRecordBoxUI recordBox = MainUI.GetUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI);
		UnityEngine.PlayerLoop.RunFrames(1);
		System.Array.Find(recordBox.GetComponentsInChildren<UIToggle>(), t => t.name == "toggle_Batter").value = true;
		MatchPlayerRecordListItemUI[] batters = recordBox.uiBatterRec.GetComponentsInChildren<MatchPlayerRecordListItemUI>();
		Season.MatchPlay mine = season.GetUserMatchPlay();
		TeamRecord myRecord = season.IsUserTeam(mine.awayTeamID) ? mine.matchResult.awayTeamRecord : mine.matchResult.homeTeamRecord;
		for (int lineup = 0; lineup < 9; lineup++)
		{
			BatterRecord batter = myRecord.batterRecords.Find(b => b.lineup == lineup && b.order == 1);
			Assert.Equal((lineup + 1).ToString(), MatchPlayTests.Label(batters[lineup], "label_Idx"));
			Assert.Equal(PlayerTBL.GetData(batter.playerUID).name, MatchPlayTests.Label(batters[lineup], "label_Name"));
			Assert.Equal(batter.AB.ToString(), System.Array.FindAll(batters[lineup].GetComponentsInChildren<UILabel>(), l => l.name == "label_Value")[1].text);
		}

		result.OnNextPage();
		SeasonMatchResultMVPBoxUI mvpBox = MainUI.GetUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI);
		Assert.Equal(Season.Utility.GetPlayerBase(season.GetMatchPlaying().mvpRecord).name, MatchPlayTests.Label(mvpBox, "label_Name"));
		mvpBox.OnClickOk();
		Assert.Equal(SeasonMatchResultScene.Page.RewardPick, result.page);

		ItemUnit reward = season.GetUserMatchPlay().matchReward.pickItem;
		result.OnPickReward(1);
		MatchRewardPickSlotUI[] slots = System.Array.FindAll(result.resultUI.GetComponentsInChildren<MatchRewardPickSlotUI>(), slot => slot.pickAction != null);
		Assert.Equal(3, slots.Length);
		Assert.Equal(Manage.Utility.GetItemName(reward, true), MatchPlayTests.Label(slots[1], "label_ItemName"));
		Assert.NotEqual(MatchPlayTests.Label(slots[0], "label_ItemName"), MatchPlayTests.Label(slots[1], "label_ItemName"));
		Assert.NotEqual(MatchPlayTests.Label(slots[2], "label_ItemName"), MatchPlayTests.Label(slots[1], "label_ItemName"));

		// Next: the players' growth (if any); from the last page one Next leads back to the season.
		result.OnNextPage();
		if (SeasonMatchResultScene.Page.ResultGrow == result.page)
			result.OnNextPage();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonMain));
	}

	// The starting pitcher of a team's game records (the first to pitch).
	static int Starter(TeamRecord record)
	{
		return record.pitcherRecords.Find(p => p.order == 1).playerUID;
	}

	// The season missions follow the games: a user's player whose records of the pennant race reach a
	// mission's goal is named on the main screen's mission label after that game, and the season
	// entered again (its missions asked anew) names the same.
	[Fact]
	public void ASeasonMissionClearedInAGameIsShownAndKept()
	{
		CreateSeason();
		Season.MissionInfo cleared = null;
		for (int round = 0; round < 8 && null == cleared; round++)
		{
			((SeasonMainScene)scene.sceneMgr.currentObject).OnClickSimul();
			NextPagesToMain();
			cleared = season.missionMgr.lstInfo.Find(info => 0 < info.players.Count);
		}
		Assert.NotNull(cleared);
		string label = MatchPlayTests.Label(MainUI.GetUI<SeasonSceneUI>(UI.SeasonScene).GetComponentInChildren<SeasonMainUI>(), "label_Mission");
		Assert.Contains(Manage.Utility.GetStringFormat(cleared.data.stringID, cleared.data.goal) + ": " + cleared.players[0].name, label);

		AppScene.Load(SceneType.MainMenuScene, true);
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
		EnterSeason();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonMain));
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => season.missionMgr.isValid && null != MainUI.GetUI<SeasonSceneUI>(UI.SeasonScene).GetComponentInChildren<SeasonMainUI>(), 30f));
		Assert.Equal(label, MatchPlayTests.Label(MainUI.GetUI<SeasonSceneUI>(UI.SeasonScene).GetComponentInChildren<SeasonMainUI>(), "label_Mission"));
	}

	// Plays the season on as a player does until the condition holds: auto play in the pennant race,
	// a simulated match where a derby or all-star break or the post-season waits, the result pages,
	// the derby's bouts. Auto play's waits are cut short (they count real time).
	static bool PlayOn(Func<bool> until)
	{
		Season.AutoPlayer auto = Singleton<Season.AutoPlayer>.Inst;
		UnityEngine.PlayerLoop.minFrameMilliseconds = 1;
		try
		{
			for (int step = 0; step < 3000; step++)
			{
				UnityEngine.PlayerLoop.RunFrames(5);
				if (auto.isPlaying)
				{
					auto.autoCfg.delayTicks = 10;
					auto.autoCfg.resultViewTime = 0.01f;
					continue;
				}
				if ((null != WaitingUI.main && WaitingUI.main.isActive) || null == scene || null == scene.sceneMgr)
					continue;
				if (until())
					return true;
				switch (scene.sceneMgr.currentState)
				{
					case SeasonSubScene.Type.SeasonMain:
						SeasonMainScene main = (SeasonMainScene)scene.sceneMgr.currentObject;
						if (season.isPennantRace && !season.isPlayHRDerby && !season.isPlayAllStar) main.OnClickAuto();
						else main.OnClickSimul();
						break;
					case SeasonSubScene.Type.MatchResult: ((SeasonMatchResultScene)scene.sceneMgr.currentObject).OnNextPage(); break;
					case SeasonSubScene.Type.HRDerby:
					case SeasonSubScene.Type.HRDerbyResult: ((SeasonHRDerbyScene)scene.sceneMgr.currentObject).OnClickPlay(); break;
					case SeasonSubScene.Type.SeasonResult: ((SeasonResultScene)scene.sceneMgr.currentObject).OnNextPage(); break;
				}
			}
			return false;
		}
		finally
		{
			UnityEngine.PlayerLoop.minFrameMilliseconds = 1;
		}
	}

	// Auto play (the main screen's auto button) simulates round after round, each into the
	// standings, and stops at the round that holds the home run derby; the match start then opens
	// the derby, whose bouts are played round by round to their counts of home runs, the batter
	// with more going on to meet the other winners in the next round, up to its champion.
	[Fact]
	public void AutoPlayTakesTheSeasonOnUntilTheHomeRunDerbyThatIsPlayedToItsChampion()
	{
		CreateSeason();
		Assert.True(PlayOn(() => season.isPlayHRDerby));

		Assert.Equal(6, season.roundNumber);
		Assert.False(Singleton<Season.AutoPlayer>.Inst.isPlaying);
		Assert.True(scene.sceneMgr.IsState(SeasonSubScene.Type.SeasonMain));
		foreach (Season.Team team in season.teamMgr.teams)
			Assert.Equal(5, team.rankInfo.gameCount);
		int wins = 0, losses = 0;
		foreach (Season.Team team in season.teamMgr.teams)
		{
			wins += team.rankInfo.winCount;
			losses += team.rankInfo.loseCount;
		}
		Assert.Equal(wins, losses);

		Assert.True(PlayOn(() => scene.sceneMgr.IsState(SeasonSubScene.Type.HRDerbyResult)));
		Match.HRDerbyRounds rounds = season.hrDerbyMgr.rounds;
		List<int> winners = null;
		for (int no = 1; no <= rounds.noMaxRound; no++)
		{
			List<Match.HRDerbyRound> bouts = rounds.GetRounds(no);
			Assert.Equal(1 << (rounds.noMaxRound - no), bouts.Count);
			List<int> next = new List<int>();
			foreach (Match.HRDerbyRound bout in bouts)
			{
				if (null != winners)
				{
					Assert.Contains(bout.awayPlayer.number, winners);
					Assert.Contains(bout.homePlayer.number, winners);
				}
				Match.HRDerbyPlayerEx winner = bout.GetWinner();
				Match.HRDerbyPlayerEx loser = (winner == bout.awayPlayer) ? bout.homePlayer : bout.awayPlayer;
				Assert.True(winner.totalCount > loser.totalCount);
				next.Add(winner.number);
			}
			winners = next;
		}
		Assert.True(season.hrDerbyMgr.info.isEnding);
		Assert.Equal(1, season.seasonInfo.hrDerbyIndex);
	}

	// The season's end as the client's code runs it with the league setting (SYVIZO): the derby and
	// the all-star game of round 6 between the division squads, the rest of the pennant race, its
	// awards, the post-season's series (C to S, each pairing to its winner), the final page with the
	// series result and the post-season's reward by the rank reached, the season's end, and the
	// question of a next season. The server stand-in pays what the reward answers say.
	[Fact]
	public void TheSeasonEndsThroughItsAllStarBreakAndPostSeasonWithItsAwards()
	{
		InTheLeague(PlaySeasonToItsEnd);
	}

	static void InTheLeague(Action play)
	{
		Environment.SetEnvironmentVariable("PROJECT_TYPE", "SYVIZO");
		try { play(); }
		finally
		{
			Environment.SetEnvironmentVariable("PROJECT_TYPE", null);
			Config.OnProjectType(Config.ProjectType.NON);
		}
	}

	// The all-star break: the match start builds the two division squads, and the main screen shows
	// the user's squad's lineup first; the carousel's next team shows the other squad's, and the
	// squad's button opens its whole team, its starters first.
	[Fact]
	public void TheAllStarBreakShowsEachSquadsLineupAndWholeTeam()
	{
		InTheLeague(() =>
		{
			CreateSeason();
			Assert.True(PlayOn(() => season.isPlayAllStar && null != season.asFactory));
			Season.AllStarFactory factory = season.asFactory;
			Match.TeamManager teamMgr = season.matchDataMgr.teamMgr;
			Func<Season.AllStarTeam, string> dh = team => teamMgr.GetTeam(team.teamID).FindPlayer(team.players.Find(p => p.position == PlayerPosition.DH).playerID).name;
			SeasonMainUI mainUI = MainUI.GetUI<SeasonSceneUI>(UI.SeasonScene).GetComponentInChildren<SeasonMainUI>();
			Assert.Equal(dh(factory.userTeam), MatchPlayTests.Label(mainUI, "label_Name"));

			Season.AllStarTeam other = (factory.userTeam == factory.aTeam) ? factory.bTeam : factory.aTeam;
			mainUI.GetComponentInChildren<SeasonAllStarTeamSelectUI>().OnChangeNextTeam();
			Assert.True(UnityEngine.PlayerLoop.RunUntil(() => dh(other) == MatchPlayTests.Label(mainUI, "label_Name"), 10f));

			Click("button_AllStarTeam");
			SeasonAllStarTeamPreviewBoxUI box = MainUI.GetUI<SeasonAllStarTeamPreviewBoxUI>(UI.SeasonAllStarTeamPreviewBoxUI);
			Assert.Equal(teamMgr.GetTeam(other.teamID).GetLineupPitcher(0).name, MatchPlayTests.Label(box, "label_Name"));
		});
	}

	void PlaySeasonToItsEnd()
	{
		CreateSeason();
		GameServer.Account account = server.GetAccount(Gong.Platform.GPSDK.getUser().platformUID);

		bool isAllStarPlayed = false;
		Assert.True(PlayOn(() =>
		{
			Season.MatchPlay match = season.GetUserMatchPlay();
			isAllStarPlayed |= scene.sceneMgr.IsState(SeasonSubScene.Type.MatchResult) && null != match && match.isAllStar;
			return SeasonSeries.PostSeason_C == season.seriesType;
		}));
		Assert.True(isAllStarPlayed);
		Assert.Equal(1, season.seasonInfo.hrDerbyIndex);
		Assert.Equal(1, season.seasonInfo.allStarIndex);
		Assert.True(0 < season.rewardInfo.providedRewardInfo.seasonRank);
		foreach (Season.Team team in season.teamMgr.teams)
			Assert.Equal(10, team.rankInfo.gameCount);

		// the app started again: the season comes back in its post-season, its bracket from the server
		Season.PostSeasonSchedule first = season.postSeason.FindScheduleByMatchNo(SeasonSeries.PostSeason_C, 1);
		int firstID = first.firstTeam.teamID, secondID = first.secondTeam.teamID;
		AppScene.Load(SceneType.MainMenuScene, true);
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
		season.Initialize();
		EnterSeason();
		Assert.True(RunUntilState(SeasonSubScene.Type.SeasonMain));
		Assert.Equal(SeasonSeries.PostSeason_C, season.seriesType);
		first = season.postSeason.FindScheduleByMatchNo(SeasonSeries.PostSeason_C, 1);
		Assert.Equal(firstID, first.firstTeam.teamID);
		Assert.Equal(secondID, first.secondTeam.teamID);
		Assert.Single(season.GetMatchPlaying().roundMatches);

		long gold = account.point;
		Assert.True(PlayOn(() => SeasonSeries.SeriesResult == season.seasonInfo.nextSeriesType && scene.sceneMgr.IsState(SeasonSubScene.Type.SeasonResult)));
		Season.ProvidedRewardInfo provided = season.rewardInfo.providedRewardInfo;
		int rank = season.seasonInfo.seriesRank;
		Assert.Equal(rank, provided.seriesRank);
		Assert.True(season.postSeason.IsSeriesEnding(SeasonSeries.PostSeason_S));
		int type;
		Season.Utility.CheckPostSeasonResultTBLIndex(out type);
		SeasonPostSeasonRewardData table = SeasonPostSeasonRewardTBL.GetData(type, 1);
		Assert.Equal(null == table ? 0 : table.GetRewardCount(), provided.rewardItems.Count);
		Assert.True(gold < account.point || null == table);
		// the final page: the series result of a team that played (the edition's names), else "-"
		string seriesResult = MatchPlayTests.Label(((SeasonResultScene)scene.sceneMgr.currentObject).resultUI, "label_PostSeasonMainValue");
		Assert.True((0 < rank) ? (seriesResult.Length > 0 && seriesResult != "-") : seriesResult == "-", seriesResult);

		Assert.True(PlayOn(() => null != MessageBoxUI.main && MessageBoxUI.main.isActive));
		Assert.False(season.isValid);
		scene.OnNextSeason(MsgID.Cancel);		// the box's cancel: its widgets are not in the placeholder
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.MainMenuScene, 30f));
	}
}

using System.Collections.Generic;
using System.Linq;
using Gong.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ClubTests
{
	[Fact]
	public void DailyClubMissionIsRewardAtItsTargetCompleteOnceClaimedAndDoingBelowItEvenIfClaimed()
	{
		MissionClubData row = new MissionClubData();
		row.uID = 11;
		row.condition = 5;

		Club.MissionDailyData mission = new Club.MissionDailyData();
		mission.uID = 11;
		mission.data = row;

		mission.condition = 5;
		mission.RefreshState(false);
		Assert.Equal(Club.IMission.State.Reward, mission.state);

		mission.RefreshState(true);
		Assert.Equal(Club.IMission.State.Complete, mission.state);

		mission.condition = 4;
		mission.RefreshState(true);
		Assert.Equal(Club.IMission.State.Doing, mission.state);
	}
}

// A turn versus game from the turn versus scene through the match scene and back, against the game
// server stand-in: each turn the user's half is played in the match scene (the batter does not swing:
// three strikeouts, or walks between them) and ends the match scene, which sends the half's records and
// the inning end; the answer's reward is shown there, the turn's result back in the turn versus scene,
// and the next turn is played from the lobby until the server ends the game. The week counts what the
// halves' batters did, and the lobby's records of the finished game open its history.
public class TurnVersusGameTests : OnlineTest
{
	public TurnVersusGameTests() : base(typeof(TurnVersusScene), typeof(GamePlayScene)) { }

	static TurnVersusSubScene.Type SubScene()
	{
		TurnVersusScene scene = AppScene.scene as TurnVersusScene;
		return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentType : TurnVersusSubScene.Type.None;
	}

	// The login, the turn versus lobby and its find match button.
	GameServer.Account FindMatch()
	{
		GameServer.Account account = Login();
		// The stadium reads the season's series: only the season scene makes the season manager yet.
		Singleton<SeasonManager>.Inst.Initialize();
		AppScene.Load(SceneType.TurnVersusScene);
		Assert.True(PlayerLoop.RunUntil(() => SubScene() == TurnVersusSubScene.Type.Main, 30f));
		UnityEngine.Object.FindObjectOfType<TurnVersusMainUI>().OnClickFindMatch();
		return account;
	}

	// One turn: the match start counts down into the match scene, the user's half is played to its
	// end (atStart: what happens to the match once it has started), the turn's reward shows in the match
	// scene and the turn's result in the turn versus scene. True when the server ended the game.
	static bool PlayTurn(TurnVersusManager tv, System.Action<Match.GameManager> atStart = null)
	{
		Assert.True(PlayerLoop.RunUntil(() => SubScene() == TurnVersusSubScene.Type.MatchStart, 30f));
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).isStarted, 60f));
		atStart?.Invoke(Match.Instance.gameMgr);
		// The half asks nothing of the server before its end: its frames run as fast as they can.
		PlayerLoop.minFrameMilliseconds = 0;
		bool ended = PlayerLoop.RunUntil(() => Match.Instance.gameMgr.GetGameState() == Match.StateType.GameEnd, 600f);
		PlayerLoop.minFrameMilliseconds = 1;
		Assert.True(ended);
		GameTurnVersusResultUI rewardUI = null;
		Assert.True(PlayerLoop.RunUntil(() => (rewardUI = UnityEngine.Object.FindObjectOfType<GameTurnVersusResultUI>()) != null, 600f));
		Assert.Equal(Match.StateType.GameEnd, Match.Instance.gameMgr.GetGameState());
		Assert.Equal("+" + tv.curInningPoint, MatchPlayTests.Label(rewardUI, "label_Value"));
		bool isEnd = MatchPlayTests.Label(rewardUI, "label_Desc") == Manage.Utility.GetString(910334);
		Match.GameScore score = Match.Instance.gameMgr.gameInfo.gameScore;
		string away = score.awayScore.ToString(), home = score.homeScore.ToString();

		Assert.True(PlayerLoop.RunUntil(() => SubScene() == TurnVersusSubScene.Type.MatchResult, 60f));
		TurnVersusMatchResultViewUI resultUI = UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>();
		Assert.Equal(away, MatchPlayTests.Label(resultUI, "label_awayScore"));
		Assert.Equal(home, MatchPlayTests.Label(resultUI, "label_homeScore"));
		return isEnd;
	}

	[Fact]
	public void ATurnVersusGameIsPlayedTurnByTurnEachTurnShowingItsResultAndReward()
	{
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account account = FindMatch();
		long gold = account.point;
		TurnVersusManager tv = Singleton<TurnVersusManager>.Inst;
		Assert.True(PlayerLoop.RunUntil(() => SubScene() == TurnVersusSubScene.Type.MatchStart, 30f));
		uint matchIDx = (uint)tv.matchDataMgr.gameNo;

		int turns = 1;
		while (!PlayTurn(tv))
		{
			Assert.InRange(++turns, 2, GameServer.GameServer.TURNVERSUS_INNINGS + GameServer.GameServer.TURNVERSUS_EXTRA_INNINGS);
			UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>().OnClickNext();
			Assert.True(PlayerLoop.RunUntil(() => tv.GetMatchInfo(matchIDx) != null, 30f));
			UnityEngine.Object.FindObjectOfType<TurnVersusMainUI>().onPlay(tv.GetMatchInfo(matchIDx));
		}
		Assert.InRange(turns, GameServer.GameServer.TURNVERSUS_INNINGS, GameServer.GameServer.TURNVERSUS_INNINGS + GameServer.GameServer.TURNVERSUS_EXTRA_INNINGS);
		Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
		Assert.True(account.point > gold);

		// The week: no swing, so every out was a strikeout, every other plate appearance a time on base.
		TurnVersus.WeeklyRecord week = tv.weeklyInfo.weeklyRecord;
		Assert.Equal(3 * turns, week[1]);
		Assert.Equal(week[0], week[1] + week[5]);

		// The lobby lists the finished game; its records open its history with the final score.
		UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>().OnClickNext();
		Assert.True(PlayerLoop.RunUntil(() => tv.GetHistoryMatchInfo(matchIDx) != null, 30f));
		TurnVersus.MatchInfo history = tv.GetHistoryMatchInfo(matchIDx);
		UnityEngine.Object.FindObjectOfType<TurnVersusMainUI>().onInfo(history);
		TurnVersusHistoryBoxUI box = null;
		Assert.True(PlayerLoop.RunUntil(() => (box = UnityEngine.Object.FindObjectOfType<TurnVersusHistoryBoxUI>()) != null, 30f));
		Assert.Equal(string.Format("{0} : {1}", history.awayTeamScore, history.homeTeamScore), MatchPlayTests.Label(box, "label_Score"));
		Assert.Equal(account.teamName, MatchPlayTests.Label(box, "label_AwayTeam"));
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The rival's starter tires in the user's half (its stamina under the floor of AIPlayerChangeConstTBL):
	// at the at-bat's end the rival's AI brings in the first reliever of its bullpen (RP_1), who pitches in
	// his role (not the starter's), the server takes the change, the half goes on to its end, and the
	// game's next turn has the reliever on the mound.
	[Fact]
	public void TheRivalsTiredStarterIsRelievedAndTheTurnEnds()
	{
		int exceptions = PlayerLoop.exceptionCount;
		FindMatch();
		TurnVersusManager tv = Singleton<TurnVersusManager>.Inst;
		Assert.True(PlayerLoop.RunUntil(() => SubScene() == TurnVersusSubScene.Type.MatchStart, 30f));
		uint matchIDx = (uint)tv.matchDataMgr.gameNo;
		Match.Team rival = null;
		Match.Player reliever = null;
		PlayTurn(tv, m =>
		{
			rival = m.homeTeam;
			reliever = rival.pitchers[(int)Match.Define.E_TeamPitcher.RP_1];
			rival.pitcher.StaminaRate = 0.2f;
		});
		Assert.Same(reliever, rival.pitcher);
		Assert.Equal(PlayerPosition.RP, reliever.position);

		UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>().OnClickNext();
		Assert.True(PlayerLoop.RunUntil(() => tv.GetMatchInfo(matchIDx) != null, 30f));
		UnityEngine.Object.FindObjectOfType<TurnVersusMainUI>().onPlay(tv.GetMatchInfo(matchIDx));
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).isStarted, 60f));
		Assert.Equal(reliever.playerID, Match.Instance.gameMgr.homeTeam.pitcher.playerID);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// Two games going at once, a turn each: each turn's half goes to the game it was played in, and at the
	// next week the lobby opens the grade result box of the last week, counting both turns' points and
	// batting, whose grade's gold is paid; the new week starts over.
	[Fact]
	public void TwoGamesTurnsGoToTheirOwnGamesAndANewWeekOpensTheGradeResultOfBoth()
	{
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account account = FindMatch();
		TurnVersusManager tv = Singleton<TurnVersusManager>.Inst;
		PlayTurn(tv);
		UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>().OnClickNext();
		Assert.True(PlayerLoop.RunUntil(() => SubScene() == TurnVersusSubScene.Type.Main, 30f));
		UnityEngine.Object.FindObjectOfType<TurnVersusMainUI>().OnClickFindMatch();
		PlayTurn(tv);
		int point = tv.gradePoint;
		long gold = account.point;

		server.versusWeeksAhead = 1;
		UnityEngine.Object.FindObjectOfType<TurnVersusMatchResultViewUI>().OnClickNext();
		AppScene.Load(SceneType.TurnVersusScene);
		TurnVersusGradeResultBoxUI box = null;
		Assert.True(PlayerLoop.RunUntil(() => (box = UnityEngine.Object.FindObjectOfType<TurnVersusGradeResultBoxUI>()) != null, 30f));
		TurnVersusActivePointGrade grade = TurnVersusActivePointGradeTBL.GetDataByPoint(point);
		Assert.Equal((2 * GameServer.GameServer.TURNVERSUS_INNING_POINT).ToString(), MatchPlayTests.Label(box, "label_point"));
		// No swing: the box's strikeouts (its second row) are both halves' three outs.
		Assert.Equal("6", MatchPlayTests.Label(box.GetComponentsInChildren<TurnVersusGradeResultListItem>()[1], "label_count"));
		Assert.Equal(gold + grade.RewardGold, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
		Assert.Equal(2, tv.weeklyNo);
		Assert.Equal(0, tv.gradePoint);
		Assert.Null(tv.weeklyResult);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}
}

// Versus matches from the versus scene, one after another: each found by the game server and joined
// on the match server stand-in, where the rival is absent; played in the match scene by the user's
// team (its pitcher by the pitch button) against the rival's team played by this client's AI, and the
// score it ended with is shown at its end and goes into the versus records the versus screen shows.
// The play options set for the first match are the device's settings and stay on for the second.
public class VersusMatchTests : OnlineTest
{
	public VersusMatchTests() : base(typeof(VersusScene), typeof(GamePlayScene)) { }

	public override void Dispose()
	{
		MatchPlayTests.SetPlayOptions(false);
		base.Dispose();
	}

	// The versus screen (the versus info of the point it holds), its one inning rule and its start: the match
	// scene, the user's team at home played by the user, the absent rival's by this client's AI.
	Match.GameManager StartMatch()
	{
		VersusSceneUI ui = null;
		Assert.True(PlayerLoop.RunUntil(() => (ui = Object.FindObjectOfType<VersusSceneUI>()) != null && ui.setInfo != null, 30f));
		Object.FindObjectOfType<VersusModeDetailInfoUI>().OnClick_ChangeRule_Inn1();
		ui.OnClickStart();
		Assert.True(PlayerLoop.RunUntil(() => Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.MatchInfo, 30f));
		Match.GameManager m = Match.Instance.gameMgr;
		Assert.Equal(Match.PlayModuleType.Network, m.curModuleType);
		Assert.True(m.gameInfo.mainClient);
		Assert.True(m.homeTeam.isControl && m.awayTeam.isAI);
		Assert.StartsWith("Rival", m.awayTeam.teamName);
		return m;
	}

	// The login and the action mode's versus screen, the play options set once (the device keeps them).
	void OpenVersus()
	{
		Login();
		AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
		MatchPlayTests.SetPlayOptions(true);
	}

	[Fact]
	public void VersusMatchesArePlayedInARowInTheMatchSceneAndTheirScoresGoIntoTheRecordsTheVersusScreenShows()
	{
		int exceptions = PlayerLoop.exceptionCount;
		OpenVersus();
		VersusInfo info = Singleton<VersusManager>.Inst.vsAction;
		int point = GameServer.GameServer.VERSUS_DEFAULT_POINT;
		int[] counts = new int[3];		// win, draw, lose
		for (int game = 1; game <= 2; game++)
		{
			Match.GameManager m = StartMatch();
			Assert.Equal(point, info.rateInfo.currSeasonCurrPoint);
			Random.InitState(5);
			float limit = Time.time + 3600f;
			while (m.GetGameState() != Match.StateType.GameEnd && Time.time < limit)
			{
				MatchPlayTests.Pitch(m);
				PlayerLoop.RunFrames(1);
			}
			Assert.Equal(Match.StateType.GameEnd, m.GetGameState());
			int away = m.gameInfo.awayScore, home = m.gameInfo.homeScore;
			// The rule's one inning: the match goes on past an inning only if it is tied after it.
			Match.GameScore score = m.gameInfo.gameScore;
			for (int i = 1, a = 0, h = 0; i < score.inning; i++)
				Assert.Equal(a += score.awayInningScore.GetScore(i), h += score.homeInningScore.GetScore(i));

			// Its end: the middle score board shows both scores and the user's result.
			MatchEndMiddleScoreboardUI board = null;
			Assert.True(PlayerLoop.RunUntil(() => (board = Object.FindObjectOfType<MatchEndMiddleScoreboardUI>()) != null, 5f));
			Assert.Equal(new[] { away.ToString(), home.ToString() }, System.Array.FindAll(board.GetComponentsInChildren<UILabel>(), l => l.name.StartsWith("label_teamScore")).Select(l => l.text));
			Assert.Equal(home > away ? "ICON_WIN" : home < away ? "ICON_LOSE" : "ICON_DRAW", board.GetComponentsInChildren<UISprite>().First(s => s.name == "sprite_result").spriteName);

			// Back on the versus screen: the result in the records (the win, draw and lose counts) and the point.
			point = home > away ? point + GameServer.GameServer.VERSUS_WIN_POINT : home < away ? point - GameServer.GameServer.VERSUS_LOSE_POINT : point;
			counts[home > away ? 0 : home == away ? 1 : 2]++;
			Assert.True(PlayerLoop.RunUntil(() => info.rateInfo.nWinCount + info.rateInfo.nDrawCount + info.rateInfo.nLoseCount == game && Object.FindObjectOfType<VersusSceneUI>() != null, 60f));
			Assert.Equal(point, info.rateInfo.currSeasonCurrPoint);
			Assert.Equal(counts.Select(c => c.ToString()),
				System.Array.FindAll(Object.FindObjectOfType<VersusModeDetailInfoUI>().GetComponentsInChildren<UILabel>(), l => l.name == "label_Count").Select(l => l.text));
			Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("label_NowRankPoint").GetComponent<UILabel>().text == Manage.Utility.GetMoneyText(point) + " P", 30f));

			// The match history asked again after it: the rival and the score, the user's runs first.
			Assert.True(PlayerLoop.RunUntil(() => info.vsHistory.matchResultPoints.Count == game, 30f));
			Versus.MatchPoint played = info.vsHistory.matchResultPoints[game - 1];
			Assert.Equal(m.awayTeam.teamName, played.vsTeamName);
			Assert.Equal(home, played.homeScore);
			Assert.Equal(away, played.awayScore);
		}
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The rival's batter (each ball the AI's batters meet forced out of the park) hits a home run off the
	// user's pitcher: the match server counts it and ends the at-bat with the bases empty, and so does this
	// client: the batter, still rounding the bases, is not put on one for the next batter.
	[Fact]
	public void AHomeRunLeavesTheBasesEmptyForTheNextBatterAsTheMatchServerHasThem()
	{
		int exceptions = PlayerLoop.exceptionCount;
		OpenVersus();
		Match.GameManager m = StartMatch();
		AnimTests.ForceHit(m, 28f, 0f, 404.3f);
		Random.InitState(5);
		bool homerun = false;
		float limit = Time.time + 600f;
		while (!(homerun && m.GetGameState() == Match.StateType.PitchAndSteal) && Time.time < limit)
		{
			MatchPlayTests.Pitch(m);
			PlayerLoop.RunFrames(1);
			homerun |= m.GetGameState() == Match.StateType.HomeRun;
		}
		Assert.True(homerun && m.GetGameState() == Match.StateType.PitchAndSteal);
		Assert.True(m.gameInfo.awayScore > 0);
		for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_RUNNER_1B; pos <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++pos)
			Assert.Null(m.playerMgr.GetPlayer(pos));
		m.gameInterface.OnGameExit(Match.GameMode.Versus, m.curModuleType);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is VersusScene, 30f));
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}
}

// The versus screen's own jobs: the weekly reward box at a new season, the roster a match is
// asked with.
public class VersusScreenTests : OnlineTest
{
	public VersusScreenTests() : base(typeof(VersusScene)) { }

	// The other roster picked on the versus screen: locked at first, it is bought for its cash, then
	// picked it is the mode's roster (the roster button shows it).
	[Fact]
	public void TheOtherRosterIsBoughtThenPickedForTheMode()
	{
		GameServer.Account account = Login();
		AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
		VersusModeDetailInfoUI detail = null;
		Assert.True(PlayerLoop.RunUntil(() => (detail = Object.FindObjectOfType<VersusModeDetailInfoUI>()) != null && detail.isValidInfo, 30f));
		VersusInfo info = Singleton<VersusManager>.Inst.vsAction;
		Assert.Equal(1, info.playRoster);
		long cash = account.cash;

		detail.OnClickRosterBoxOpen();
		Object.FindObjectOfType<RosterSelectBoxUI>().OnClick_SelectRoster(2);
		Object.FindObjectOfType<MessageBoxUI>().OnOk();
		Assert.True(PlayerLoop.RunUntil(() => Singleton<RosterManager>.Inst.IsValidRoster(2), 30f));
		Assert.Equal(cash - GameServer.GameServer.ROSTER_ADD_CASH, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
		Assert.Equal(1, info.playRoster);

		detail.OnClickRosterBoxOpen();
		Object.FindObjectOfType<RosterSelectBoxUI>().OnClick_SelectRoster(2);
		Assert.Equal(2, info.playRoster);
		Assert.Equal("Roster B", GameObject.Find("button_Roster").GetComponentInChildren<UILabel>().text);
	}

	// The versus screen opened again after the user's point has passed two rankers: the new rank, and the
	// one it replaced as the previous rank (the rank change the match result's grade shows).
	[Fact]
	public void AVersusRankThatChangesKeepsTheOneBeforeAsThePreviousRank()
	{
		GameServer.Account account = Login();
		AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
		VersusInfo info = Singleton<VersusManager>.Inst.vsAction;
		Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<VersusSceneUI>() != null && info.nowRank > 0, 30f));
		int rank = info.nowRank;

		server.GetVersus(account, 0).point = 1500;
		AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
		Assert.True(PlayerLoop.RunUntil(() => info.nowRank == rank - 2, 30f));
		Assert.Equal(rank, info.rateInfo.currRankPrev);
	}

	// A new week opens the weekly reward box with the last season's result of each mode: the action
	// mode, played five games at 1500 points (Gold class), shows its class's reward in the box's class
	// row, which is what is paid (the top bar's gold, the item); the simulation mode, not played, none.
	[Fact]
	public void ANewWeekOpensTheWeeklyRewardBoxWithTheLastSeasonsResultAndPaysTheClassRewardItShows()
	{
		GameServer.Account account = Login();
		GameServer.GameServer.VersusRecord record = server.GetVersus(account, 0);
		record.lose = GameServer.GameServer.VERSUS_WEEKLY_GAMES;
		record.point = 1500;
		AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
		VersusManager vs = Singleton<VersusManager>.Inst;
		Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<VersusSceneUI>() != null && vs.vsAction.rateInfo.currRankUser > 0, 30f));
		int season = vs.seasonNo, rank = vs.vsAction.rateInfo.currRankUser;
		Assert.Null(Object.FindObjectOfType<VersusWeeklyRewardBoxUI>());
		long goldBefore = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
		Assert.Equal(Manage.Utility.GetMoneyText(goldBefore), GameObject.Find("label_Gold").GetComponent<UILabel>().text);
		Dictionary<int, int> itemsBefore = account.items.ToDictionary(i => i.itemID, i => i.count);

		server.versusWeeksAhead = 1;
		AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
		VersusWeeklyRewardBoxUI box = null;
		Assert.True(PlayerLoop.RunUntil(() => (box = Object.FindObjectOfType<VersusWeeklyRewardBoxUI>()) != null, 30f));
		Assert.Same(vs.vsAction, box.curInfo);
		Assert.Equal(season, box.curInfo.resultInfo.seasonNo);
		Assert.Equal(rank, box.curInfo.resultInfo.rank_Point);
		Assert.Equal(season + 1, vs.seasonNo);
		Assert.Equal(0, vs.vsSimulation.resultInfo.playCount);
		Assert.Empty(vs.vsSimulation.rewardInfo.GetTotalRewardItem());		// no games: no reward

		// The class row (the list's first) shows what is paid: the gold the top bar gained, the item the account got.
		long paid = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) - goldBefore;
		Assert.Equal(Manage.Utility.GetMoneyText(goldBefore + paid), GameObject.Find("label_Gold").GetComponent<UILabel>().text);
		string[] shown = System.Array.FindAll(box.GetComponentInChildren<VersusWeeklyRewardListItem>().GetComponentsInChildren<UILabel>(), l => l.name == "label_ItemName" && l.text != "").Select(l => l.text).ToArray();
		Assert.Equal(Manage.Utility.GetItemName(new ItemUnit(GameServer.GameServer.ITEM_GOLD, (int)paid), true), shown[0]);
		int itemID = box.curInfo.rewardInfo.rewardItems[1].item.itemID;
		Assert.Equal(Manage.Utility.GetItemName(new ItemUnit(itemID, account.items.Single(i => i.itemID == itemID).count - itemsBefore.GetValueOrDefault(itemID)), true), shown[1]);

		box.OnClose();
		Assert.Equal(EffectVersusGrade.Type.NewWeek, Object.FindObjectOfType<EffectVersusGrade>().type);
	}
}

// What the club scene's tests share: the club manager, the club scene's sub scene on top, the login
// into the club search, a club joined or founded from there.
public abstract class ClubSceneTest : OnlineTest
{
	protected ClubSceneTest() : base(typeof(ClubScene)) { }

	protected static ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	protected static T Top<T>() where T : ClubSubScene
	{
		ClubScene scene = AppScene.scene as ClubScene;
		return scene != null && scene.sceneMgr != null ? scene.sceneMgr.top as T : null;
	}

	// The login and the club scene's search, its clubs listed.
	protected GameServer.Account EnterSearch()
	{
		GameServer.Account account = Login();
		AppScene.Load(SceneType.ClubScene);
		Assert.True(PlayerLoop.RunUntil(() => Top<ClubSearchScene>() != null && clubMgr.searchInfo.lstResult != null && clubMgr.searchInfo.lstResult.Count > 0, 30f));
		return account;
	}

	// The search's row of that club entered and the join asked.
	protected static void Join(string clubName)
	{
		int row = clubMgr.searchInfo.lstResult.FindIndex(c => c.clubBase.clubName == clubName);
		UnityEngine.Object.FindObjectsOfType<ClubSearchListItemUI>()[row].OnClickEnter();
		UnityEngine.Object.FindObjectOfType<ClubEnterBoxUI>().OnOK();
	}

	// A club founded from the search's menu button, up to the create box's result.
	protected static void Found(string clubName)
	{
		UnityEngine.Object.FindObjectOfType<ClubMenuButtonUI>().OnClick();
		GameObject.Find("input_Name").GetComponent<UIInput>().value = clubName;
		ClubCreateBoxUI.current.OnOK();
		Assert.True(PlayerLoop.RunUntil(() => ClubCreateBoxUI.current.state == ClubCreateBoxUI.State.Result, 30f));
	}
}

// The club house from the club scene: a user who joins a club from the search makes the daily check
// and donates; the occupation opens from the club house with the week's stadiums and their
// holders, and the club applies for the free one with the club points it costs.
public class ClubOccupyTests : ClubSceneTest
{
	// The login, the club scene's search and a join to a club of the level the occupation asks for,
	// which takes members at once; the club house's daily check pays the club its points.
	GameServer.Account JoinAndCheckIn()
	{
		GameServer.Account account = EnterSearch();
		Join("Incheon Aces");
		Assert.True(PlayerLoop.RunUntil(() => Top<ClubMainScene>() != null && !Packet.IsLock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO), 30f));
		UnityEngine.Object.FindObjectOfType<ClubMainSceneUI>().OnClickDailyCheck();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.clubBase.clubPoint == GameServer.GameServer.CLUB_DAILY_CP, 30f));
		return account;
	}

	// The daily check is paid once a day (a second is turned down); a donation of the donation
	// table's gold goes from the gold shown to the club's points.
	[Fact]
	public void TheDailyCheckPaysOnceAndADonationTurnsGoldIntoClubPoints()
	{
		GameServer.Account account = JoinAndCheckIn();
		ClubMainSceneUI house = UnityEngine.Object.FindObjectOfType<ClubMainSceneUI>();
		house.OnClickDailyCheck();
		Assert.True(PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV), 30f));
		Assert.Equal(GameServer.GameServer.CLUB_DAILY_CP, clubMgr.clubBase.clubPoint);

		long gold = account.point;
		int unit = ClubDonateTBL.GetMoneyData(ClubMainScene.DonateGold).unit;
		house.OnClickDonate();
		Assert.True(PlayerLoop.RunUntil(() => account.point == gold - unit && !Packet.IsLock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION), 30f));
		PlayerLoop.RunFrames(1);
		Assert.Equal(GameServer.GameServer.CLUB_DAILY_CP + unit / GameServer.GameServer.CLUB_DONATE_GOLD_UNIT * GameServer.GameServer.CLUB_DONATE_CP, clubMgr.clubBase.clubPoint);
		Assert.Equal(Manage.Utility.GetMoneyText(account.point), GameObject.Find("MainUI/MainTopUI/label_Gold").GetComponent<UILabel>().text);
	}

	[Fact]
	public void AClubAppliesForAStadiumOfTheOccupationPayingTheClubPointsOfTheTable()
	{
		JoinAndCheckIn();

		UnityEngine.Object.FindObjectOfType<ClubMainSceneUI>().OnClickOccupy();
		Club.OccupyManager occupy = clubMgr.occupyMgr;
		int[] stadiums = GameServer.GameServer.OCCUPY_STADIUMS;
		Assert.True(PlayerLoop.RunUntil(() => Top<ClubOccupyMainScene>() != null && occupy.lstOccupy.Count == 3, 30f));
		Assert.Equal("Seoul Sluggers", occupy.At(stadiums[0]).occupiedClub.clubBase.clubName);
		Assert.True(occupy.At(stadiums[2]).isEmptyClub);
		Assert.False(occupy.IsSubmit());

		ClubOccupyStadiumItemUI free = System.Array.Find(UnityEngine.Object.FindObjectsOfType<ClubOccupyStadiumItemUI>(), i => i.occupy.stadiumID == stadiums[2]);
		free.OnClickDetail();
		Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ClubInfoItemUI>().Length == GameServer.GameServer.CLUB_OCCUPY_FIELDS, 30f));
		free.OnClickRegist();
		Assert.True(PlayerLoop.RunUntil(() => occupy.IsSubmit(), 30f));
		Assert.Equal(stadiums[2], occupy.myClub.stadiumID);
		Assert.True(occupy.At(stadiums[2]).isUserOccupy);
		Assert.Equal(1, occupy.At(stadiums[2]).joinCount);
		Assert.Equal(GameServer.GameServer.CLUB_DAILY_CP - ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP), clubMgr.clubBase.clubPoint);

		// the info box names the rank rewards (the first rank's first)
		UnityEngine.Object.FindObjectOfType<ClubOccupyMainSceneUI>().OnClickInfo();
		Assert.Equal("Player Piece x5", MatchPlayTests.Label(UnityEngine.Object.FindObjectOfType<ClubInfomationBoxUI>(), "label_Reward"));
	}
}

// The club's management from the club scene: a leader's club takes join requests, its members are
// appointed and withdrawn through their rows' menus; a member of another club quits it, sees a club's
// members from the search and takes a join request back.
public class ClubManagementTests : ClubSceneTest
{
	static T Find<T>(System.Predicate<T> match) where T : UnityEngine.Object
	{
		return System.Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), match);
	}

	// A member row's menu entry, chosen as a user opens the menu and taps it.
	static void Menu(string userName, ClubMemberControllMenuType type)
	{
		ClubMemberControllItemUI row = Find<ClubMemberControllItemUI>(r => r.currUser.userName == userName);
		row.OnOpenControllMenu();
		System.Array.Find(row.GetComponentsInChildren<ClubMemberControllMenuItemUI>(), i => i.controllType == type).OnControll();
	}

	static Club.User Member(System.Predicate<Club.User> match)
	{
		for (int i = 0; i < clubMgr.members.length; i++)
			if (match(clubMgr.members[i])) return clubMgr.members[i];
		return null;
	}

	static bool Answered(PROTOCOL_TYPE request)
	{
		return PlayerLoop.RunUntil(() => !Packet.IsLock(request), 30f);
	}

	[Fact]
	public void ALeaderTakesJoinRequestsAppointsAndWithdrawsMembersAsTheAuthorityTableAllows()
	{
		EnterSearch();
		long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.GOLD);
		Found("Rookies");
		ClubCreateBoxUI.current.OnOK();
		Assert.True(PlayerLoop.RunUntil(() => Top<ClubMainScene>() != null, 30f));

		// the setup box: a description and joins by approval, for the gold of the change table
		ClubMainSceneUI house = UnityEngine.Object.FindObjectOfType<ClubMainSceneUI>();
		house.OnClickSetup();
		GameObject.Find("input_Desc").GetComponent<UIInput>().value = "We play hard";
		Find<ClubMenuListItemUI>(i => i.data.name == Club.Utility.GetJoinTypeName(Club.JoinType.Approval)).OnClick();
		ClubCreateBoxUI.current.OnOK();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.clubBase.joinType == Club.JoinType.Approval, 30f));
		Assert.Equal("We play hard", clubMgr.clubBase.description);
		Assert.Equal(gold - GameServer.GameServer.CLUB_FOUND_GOLD - GameServer.GameServer.CLUB_CHANGE_GOLD, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.GOLD));

		// the players asking to join the club: one taken in, one turned down
		house.OnClickJoinRecv();
		Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ClubJoinRecvItemUI>().Length == 3, 30f));
		Find<ClubJoinRecvItemUI>(r => r.user.userName == "Free Agent 1").OnClickConfirm();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.members.length == 2, 30f));
		Find<ClubJoinRecvItemUI>(r => r.user.userName == "Free Agent 2").OnClickDeny();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.waitingUsers.length == 1 && clubMgr.joinRecvCount == 1, 30f));
		Find<ClubJoinRecvItemUI>(r => r.user.userName == "Free Agent 3").OnClickConfirm();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.members.length == 3, 30f));

		// appointing: a level up each time, while the level has room (one head coach)
		Club.User first = Member(u => u.userName == "Free Agent 1");
		Menu(first.userName, ClubMemberControllMenuType.ModifyAuth);
		Assert.True(PlayerLoop.RunUntil(() => first.authLevel == ClubMemberLevel.Coach, 30f));
		Menu(first.userName, ClubMemberControllMenuType.ModifyAuth);
		Assert.True(PlayerLoop.RunUntil(() => first.authLevel == ClubMemberLevel.HeadCoach, 30f));
		Club.User third = Member(u => u.userName == "Free Agent 3");
		Menu(third.userName, ClubMemberControllMenuType.ModifyAuth);
		Assert.True(PlayerLoop.RunUntil(() => third.authLevel == ClubMemberLevel.Coach, 30f));
		Menu(third.userName, ClubMemberControllMenuType.ModifyAuth);
		Assert.True(Answered(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE));
		Assert.Equal(ClubMemberLevel.Coach, third.authLevel);

		// a manager with members does not leave; withdrawing costs club points the club must have
		house.OnClickQuit();
		Assert.True(Answered(PROTOCOL_TYPE.R_CLUB_QUIT));
		Assert.True(clubMgr.isJoin);
		Menu(third.userName, ClubMemberControllMenuType.Withdraw);
		Assert.True(Answered(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL));
		Assert.Equal(3, clubMgr.members.length);
		house.OnClickDailyCheck();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.clubBase.clubPoint == GameServer.GameServer.CLUB_DAILY_CP, 30f));
		Menu(third.userName, ClubMemberControllMenuType.Withdraw);
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.members.length == 2, 30f));
		Assert.Equal(GameServer.GameServer.CLUB_DAILY_CP - GameServer.GameServer.CLUB_KICK_CP, clubMgr.clubBase.clubPoint);

		// the club's feed tells the appointments and the withdrawal
		ClubCommunityBoxUI box = ClubCommunityTests.OpenCommunity();
		box.OnNewsFeedTab();
		Assert.True(PlayerLoop.RunUntil(() => ClubCommunityTests.Shown(box).Contains("Free Agent 3 was withdrawn from the club."), 30f));
		Assert.Contains(string.Format("Free Agent 1 was appointed {0}.", Club.Utility.GetAuthName(ClubMemberLevel.HeadCoach)), ClubCommunityTests.Shown(box));
		Assert.True(PlayerLoop.exceptionCount == 0, PlayerLoop.lastException?.ToString());
	}

	[Fact]
	public void AMemberWithoutTheAuthorityIsRefusedQuitsSeesAClubsMembersAndTakesARequestBack()
	{
		EnterSearch();
		Join("Incheon Aces");
		Assert.True(PlayerLoop.RunUntil(() => Top<ClubMainScene>() != null && clubMgr.members.length == 6, 30f));

		// an athlete's menu of its manager offers no withdrawing or appointing; asked anyway, the server refuses
		Club.User manager = Member(u => u.authLevel == ClubMemberLevel.Manager);
		ClubMemberControllItemUI row = Find<ClubMemberControllItemUI>(r => r.currUser == manager);
		row.OnOpenControllMenu();
		Assert.DoesNotContain(row.GetComponentsInChildren<ClubMemberControllMenuItemUI>(), i => i.controllType == ClubMemberControllMenuType.Withdraw || i.controllType == ClubMemberControllMenuType.ModifyAuth);
		Club.User other = Member(u => u.authLevel == ClubMemberLevel.Athlete && u.userKey != Singleton<UserBase>.Inst.nUserKey);
		Net.GProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE((byte)ClubMemberLevel.Athlete, other.userKey, (byte)ClubMemberLevel.Coach);
		Assert.True(Answered(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE));
		Assert.Equal(ClubMemberLevel.Athlete, other.authLevel);

		UnityEngine.Object.FindObjectOfType<ClubMainSceneUI>().OnClickQuit();
		Assert.True(PlayerLoop.RunUntil(() => Top<ClubSearchScene>() != null && clubMgr.searchInfo.lstResult != null, 30f));
		Assert.False(clubMgr.isJoin);

		// a search row's members: that club's, each row with its menu
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.searchInfo.lstResult.Count == 4, 30f));
		Find<ClubSearchListItemUI>(r => r.isActive && r.GetComponentInChildren<UILabel>().text == "Seoul Sluggers").OnClickMembers();
		Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ClubMemberControllItemUI>().Length == 3, 30f));
		Assert.NotNull(Find<ClubMemberControllItemUI>(r => r.currUser.userName == "Seoul 1"));

		// a request to the club that approves joins, listed with the user's requests and taken back
		Join("Busan Breakers");
		ClubSearchClubListUI list = UnityEngine.Object.FindObjectOfType<ClubSearchClubListUI>();
		list.OnClickJoinSend();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.searchInfo.lstResult.Count == 1 && clubMgr.searchInfo.lstResult[0].isWait, 30f));
		UnityEngine.Object.FindObjectOfType<ClubSearchListItemUI>().OnClickEnter();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.searchInfo.lstResult.Count == 0, 30f));
		Assert.True(PlayerLoop.exceptionCount == 0, PlayerLoop.lastException?.ToString());
	}

	// Another device founds a club that approves joins: its leader takes in the user's request from
	// the search, and the user's client goes into the club house; withdrawn, it goes back to the search.
	[Fact]
	public void AUserTakenInByAnotherDevicesLeaderEntersTheClubHouseAndLeavesItWhenWithdrawn()
	{
		using (FriendMatchTests.FriendDevice founder = new FriendMatchTests.FriendDevice(server.Port))
		{
			founder.SignIn("founder-device", "founder-uid");
			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_CREATE, new GameServer.BodyWriter().Byte(70).Str("Rookies").Str("").Int(0).Byte((byte)Club.JoinType.Approval).Byte(0).Byte(0));
			founder.Expect((ushort)PROTOCOL_TYPE.A_CLUB_CREATE);
			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV, new GameServer.BodyWriter());	// the club points a withdrawal costs
			founder.Expect((ushort)PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV);

			GameServer.Account me = EnterSearch();
			Join("Rookies");
			PlayerLoop.RunFor(1f);		// the request (a notify: nothing answers it)
			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM, new GameServer.BodyWriter().Int(me.userKey).Byte((byte)ClubMemberLevel.Manager));
			Assert.Equal(GameServer.GameServer.CLUB_OK, founder.Expect((ushort)PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM).Byte());
			Assert.True(PlayerLoop.RunUntil(() => Top<ClubMainScene>() != null && MatchPlayTests.Label(MainTopUI.main, "label_ClubName") == "Rookies", 30f));

			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL, new GameServer.BodyWriter().Int(me.userKey).Byte((byte)ClubMemberLevel.Manager));
			Assert.True(PlayerLoop.RunUntil(() => Top<ClubSearchScene>() != null, 30f));
			Assert.False(clubMgr.isJoin);
			Assert.Null(MatchPlayTests.Label(MainTopUI.main, "label_ClubName"));
		}
		Assert.True(PlayerLoop.exceptionCount == 0, PlayerLoop.lastException?.ToString());
	}

	static bool Shown(string userName)
	{
		return Find<ClubMemberControllItemUI>(r => r.currUser.userName == userName) != null;
	}

	// Two other devices: one founds a club the user joins from the search, then another joins it
	// and the founder withdraws that one; the user's open club house follows both over the club server.
	[Fact]
	public void TheClubHouseShowsAMemberAnotherDeviceJoinsAndDropsTheOneItsManagerWithdraws()
	{
		using (FriendMatchTests.FriendDevice founder = new FriendMatchTests.FriendDevice(server.Port))
		using (FriendMatchTests.FriendDevice joiner = new FriendMatchTests.FriendDevice(server.Port))
		{
			founder.SignIn("founder-device", "founder-uid");
			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_CREATE, new GameServer.BodyWriter().Byte(70).Str("Rookies").Str("").Int(0).Byte(0).Byte(0).Byte(0));
			GameServer.BodyReader created = founder.Expect((ushort)PROTOCOL_TYPE.A_CLUB_CREATE);
			Assert.Equal(GameServer.GameServer.CLUB_OK, created.Byte());
			int clubKey = created.Int();
			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV, new GameServer.BodyWriter());	// the club points a withdrawal costs
			founder.Expect((ushort)PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV);

			EnterSearch();
			Find<ClubSearchListItemUI>(r => r.isActive && r.GetComponentInChildren<UILabel>().text == "Rookies").OnClickEnter();
			UnityEngine.Object.FindObjectOfType<ClubEnterBoxUI>().OnOK();
			Assert.True(PlayerLoop.RunUntil(() => Top<ClubMainScene>() != null && Singleton<Net.NetworkManager>.Inst.Connected(SERVER_TYPE.CSERVER), 30f));
			PlayerLoop.RunFor(1f);		// its user join on the club server (asked and answered within a frame)

			joiner.SignIn("joiner-device", "joiner-uid");
			GameServer.Account other = server.GetAccount("joiner-device");
			joiner.Send((ushort)PROTOCOL_TYPE.N_CLUB_JOIN_SEND, new GameServer.BodyWriter().Int(clubKey).Byte(60).Str("Hi"));
			Assert.True(PlayerLoop.RunUntil(() => Shown(other.teamName), 30f));
			Assert.Equal(3u, clubMgr.clubBase.curMemberCnt);

			founder.Send((ushort)PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL, new GameServer.BodyWriter().Int(other.userKey).Byte((byte)ClubMemberLevel.Manager));
			Assert.True(PlayerLoop.RunUntil(() => !Shown(other.teamName), 30f));
			Assert.Equal(2, clubMgr.members.length);
		}
		Assert.True(PlayerLoop.exceptionCount == 0, PlayerLoop.lastException?.ToString());
	}
}

using UnityEngine;
using Xunit;

// A season match from the login, as a player reaches it: game modes, the season card, the first
// level, the season's Play; the match runs in the game scene to its end (the user's team played by
// the game's own controls and options, the other by its AI), and the season's result screen shows
// the score, the inning board and the result that the match recorded, then leads back to the season.
public class MatchPlayTests : OnlineTest
{
	public MatchPlayTests() : base(typeof(GameModeScene), typeof(SeasonScene), typeof(GamePlayScene)) { }

	public override void Dispose()
	{
		SetPlayOptions(false);
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, true);
		base.Dispose();
	}

	// The game's own play options: the catcher picks the pitch and its course, fielders throw and
	// runners run by themselves.
	internal static void SetPlayOptions(bool on)
	{
		GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, on);
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoThrow, on);
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, on);
	}

	// The login, the game modes, the season card, its first level and the season's Play: the match
	// has started (the season's match of the user's team of this round is returned).
	Season.MatchPlay StartSeasonMatch()
	{
		Login();
		MainUI.GetUI<MainMenuSceneUI>(UI.MainMenuScene).OnClick_PlayMode();
		GameModeItemUI card = null;
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is GameModeScene && (card = Object.FindObjectOfType<GameModeItemUI>()) != null
			&& card.onClickAction != null, 30f));
		card.OnSeason();
		SeasonCreateSceneUI createUI = null;
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is SeasonScene && (createUI = Object.FindObjectOfType<SeasonCreateSceneUI>()) != null
			&& createUI.GetComponentInChildren<SeasonLevelSelectListItem>() != null, 30f));
		createUI.GetComponentInChildren<SeasonLevelSelectListItem>().OnSelectLevel();
		createUI.OnCreate();
		SeasonCreateConfirmBoxUI confirmBox = null;
		Assert.True(PlayerLoop.RunUntil(() => (confirmBox = Object.FindObjectOfType<SeasonCreateConfirmBoxUI>()) != null, 30f));
		confirmBox.OnClick1stBtn();
		Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<SeasonMainUI>() != null, 30f));
		SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		SetPlayOptions(true);
		Click("button_Play");
		Assert.True(PlayerLoop.RunUntil(() => Match.Instance.gameMgr != null, 30f));
		Random.InitState(3);		// the same match each run
		// The match waits for the server's answers where it needs them: its frames run as fast as they can.
		PlayerLoop.minFrameMilliseconds = 0;
		return userMatch;
	}

	// The user's pitcher by the pitch button that the catcher's lead shows: pressed, the gauge
	// rises, released near its top. False when it is not the user's pitch.
	internal static bool Pitch(Match.GameManager m)
	{
		if (m.GetGameState() != Match.StateType.PitchAndSteal || !m.defenseTeam.isControl)
			return false;
		MatchPitcherUI pitcherUI = Object.FindObjectOfType<MatchPitcherUI>();
		Assert.True(pitcherUI.button_Pitch.gameObject.activeInHierarchy);
		pitcherUI.OnPressPitching();
		PlayerLoop.RunFor(0.85f);
		pitcherUI.OnReleasePitching();
		return true;
	}

	// The pitch comes in to the user's batter, who has not swung yet: a swing now, 0.73 s after the ball
	// left the hand as the README times it, meets a pitch of about 120 to 140 km/h.
	static bool IsTimeToSwing(Match.GameManager m)
	{
		return m.GetGameState() == Match.StateType.Throw && m.attackTeam.isControl && !m.gameInfo.isSwing
			&& m.ballMgr.pitchRatio * m.gameInfo.ballSpeed >= 0.73f;
	}

	[Fact]
	public void ASeasonMatchIsPlayedToItsEndAndTheResultBoardShowsWhatTheMatchRecorded()
	{
		int exceptions = PlayerLoop.exceptionCount;
		Season.MatchPlay userMatch = StartSeasonMatch();
		Match.Player awayStarter = Match.Instance.gameMgr.awayTeam.pitcher, homeStarter = Match.Instance.gameMgr.homeTeam.pitcher;
		int pitches = 0;
		float limit = Time.time + 3600f;
		while (Match.Instance.gameMgr.GetGameState() != Match.StateType.GameEnd && Time.time < limit)
		{
			if (Pitch(Match.Instance.gameMgr))
				++pitches;
			PlayerLoop.RunFrames(1);
		}
		Assert.True(Match.Instance.gameMgr.GetGameState() == Match.StateType.GameEnd, State());
		Assert.True(0 < pitches);

		// What the match recorded: the score with its innings, each team's runs and hits in the recorder.
		Match.GameManager gameMgr = Match.Instance.gameMgr;
		Assert.Equal(Match.PlayModuleType.Single, gameMgr.curModuleType);
		bool userAway = gameMgr.awayTeam.isUserTeam;
		Assert.True((userAway ? gameMgr.awayTeam : gameMgr.homeTeam).isControl);
		Assert.False(gameMgr.awayTeam.isUserTeam && gameMgr.homeTeam.isUserTeam);
		Match.GameScore score = gameMgr.gameInfo.gameScore.Clone();
		int[] runs = { Sum(gameMgr.gameRecorder.awayTeam, BatterRecord.Type.Runs), Sum(gameMgr.gameRecorder.homeTeam, BatterRecord.Type.Runs) };
		int[] hits = { Sum(gameMgr.gameRecorder.awayTeam, BatterRecord.Type.Hit1, BatterRecord.Type.Hit2, BatterRecord.Type.Hit3, BatterRecord.Type.Homerun),
			Sum(gameMgr.gameRecorder.homeTeam, BatterRecord.Type.Hit1, BatterRecord.Type.Hit2, BatterRecord.Type.Hit3, BatterRecord.Type.Homerun) };
		int[] walks = { Sum(gameMgr.gameRecorder.awayTeam, BatterRecord.Type.Balls), Sum(gameMgr.gameRecorder.homeTeam, BatterRecord.Type.Balls) };
		Assert.Equal(score.awayScore, runs[0]);
		Assert.Equal(score.homeScore, runs[1]);
		Assert.True(0 < gameMgr.gameRecorder.pitchCount);
		// Each pitch counted for its pitcher and took stamina off (the starters tired).
		Assert.True(0 < gameMgr.awayTeam.pitcher.playerBase.pitchCount && 0 < gameMgr.homeTeam.pitcher.playerBase.pitchCount);
		Assert.True(awayStarter.StaminaRate < 1f && homeStarter.StaminaRate < 1f);

		PlayerLoop.minFrameMilliseconds = 1;
		SeasonMatchResultUI resultUI = null;
		Assert.True(PlayerLoop.RunUntil(() => (resultUI = Object.FindObjectOfType<SeasonMatchResultUI>()) != null, 60f));
		Assert.Null(Match.Instance.gameMgr);
		Assert.Equal(string.Format("{0} : {1}", runs[0], runs[1]), Label(resultUI, "label_Score"));
		int userRuns = userAway ? runs[0] : runs[1], otherRuns = runs[0] + runs[1] - userRuns;
		Assert.Equal(userRuns > otherRuns ? "WIN" : userRuns < otherRuns ? "LOSE" : "DRAW", Label(resultUI, "label_Result"));

		// The inning board: a column for each inning, the away team's runs on top, the home team's below
		// ("-" for a half not played), and the runs column.
		MatchScoreBoardUI board = resultUI.GetComponentInChildren<MatchScoreBoardUI>();
		MatchScoreBoardItemUI[] innings = board.match_InningScore.GetComponentsInChildren<MatchScoreBoardItemUI>();
		Assert.Equal(Mathf.Max(12, score.inning), innings.Length);
		for (int i = 1; i <= innings.Length; ++i)
		{
			Assert.Equal(i.ToString(), Label(innings[i - 1], "label_Title"));
			Assert.Equal(i <= score.inning ? score.GetInningScore(i, Match.InningType.Top).ToString() : "-", Label(innings[i - 1], "label_TopValue"));
			bool bottomPlayed = i < score.inning || (i == score.inning && score.inningType == Match.InningType.Bottom);
			Assert.Equal(bottomPlayed ? score.GetInningScore(i, Match.InningType.Bottom).ToString() : "-", Label(innings[i - 1], "label_BotValue"));
		}
		// R, H, E, B: the runs, hits and walks columns hold the recorder's totals.
		foreach (var column in new[] { new { name = "R_Item", values = runs }, new { name = "H_Item", values = hits }, new { name = "B_Item", values = walks } })
		{
			MatchScoreBoardItemUI item = System.Array.Find(board.match_scoreRecord.GetComponentsInChildren<MatchScoreBoardItemUI>(), i => i.name == column.name);
			Assert.Equal(column.values[0].ToString(), Label(item, "label_TopValue"));
			Assert.Equal(column.values[1].ToString(), Label(item, "label_BotValue"));
		}
		Assert.True(score.IsGameEnd(3) || score.IsGameEnd(0));

		// The season took the match in: the user's game of the round has this result; Next leads on
		// through the result pages back to the season's main screen.
		Assert.Equal(runs[0], userMatch.matchResult.awayScore);
		Assert.Equal(runs[1], userMatch.matchResult.homeScore);
		// A decided game's decision goes to the starting pitchers, as the season's randomly decided game gives it.
		Assert.Equal(runs[0] == runs[1] ? 0 : (runs[0] > runs[1] ? awayStarter : homeStarter).playerID, userMatch.matchResult.winPitcherUID);
		Assert.Equal(runs[0] == runs[1] ? 0 : (runs[0] > runs[1] ? homeStarter : awayStarter).playerID, userMatch.matchResult.losePitcherUID);
		for (int i = 0; i < 8 && Object.FindObjectOfType<SeasonMainUI>() == null; ++i)
		{
			Click("button_Next");
			PlayerLoop.RunFrames(3);
		}
		Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<SeasonMainUI>() != null, 30f));
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The user's pitch held as a touch holds the pitch button (UICamera's press, 0.85 s of frames, its
	// release): the gauge shows its best band and the pitch goes as Best.
	[Fact]
	public void APitchHeldToTheGaugesBestBandIsReleasedAsBest()
	{
		StartSeasonMatch();
		Match.GameManager m = Match.Instance.gameMgr;
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.PitchAndSteal && m.defenseTeam.isControl, 600f), State());
		GameObject button = Object.FindObjectOfType<MatchPitcherUI>().button_Pitch.gameObject;
		UICamera.Press(button);
		PlayerLoop.RunFor(0.85f);
		Assert.NotNull(GameObject.Find("MainUI/MatchPitcherUI/PitchGaugeUI/sprite_Best"));
		UICamera.Release(button);
		Assert.Equal(Match.PitchRelease.Best, m.gameInfo.pitchRelease);
	}

	// The pause menu's switch to simulation, pressed while the user is to pitch, takes effect at once:
	// the AI pitches that ball and plays the match on to its end. The catcher fields only balls at the
	// plate (a grounder past it goes to the fielders on its way), and a home run clears the bases: the
	// batter and the runners it drove in, still rounding the bases, are not left on them for the next batter.
	[Fact]
	public void SwitchingToSimulationAtTheUsersPitchPlaysTheMatchOnToItsEnd()
	{
		int exceptions = PlayerLoop.exceptionCount;
		StartSeasonMatch();
		Match.GameManager m = Match.Instance.gameMgr;
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.PitchAndSteal && m.defenseTeam.isControl, 600f), State());
		Object.FindObjectOfType<MatchGameMenuUI>().OnReserve_Simul();
		Assert.Equal(Match.PlayModuleType.SingleAI, m.curModuleType);
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.ThrowStart, 5f), State());
		Match.StateType last = Match.StateType.None;
		bool homerun = false;
		int homeruns = 0, leftOnBase = 0, catcherFarCatches = 0;
		BallType ballType = BallType.Common;
		Vector3 ball = Vector3.zero;
		Assert.True(PlayerLoop.RunUntil(() =>
		{
			Match.StateType state = m.GetGameState();
			if (ballType == BallType.HitBall && m.ballMgr.ballType == BallType.CatchBall && m.defenseAIMgr.GET_CATCH_PLAYER_FOR_JUDGE == E_PLAYER_POSITION.ePP_C
				&& Vector3.Distance(ball, m.ballMgr.GetBallPos()) > 10f)
				++catcherFarCatches;
			ballType = m.ballMgr.ballType;
			ball = m.ballMgr.GetBallPos();
			if (last == Match.StateType.TurnEnd && state != last && homerun && state != Match.StateType.GameEnd)
			{
				++homeruns;
				for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_RUNNER_1B; pos <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++pos)
					leftOnBase += m.playerMgr.runnerMgr.GetRunner(pos) != null ? 1 : 0;
			}
			if (state == Match.StateType.TurnEnd)
				homerun = m.gameInfo.hitResult == Match.HitResult.Homerun;
			last = state;
			return state == Match.StateType.GameEnd;
		}, 3600f), State());
		Assert.Equal(0, catcherFarCatches);
		Assert.True(0 < homeruns);
		Assert.Equal(0, leftOnBase);
		Assert.True(m.gameInfo.gameScore.IsGameEnd(3) || m.gameInfo.gameScore.IsGameEnd(0));
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The user's batter swings by the batter screen's swing button (zone batting on: the bat meets the
	// ball where the strike zone's middle is; off: where the batter point stands, laid on the zone's middle
	// by the batter's view), pressed as the pitch comes in so that the bat meets it in the middle of the
	// contact zone. A swing that meets the ball sends it into the field.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheUsersBatterSwingsByTheBatterScreenAndPutsTheBallInPlay(bool autoTracking)
	{
		int exceptions = PlayerLoop.exceptionCount;
		StartSeasonMatch();
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, autoTracking);
		int swings = 0;
		float limit = Time.time + 3600f;
		Match.GameManager m = Match.Instance.gameMgr;
		while (!(m.gameInfo.isHit && m.ballMgr.ballType == BallType.HitBall) && m.GetGameState() != Match.StateType.GameEnd && Time.time < limit)
		{
			Pitch(m);
			if (IsTimeToSwing(m))
			{
				MatchBatterUI batterUI = Object.FindObjectOfType<MatchBatterUI>();
				Assert.True(batterUI.button_Swing.gameObject.activeInHierarchy);
				batterUI.button_Swing.SendMessage("OnPress", true);
				batterUI.button_Swing.SendMessage("OnPress", false);
				Assert.True(m.gameInfo.isSwing);
				// Off: the swing aims where the batter point stands, in the strike zone.
				Assert.True(autoTracking || Match.Utility.strikeZoneSize.Contains(m.gameInfo.hitIndicatorPos), m.gameInfo.hitIndicatorPos.ToString());
				++swings;
			}
			PlayerLoop.RunFrames(1);
		}
		// The bat met the ball: the contact moment sent the ball off the bat and the play went on in the field.
		Assert.True(m.gameInfo.isHit && m.ballMgr.ballType == BallType.HitBall, State());
		Assert.True(0 < swings);
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.Control, 5f), State());
		// The fielders field the ball (caught, thrown) and the at-bat ends: the recorder has its result.
		Match.Player batter = m.attackTeam.curBatter;
		int inning = m.gameInfo.inning;
		Match.InningType half = m.gameInfo.inningType;
		Match.GameSituationInfo result = null;
		Assert.True(PlayerLoop.RunUntil(() => (result = m.gameSituation.FindFromDesc(batter.playerID, half)) != null && result.inning == inning
			&& result.situation != Match.GameSituationType.SB && result.situation != Match.GameSituationType.CS, 60f), State());
		Assert.Contains(result.situation, new[] { Match.GameSituationType.HIT, Match.GameSituationType.HIT_2B, Match.GameSituationType.HIT_3B,
			Match.GameSituationType.HR, Match.GameSituationType.GO, Match.GameSituationType.AO, Match.GameSituationType.GDP, Match.GameSituationType.SF, Match.GameSituationType.E });
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The user's batter holds the batter screen's left bunt button (a touch put down in the pitcher's motion):
	// let go as the ball leaves the hand, the batter takes the pitch; held until the pitch is over, the bat
	// meets the ball at the bunt point as a bunt.
	[Fact]
	public void AUsersBuntHeldAsTheBallComesIsABunt()
	{
		StartSeasonMatch();
		Match.GameManager m = Match.Instance.gameMgr;
		GameObject bunt = null;
		int pitches = 0;
		while (!(m.attackTeam.isControl && m.gameInfo.isHit) && pitches < 10 && m.GetGameState() != Match.StateType.GameEnd)
		{
			Pitch(m);
			MatchBatterUI batterUI = Object.FindObjectOfType<MatchBatterUI>();
			Match.StateType state = m.GetGameState();
			if (bunt == null && state == Match.StateType.ThrowStart && batterUI != null && batterUI.button_LBunt.gameObject.activeInHierarchy)
				UICamera.Press(bunt = batterUI.button_LBunt.gameObject);
			else if (bunt != null && (state != Match.StateType.ThrowStart && state != Match.StateType.Throw || pitches == 0 && state == Match.StateType.Throw))
			{
				UICamera.Release(bunt);
				bunt = null;
				if (pitches++ == 0)
				{
					Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() != Match.StateType.Throw, 5f), State());
					Assert.False(m.gameInfo.isSwing);
				}
			}
			PlayerLoop.RunFrames(1);
		}
		Assert.True(m.attackTeam.isControl && m.gameInfo.isHit, State());
		Assert.Contains(m.gameInfo.swingType, new[] { Match.SwingType.BuntSwing, Match.SwingType.BuntFoul });
	}

	// A fly caught in foul ground down the right field line (the play module's forced hit) is the
	// batter's out: the right fielder who caught it returns the ball and the play ends.
	[Fact]
	public void AFoulFlyCaughtInTheOutfieldIsAnOutAndThePlayEnds()
	{
		int exceptions = PlayerLoop.exceptionCount;
		StartSeasonMatch();
		Match.GameManager m = Match.Instance.gameMgr;
		AnimTests.ForceHit(m, 38f, 46f, 309.1f);
		float limit = Time.time + 600f;
		while (m.GetGameState() != Match.StateType.Control && Time.time < limit)
		{
			Pitch(m);
			if (IsTimeToSwing(m))
				m.gameInterface.OnSwing(false);
			PlayerLoop.RunFrames(1);
		}
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() != Match.StateType.Control, 40f), State());
		Assert.True(m.gameInfo.isFoul && m.gameInfo.hitResult == Match.HitResult.FlyOut);
		Assert.Equal(E_PLAYER_POSITION.ePP_RF, m.defenseAIMgr.CatchPlayerPosition);
		Assert.Equal(1, m.gameInfo.outCount);
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.TurnEnd, 10f), State());
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// A high fly to center coming down over the fence at a height the center fielder can reach (the play
	// module's forced hit, each pitch until his jump at the fence is to catch it; missed, it is a home run):
	// he jumps at the fence, catches it for the batter's out and the play ends.
	[Fact]
	public void AFlyAtTheFenceIsCaughtByTheCenterFieldersJumpAndThePlayEnds()
	{
		StartSeasonMatch();
		Match.GameManager m = Match.Instance.gameMgr;
		AnimTests.ForceHit(m, 40f, 5f, 364f);
		int exceptions = PlayerLoop.exceptionCount;
		Assert.True(PlayerLoop.RunUntil(() => !Pitch(m) && m.GetGameState() == Match.StateType.Control
			&& m.defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).CurAction == DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH, 600f), State());
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() != Match.StateType.Control, 40f), State());
		Assert.Equal(E_PLAYER_POSITION.ePP_CF, m.defenseAIMgr.CatchPlayerPosition);
		Assert.Equal(Match.HitResult.FlyOut, m.gameInfo.hitResult);
		Assert.Equal(1, m.gameInfo.outCount);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// In a played match (its catches real-time, by the fielders' catch motions) a runner on first and the AI
	// batter's drive into the left-center gap: the left fielder throws to the shortstop, the relay man, whose
	// catch ends (the base catch motion hands him on to his wait with the ball) and, the runner heading home,
	// he throws to the plate.
	[Fact]
	public void TheRelayMansCatchEndsAndHeThrowsHomeAsTheRunnerGoesThere()
	{
		int exceptions = PlayerLoop.exceptionCount;
		StartSeasonMatch();
		Match.GameManager m = Match.Instance.gameMgr;
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.PitchAndSteal && m.defenseTeam.isControl, 600f), State());
		m.playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, m.attackTeam.batters[(m.attackTeam.curBattingOrder + 8) % 9].playerID);
		m.gameInterface.OnReset();
		AnimTests.ForceHit(m, 15f, -25f, 404.3f);
		PlayerAIAttack runner = m.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
		DefenseAI relay = m.defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_SS);
		bool relayed = false, waited = false;
		float limit = Time.time + 60f;
		while (relay.CurAction != DEFENSE_ACTION.eDR_THROW_BALL && m.GetGameState() != Match.StateType.TurnEnd && Time.time < limit)
		{
			Pitch(m);
			relayed |= relay.CurAction == DEFENSE_ACTION.eDR_CATCH_THROW_BALL && relay.ActionBase == DEFENSE_ACTION_BASE.Relay;
			waited |= relayed && relay.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT;
			PlayerLoop.RunFrames(1);
		}
		Assert.True(relayed && waited, State());
		Assert.Equal(DEFENSE_ACTION.eDR_THROW_BALL, relay.CurAction);
		Assert.Equal(E_PLAYER_POSITION.ePP_C, m.defenseAIMgr.ThrowTargetPlayer);
		Assert.Equal(4, runner.targetBase);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// Auto throw off (the default), a fly to the user's right fielder: first's throw button, pressed before the
	// catch, waits for it, and the throw starts as his catch motion ends (its delay clip sets when). The re-throw of a
	// fielder left holding the ball took it mid-catch, at the start not yet set (float.MaxValue), and it never went.
	[Fact]
	public void AThrowPressedBeforeAFlyIsCaughtStartsWhenTheCatchEnds()
	{
		int exceptions = PlayerLoop.exceptionCount;
		StartSeasonMatch();
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoThrow, false);
		Match.GameManager m = Match.Instance.gameMgr;
		AnimTests.ForceHit(m, 35f, 20f, 300f);
		float limit = Time.time + 600f;
		while (!(m.defenseTeam.isControl && m.gameInfo.isHit) && Time.time < limit)
		{
			Pitch(m);
			PlayerLoop.RunFrames(1);
		}
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("button_Base1") != null, 2f), State());
		Click("button_Base1");
		Assert.False(m.defenseAIMgr.BallCatchDone);
		DefenseAI rf = m.defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_RF);
		Assert.True(PlayerLoop.RunUntil(() => m.defenseAIMgr.BallCatchDone, 20f), State());
		Assert.Equal(E_PLAYER_POSITION.ePP_RF, m.defenseAIMgr.CatchPlayerPosition);
		Assert.True(PlayerLoop.RunUntil(() => rf.CurAction == DEFENSE_ACTION.eDR_THROW_BALL, 1f), State());
		Assert.Equal(E_PLAYER_POSITION.ePP_1B, m.defenseAIMgr.ThrowTargetPlayer);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	static string State()
	{
		Match.GameManager m = Match.Instance.gameMgr;
		return m == null ? AppScene.sceneType.ToString() : string.Format("{0} {1} inning {2} {3} outs {4} balls {5} strikes {6} attack user {7} control {8} ai {9} defense control {10} ai {11}",
			m.curModuleType, m.GetGameState(), m.gameInfo.inning, m.gameInfo.inningType, m.gameInfo.outCount, m.gameInfo.ballCount, m.gameInfo.strikeCount,
			m.attackTeam.isUserTeam, m.attackTeam.isControl, m.attackTeam.isAI, m.defenseTeam.isControl, m.defenseTeam.isAI);
	}

	static int Sum(Match.TeamRecorder team, params BatterRecord.Type[] types)
	{
		int sum = 0;
		foreach (BatterRecord record in team.GetTeamRecord().batterRecords)
			foreach (BatterRecord.Type type in types)
				sum += record.GetRecord(type);
		return sum;
	}

	internal static string Label(Component ui, string name)
	{
		foreach (UILabel label in ui.GetComponentsInChildren<UILabel>())
			if (label.name == name) return label.text;
		return null;
	}
}

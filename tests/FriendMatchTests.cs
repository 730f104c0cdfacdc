using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The friendly match (지명 대전) between the test's own client and a friend's device beside it: the
// invitation from the friend list, its refusals, the accepted match joined by both on the match server.
public class FriendMatchTests : OnlineTest
{
	public FriendMatchTests() : base(typeof(FriendScene), typeof(VersusScene), typeof(GamePlayScene)) { }

	// A friend's device: a link of its own to the game server (or its match server) on which the
	// test signs the friend in and sends and reads the packets the friend's client would.
	internal sealed class FriendDevice : IDisposable
	{
		readonly TcpClient link;
		readonly GameServer.Session session;
		readonly ConcurrentQueue<Tuple<ushort, byte[]>> received = new ConcurrentQueue<Tuple<ushort, byte[]>>();

		public FriendDevice(int port)
		{
			link = new TcpClient("127.0.0.1", port);
			session = new GameServer.Session(link.GetStream());
			new Thread(() =>
			{
				ushort type; byte enc; byte[] body;
				try { while (session.Read(out type, out enc, out body)) received.Enqueue(Tuple.Create(type, body)); }
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		public void SignIn(string userID, string platformUID)
		{
			GameServer.BodyWriter w = new GameServer.BodyWriter().StrA(userID).StrA("token").StrA(platformUID).StrA("1.0.0").Byte(0);
			w.StrA("").StrA("model").StrA("127.0.0.1").Byte(0).Byte(1).Bool(false).Double(0).StrA("tblcrc32");
			Send((ushort)PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, w);
			Expect((ushort)PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN);
		}

		public void Send(ushort type, GameServer.BodyWriter body) { session.Send(type, body.ToArray()); }

		// The next packet of that type (those before it are passed over), the game's frames running meanwhile.
		public GameServer.BodyReader Expect(ushort type)
		{
			Tuple<ushort, byte[]> packet = null;
			Assert.True(PlayerLoop.RunUntil(() => received.TryDequeue(out packet) && packet.Item1 == type, 30f), "no " + type);
			return new GameServer.BodyReader(packet.Item2);
		}

		// The packets of that type come so far (the others passed over).
		public List<GameServer.BodyReader> Received(ushort type)
		{
			List<GameServer.BodyReader> bodies = new List<GameServer.BodyReader>();
			Tuple<ushort, byte[]> packet;
			while (received.TryDequeue(out packet))
				if (packet.Item1 == type) bodies.Add(new GameServer.BodyReader(packet.Item2));
			return bodies;
		}

		public void Dispose() { link.Close(); }
	}

	static bool isInviteBoxOpen { get { FriendMatchInviteBoxUI box = MainUI.GetUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI); return box != null && box.isActive; } }

	// The user signed in and the account of the other device's user its friend.
	GameServer.Account Befriend(string friendID, out GameServer.Account friend)
	{
		GameServer.Account me = Login();
		friend = server.GetAccount(friendID);
		me.friends.Add(friend);
		friend.friends.Add(me);
		return me;
	}

	static void OpenFriendList()
	{
		AppScene.Load(SceneType.FriendScene, 0);
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Friend_0") != null, 30f));
	}

	// The friend list's row of the friend, its lineup view and there the friendly match button.
	static void InviteFromFriendList()
	{
		Click("Friend_0");
		UnityEngine.Object.FindObjectOfType<FriendSceneUI>().OnClick_Confirm();
		Assert.True(PlayerLoop.RunUntil(() => UserLineupViewBoxUI.Refresh() != null, 30f));
		UserLineupViewBoxUI.Refresh().OnClickFriendSendVersus();
	}

	[Fact]
	public void AFriendIsAskedFromTheFriendListARefusalAndAFriendGoneAreToldTheInviter()
	{
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account friend;
		GameServer.Account me = Befriend("friend-device", out friend);

		using (FriendDevice device = new FriendDevice(server.Port))
		{
			device.SignIn("friend-device", "friend-uid");
			OpenFriendList();
			InviteFromFriendList();
			GameServer.BodyReader invite = device.Expect((ushort)PROTOCOL_TYPE.E_EXERCISE_INVITE);
			uint exerciseID = invite.UInt();
			Assert.Equal(me.teamName, invite.Str());
			Assert.True(PlayerLoop.RunUntil(() => isInviteBoxOpen, 10f));

			// The friend refuses: the inviter's box closes and it is told.
			device.Send((ushort)PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, new GameServer.BodyWriter().UInt(exerciseID));
			Assert.True(PlayerLoop.RunUntil(() => !isInviteBoxOpen && MessageUI.main != null && MessageUI.main.message == Manage.Utility.GetString(912230), 10f));

			// The friend list saw the friend connected, then the friend leaves before the button is pressed.
			UserLineupViewBoxUI.Refresh().Shuts();
			OpenFriendList();
			Assert.Contains(" on", GameObject.Find("Friend_0").GetComponent<UILabel>().text);
		}
		PlayerLoop.RunFor(1f);
		InviteFromFriendList();
		Assert.True(PlayerLoop.RunUntil(() => MessageUI.main.message == Manage.Utility.GetString(912208), 10f));
		Assert.False(isInviteBoxOpen);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The friend on the device asks this client, which accepts in its friend scene's box; both are told their side.
	void AcceptInvitation(FriendDevice device, out GameServer.Account host)
	{
		GameServer.Account me = Befriend("host-device", out host);
		AppScene.Load(SceneType.FriendScene, 0);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is FriendScene, 30f));
		device.SignIn("host-device", "host-uid");
		device.Send((ushort)PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND, new GameServer.BodyWriter().Int(me.userKey));
		Assert.Equal(GameServer.GameServer.EXERCISE_OK, device.Expect((ushort)PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND).Byte());
		FriendMatchAcceptBoxUI box = null;
		Assert.True(PlayerLoop.RunUntil(() => (box = MainUI.GetUI<FriendMatchAcceptBoxUI>(UI.FriendMatchAcceptBoxUI)) != null && box.isActive, 10f));
		Assert.Contains(Manage.Utility.GetStringFormat(912216, new object[] { host.teamName }), box.GetComponentsInChildren<UILabel>().Select(l => l.text));
		box.OnAccept();
		Assert.Equal(1, device.Expect((ushort)PROTOCOL_TYPE.E_EXERCISE_INFO).Byte());
	}

	// This client has taken the device's invitation and waits in the versus scene: joined on the match server, ready.
	VersusManager WaitForTheFriend(FriendDevice device)
	{
		VersusManager versus = Singleton<VersusManager>.Inst;
		versus.SetMatchStatus(Match.MatchStatus.Max);
		GameServer.Account host;
		AcceptInvitation(device, out host);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is VersusScene && versus.matchStatus == Match.MatchStatus.Ready, 30f));
		return versus;
	}

	// The wait is over: back in the friend scene, off the match server.
	static void AssertLeftTheWait(VersusManager versus)
	{
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is FriendScene, 30f));
		Assert.Equal(Versus.eStatus.None, versus.status);
		Assert.False(Singleton<Net.NetworkManager>.Inst.Connected(SERVER_TYPE.ASERVER));
	}

	[Fact]
	public void AFriendWhoQuitsBeforeJoiningTheMatchDropsItAndTheWaitingUserIsToldAndLeaves()
	{
		int exceptions = PlayerLoop.exceptionCount;
		VersusManager versus;
		using (FriendDevice device = new FriendDevice(server.Port))
			versus = WaitForTheFriend(device);
		AssertLeftTheWait(versus);
		Assert.Equal(Manage.Utility.GetString(912210), MessageUI.main.message);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	[Fact]
	public void TheBackKeyWhileWaitingForTheFriendTakesTheMatchBackAndTheFriendIsTold()
	{
		int exceptions = PlayerLoop.exceptionCount;
		using (FriendDevice device = new FriendDevice(server.Port))
		{
			VersusManager versus = WaitForTheFriend(device);
			AppMaster.OnBack();
			Assert.Equal(0, device.Expect((ushort)PROTOCOL_TYPE.E_VERSUS_CANCEL).Byte());
			AssertLeftTheWait(versus);
		}
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	static ushort ax(PROTOCOL_TYPE_AX t) { return (ushort)t; }

	// This client takes the invitation of the friend who asks (at home, on the match server device: the
	// match's host), both join the match and start it: this client's batter faces the host's pitcher first.
	// The play given is played, then the pause popup's exit leaves the match for the versus scene.
	void PlayTheHostsMatch(Action<FriendDevice, Match.GameManager> play)
	{
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account host;
		using (FriendDevice device = new FriendDevice(server.Port))
		{
			// This client waits in the versus scene for the friendly match and joins it (ready: its own join is answered,
			// so the match id is this match's, not the last one's).
			VersusManager versus = Singleton<VersusManager>.Inst;
			versus.SetMatchStatus(Match.MatchStatus.Max);
			AcceptInvitation(device, out host);
			Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is VersusScene && versus.status == Versus.eStatus.FriendlyWait && versus.matchStatus == Match.MatchStatus.Ready, 30f));
			Assert.Equal(Versus.eModeType.Friendly, versus.curModeType);

			using (FriendDevice match = new FriendDevice(server.MatchPort))
			{
				match.Send(ax(PROTOCOL_TYPE_AX.R_USER_JOIN), new GameServer.BodyWriter().UInt(versus.matchID).StrA("host-uid").StrA("1.0.0").Byte(0));
				Assert.Equal(0, match.Expect(ax(PROTOCOL_TYPE_AX.A_USER_JOIN)).Byte());
				match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.Ready));
				match.Send(ax(PROTOCOL_TYPE_AX.N_PLAYER_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchPlayerStatus.Play));
				match.Expect(ax(PROTOCOL_TYPE_AX.E_PLAYER_STATUS));
				match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.Start));

				Assert.True(PlayerLoop.RunUntil(() => Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 60f));
				Match.GameManager m = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.Network, m.curModuleType);
				Assert.False(m.gameInfo.mainClient);
				Assert.True(m.awayTeam.isControl && m.attackTeam == m.awayTeam);
				Assert.False(m.homeTeam.isControl || m.homeTeam.isAI);
				Assert.Equal(host.teamName, m.homeTeam.teamName);
				play(match, m);

				m.gameInterface.OnGameExit(Match.GameMode.Versus, m.curModuleType);
				Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is VersusScene, 30f));
			}
		}
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// The host's pitch, as its client works it out (the pitcher's first pitch type), at the zone's middle;
	// once this client's runners have answered it, the pitch starts for both.
	static void Pitch(FriendDevice match, Match.GameManager m)
	{
		Match.GameInfo g = m.gameInfo;
		g.pitchID = 0;
		m.OnSelectPitchType();
		GameServer.BodyWriter pitch = new GameServer.BodyWriter().Int(g.pitchID);
		foreach (float f in new[] { g.ballSpeed, g.ballMovement, g.releaseRate, g.throwForce, Match.Utility.strikeZoneCenter.x, Match.Utility.strikeZoneCenter.y })
			pitch.Int(System.BitConverter.SingleToInt32Bits(f));
		match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE), pitch.Byte((int)Match.PitchRelease.Normal).Byte((int)Match.BaseType.Max).Bool(false));
		match.Expect(ax(PROTOCOL_TYPE_AX.E_MATCH_THROW));
	}

	// The host's pitch, and this client's batter swings at it as it comes: the ball he meets leaves at
	// these angles and hit force.
	static void HitThePitch(FriendDevice match, Match.GameManager m, float lh, float lr, float force)
	{
		AnimTests.ForceHit(m, lh, lr, force);
		Pitch(match, m);
		Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.Throw && m.ballMgr.pitchRatio >= 0.69f, 10f));
		m.gameInterface.OnSwing(false);
	}

	// The friend who asked is at home and pitches first: its pitch, this client's batter judges it,
	// and the next pitch comes once both devices' play is over.
	[Fact]
	public void AnInvitationIsAcceptedInTheFriendSceneAndTheMatchIsPlayedByBothUsers()
	{
		PlayTheHostsMatch((match, m) =>
		{
			Match.GameInfo g = m.gameInfo;
			Pitch(match, m);

			// This client's batter takes it and judges it; it waits for the host's play to be over too.
			Match.HitResult called = (Match.HitResult)match.Expect(ax(PROTOCOL_TYPE_AX.E_MATCH_THROWEND)).Byte();
			Assert.True(PlayerLoop.RunUntil(() => g.matchStatus == Match.MatchStatus.InPlayEnd, 30f));
			Assert.Equal(called == Match.HitResult.Strike ? 1 : 0, g.strikeCount);
			Assert.Equal(1, g.strikeCount + g.ballCount);
			Assert.False(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.PitchAndSteal, 2f));
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.InPlayEnd));
			Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.PitchAndSteal, 10f));
		});
	}

	// This client's batter hits into the gap and its auto running takes him on past first (no fielder
	// of the host's moves). Each leg goes to the host's device, whose report of the base reached is
	// what the server counts: after the at-bat this client keeps its runners as the server does.
	[Fact]
	public void TheBattersRunPastFirstGoesToThePitchersDeviceAndBothKeepTheServersBases()
	{
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, true);
		try
		{
			PlayTheHostsMatch((match, m) =>
			{
				HitThePitch(match, m, 10f, -30f, 380f);
				Assert.True(PlayerLoop.RunUntil(() => m.gameInfo.matchStatus == Match.MatchStatus.TurnEnd, 60f));

				int reached = 1;
				foreach (GameServer.BodyReader run in match.Received(ax(PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE)))
					if (run.Byte() == 0)
						reached = run.Byte() - (int)E_RUN_STATE.RunTo1B + 1;
				match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH), new GameServer.BodyWriter().Byte(0).Byte((int)E_RUN_STATE.RunTo1B + reached - 1).Byte(reached));
				match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.TurnEnd));
				Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.BatterAdmission, 30f));
				for (int b = 1; b <= 3; b++)
					Assert.Equal(b == reached, m.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + b - 1) != null);
				Assert.Equal(reached == 4 ? 1 : 0, m.gameInfo.awayScore);
			});
		}
		finally { GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, false); }
	}

	// This client's batter hits a home run. The host's fielders are the host's: this client plays it out till the
	// ball is dead (HomeRun) before it ends its play, and the host's device's end of the at-bat, which comes at once
	// (this client's frames take their time now), brings the server's score and the next batter.
	[Fact]
	public void AHomeRunIsPlayedOutBeforeThePlaysEndAndTheScoreBringsTheNextBatter()
	{
		PlayTheHostsMatch((match, m) =>
		{
			int batter = m.attackTeam.curBatter.playerID;
			HitThePitch(match, m, 28f, 0f, 404.3f);
			Assert.True(PlayerLoop.RunUntil(() => m.gameInfo.matchStatus == Match.MatchStatus.TurnEnd, 60f));
			PlayerLoop.minFrameMilliseconds = 20;
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_SITUATION), new GameServer.BodyWriter().Byte(1).Int(batter).Byte(1).Byte(0).Byte((int)Match.GameSituationType.HR).Int(0).Byte(0));
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.TurnEnd));
			Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.BatterAdmission, 30f));
			Assert.Equal(1, m.gameInfo.awayScore);
			Assert.NotEqual(batter, m.attackTeam.curBatter.playerID);
		});
	}

	// This client's batter hits into the field; the host's device counts him on second (its base reach, its
	// batter's result) and ends the at-bat. A step ahead, it pitches to the next batter while this client still
	// shows his admission: the pitch starts here past the pitch's wait (PitchAndSteal), clean (no swing of the
	// last at-bat, the ball back in the pitcher's hand), with the runner as the server counts him, and the batter
	// takes it and judges it, as the host waits for.
	[Fact]
	public void APitchFromTheDeviceAheadAfterAPlayInTheFieldStartsCleanWithTheServersRunners()
	{
		PlayTheHostsMatch((match, m) =>
		{
			Match.GameInfo g = m.gameInfo;
			int batter = m.attackTeam.curBatter.playerID;
			HitThePitch(match, m, 10f, -30f, 380f);
			Assert.True(PlayerLoop.RunUntil(() => g.matchStatus == Match.MatchStatus.TurnEnd, 60f));
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH), new GameServer.BodyWriter().Byte(0).Byte((int)E_RUN_STATE.RunTo2B).Byte(2));
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_SITUATION), new GameServer.BodyWriter().Byte(1).Int(batter).Byte(1).Byte(0).Byte((int)Match.GameSituationType.HIT_2B).Int(0).Byte(0));
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.TurnEnd));
			Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.BatterAdmission, 30f));

			// The host's pitch comes while this client's frames still show the admission (they take their time now).
			PlayerLoop.minFrameMilliseconds = 20;
			Pitch(match, m);
			match.Expect(ax(PROTOCOL_TYPE_AX.E_MATCH_THROWEND));
			Assert.False(g.isHit);
			Assert.Equal(1, g.strikeCount + g.ballCount);
			Assert.Null(m.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
			Assert.Equal(batter, m.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B).playerID);
		});
	}

	// The host's device ends the at-bat after this client's batter took a pitch and, a step ahead, pitches to the
	// next batter while this client still shows the at-bat's end: the pitch goes to the next batter in the order.
	[Fact]
	public void APitchFromTheDeviceAheadAtTheAtBatsEndGoesToTheNextBatter()
	{
		PlayTheHostsMatch((match, m) =>
		{
			int batter = m.attackTeam.curBatter.playerID;
			Pitch(match, m);
			match.Expect(ax(PROTOCOL_TYPE_AX.E_MATCH_THROWEND));
			match.Send(ax(PROTOCOL_TYPE_AX.N_MATCH_STATUS), new GameServer.BodyWriter().Byte((int)Match.MatchStatus.TurnEnd));
			Assert.True(PlayerLoop.RunUntil(() => m.GetGameState() == Match.StateType.TurnEnd, 30f));

			PlayerLoop.minFrameMilliseconds = 20;
			Pitch(match, m);
			Assert.NotEqual(batter, m.attackTeam.curBatter.playerID);
			Assert.Equal(m.attackTeam.curBatter.playerID, m.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER).playerID);
		});
	}

	// This client's batter lifts a foul fly that a fielder catches. The host's fielders are the host's, and its
	// device ends the at-bat on its catch: this client waits for its own catch too and ends its play with the out
	// counted, so that both devices change halves on the same out.
	[Fact]
	public void AFoulFlyIsPlayedOutTillItIsCaughtAndItsOutCounted()
	{
		PlayTheHostsMatch((match, m) =>
		{
			HitThePitch(match, m, 60f, -48f, 250f);
			Assert.True(PlayerLoop.RunUntil(() => m.gameInfo.matchStatus == Match.MatchStatus.TurnEnd || m.gameInfo.matchStatus == Match.MatchStatus.InPlayEnd, 60f));
			Assert.Equal(Match.MatchStatus.TurnEnd, m.gameInfo.matchStatus);
			Assert.Equal(1, m.gameInfo.outCount);
		});
	}
}

using System;
using System.IO;
using Gong.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The friend, homerun mode and option scenes from a login through the game's own code, against
// the game server stand-in.
[Collection("PlayerLoop")]
public class ScenesTests : OnlineTest
{
	public ScenesTests() : base(typeof(FriendScene), typeof(HomerunScene), typeof(OptionScene), typeof(GamePlayScene)) { }

	// 친구: another team's request waits in the friend scene reached from the main menu's friend
	// button; confirming it makes both teams friends, and the friend list shows it.
	[Fact]
	public void MainMenuFriendButtonListsARequestThatIsConfirmedIntoAFriend()
	{
		GameServer.Account other = server.GetAccount("friend-other");
		GameServer.Account me = Login();
		Assert.Equal(GameServer.GameServer.FRIEND_OK, server.FriendRequest(other, me));

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Friend();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is FriendScene, 30f));
		FriendScene scene = (FriendScene)AppScene.scene;
		Assert.True(PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_FRIEND_LIST), 30f));
		Assert.Equal(other.teamName, Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond)[0].friendName);

		scene.sceneUI.OnClick_Respond();
		Click("Friend_0");
		scene.sceneUI.OnClick_Confirm();
		Assert.True(PlayerLoop.RunUntil(() => Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).Count == 1, 30f));
		Assert.Contains(other, me.friends);
		Assert.Contains(me, other.friends);
		Assert.Equal(0, Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond).Count);

		scene.sceneUI.OnClick_Accept();
		Assert.Equal(other.teamName + " off", GameObject.Find("Friend_0").GetComponent<UILabel>().text);
	}

	// 홈런 모드: the mode's info and free tickets are shown; a start takes a ticket and plays the
	// game set in the match scene by the mode's rule (the start countdown, then ball after ball to the
	// user's batter, who swings at each as the README times it, until the derby clock runs out; the
	// record screen counts the home runs, consecutive ones make a combo), and back in the homerun scene
	// its end is sent and recorded.
	[Fact]
	public void HomerunGameSetStartsOnATicketAndItsEndIsRecorded()
	{
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account me = Login();
		AppScene.Load(SceneType.HomerunScene, (int)HomerunManager.MenuType.FindFriend);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is HomerunScene && !Packet.IsLock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET), 30f));
		HomerunManager mgr = Singleton<HomerunManager>.Inst;
		Assert.Equal(GameServer.GameServer.HR_FREE_TICKETS, mgr.GetBaseInfo().freeTicketCount);

		GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, true);	// zone batting, a new user's setting
		((HomerunScene)AppScene.scene).OnClickStart();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.GamePlayScene && Match.Instance.gameMgr != null, 30f));
		Assert.Equal(GameServer.GameServer.HR_FREE_TICKETS - 1, me.hrFreeTickets);
		Assert.True(me.hrPlaying);
		UnityEngine.Random.InitState(6);

		Match.HRDerbyPlayerEx hrPlayer = Match.Instance.dataMgr.hrDerby.GetPlayerRound().GetUserPlayer();
		float clock = hrPlayer.remainTime;
		int pitches = 0, met = 0, hits = 0;
		float shown = 0f;
		Match.StateType last = Match.StateType.None;
		float limit = Time.time + 600f;
		while (!(AppScene.scene is HomerunScene) && Time.time < limit)
		{
			Match.GameManager m = Match.Instance.gameMgr;
			if (m != null && m.GetGameState() != last)
			{
				last = m.GetGameState();
				Assert.NotEqual(Match.StateType.ChangeInning, last);
				if (last == Match.StateType.ThrowStart)
				{
					++pitches;
					shown = Time.time;
					// the record screen took the set's home runs in before this ball (at its PitchAndSteal)
					Assert.Equal(hrPlayer.totalCount.ToString(), MatchPlayTests.Label(UnityEngine.Object.FindObjectOfType<GameHRModeRecordUI>(), "label_HRCount"));
				}
				if (last == Match.StateType.TurnEnd && m.gameInfo.isHit) ++met;
				if (last == Match.StateType.TurnEnd && m.gameInfo.hitResult == Match.HitResult.Homerun) ++hits;
				Assert.True(hrPlayer.remainTime <= clock);
				clock = hrPlayer.remainTime;
			}
			// The swing as the README times it: 2 s after the swing button shows (it meets the fastball and the P3).
			if (m != null && m.GetGameState() == Match.StateType.Throw && !m.gameInfo.isSwing && Time.time - shown >= 2f - 0.01f)
			{
				MatchControlButtonItem swing = UnityEngine.Object.FindObjectOfType<MatchBatterUI>().button_Swing;
				swing.SendMessage("OnPress", true);
				swing.SendMessage("OnPress", false);
			}
			PlayerLoop.RunFrames(1);
		}
		// The clock ran out after some balls; the set's record (the balls' points, home runs and
		// combos) was sent at the end and is the account's best.
		Assert.True(AppScene.scene is HomerunScene);
		Assert.Equal(0f, hrPlayer.remainTime);
		Assert.True(5 < pitches);
		Assert.True(pitches < 2 * met);
		Assert.True(0 < hits);
		Assert.Equal(hits, hrPlayer.totalCount);
		Assert.True(1 < hrPlayer.maxCombo);
		Assert.Equal(hrPlayer.totalCount, HomerunScene.recordHomerun);
		Assert.Equal(hrPlayer.curPoint, HomerunScene.recordPoint);
		Assert.True(PlayerLoop.RunUntil(() => !me.hrPlaying && !Packet.IsLock(PROTOCOL_TYPE.R_HOMERUNMODE_END), 30f));
		Assert.Equal(HomerunScene.recordPoint, me.hrBestPoint);
		Assert.Equal(HomerunScene.recordHomerun, me.hrBestHomerun);
		Assert.Equal(me.hrBestPoint, mgr.GetResult().totalPoint);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// 설정: the main menu's option button reaches the option scene; a switch turned there is kept in
	// GameSetting, and back returns to the main menu.
	[Fact]
	public void OptionSceneKeepsATurnedSwitchAndGoesBackToTheMainMenu()
	{
		Login();
		((MainMenuScene)AppScene.scene).OnOption();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is OptionScene, 30f));
		PlayerLoop.RunFrames(2);

		UIToggle vibrate = Array.Find(UnityEngine.Object.FindObjectsOfType<UIToggle>(), x => x.name == "toggle_Vibrate");
		bool value = !GameSetting.IsVibrate;
		vibrate.value = value;
		Assert.Equal(value, GameSetting.IsVibrate);
		Assert.Equal(value ? 1 : 0, PlayerPrefs.GetInt(SettingType.Vivrate.ToString()));

		Assert.True(AppScene.scene.OnBack());
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
	}
}

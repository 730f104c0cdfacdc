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
	// game set in the match scene, and back in the homerun scene its end is sent and recorded.
	[Fact]
	public void HomerunGameSetStartsOnATicketAndItsEndIsRecorded()
	{
		GameServer.Account me = Login();
		AppScene.Load(SceneType.HomerunScene, (int)HomerunManager.MenuType.FindFriend);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is HomerunScene && !Packet.IsLock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET), 30f));
		HomerunManager mgr = Singleton<HomerunManager>.Inst;
		Assert.Equal(GameServer.GameServer.HR_FREE_TICKETS, mgr.GetBaseInfo().freeTicketCount);

		((HomerunScene)AppScene.scene).OnClickStart();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.GamePlayScene, 30f));
		Assert.Equal(GameServer.GameServer.HR_FREE_TICKETS - 1, me.hrFreeTickets);
		Assert.True(me.hrPlaying);

		// 공마다 경기가 알리는 기록이 모이고, 경기 씬의 나가기(GamePlayScene.Exit 가 하듯 AppScene.Back)로
		// 홈런 모드 씬의 결과로 돌아간다
		Match.GameKeeper.OnSend_N_HOMERUNMODE_DATA(100, true, 1, 120);
		Match.GameKeeper.OnSend_N_HOMERUNMODE_DATA(200, true, 2, 130);
		Assert.True(AppScene.Back());
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is HomerunScene && !me.hrPlaying && !Packet.IsLock(PROTOCOL_TYPE.R_HOMERUNMODE_END), 30f));
		Assert.Equal(300, me.hrBestPoint);
		Assert.Equal(2, me.hrBestHomerun);
		Assert.Equal(2, me.hrBestCombo);
		Assert.Equal(me.hrBestPoint, mgr.GetResult().totalPoint);
		Assert.True(PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO), 30f));
		Assert.Equal(me.teamName, Assert.Single(mgr.GetRankInfo().users).playerName);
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

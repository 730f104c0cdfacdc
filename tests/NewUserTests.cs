using UnityEngine;
using Xunit;

// A new user's path, from a guest's first sign-in on a server that holds no account of it: team
// choice, the in-game tutorial match with the chosen team, the name step, the team's creation, the
// main menu with the tutorial prompt; the same guest's next sign-in goes straight to the main menu.
public class NewUserTests : OnlineTest
{
	public NewUserTests() : base(typeof(TeamCreateScene), typeof(GamePlayScene)) { server.NewUsers = true; }

	public override void Dispose()
	{
		MatchPlayTests.SetPlayOptions(false);
		base.Dispose();
	}

	[Fact]
	public void ANewGuestPlaysTheTutorialWithTheChosenTeamNamesItAndReachesTheMainMenu()
	{
		int exceptions = PlayerLoop.exceptionCount;
		SignIn().OnClick_EnterGame();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is TeamCreateScene, 30f));
		Assert.Equal(TeamCreateScene.Step.SelectTeam, ((TeamCreateScene)AppScene.scene).step);

		// The chosen team plays the tutorial match at home to its end, which leads to the name step.
		MatchPlayTests.SetPlayOptions(true);
		Click("button_Team2");
		Assert.True(PlayerLoop.RunUntil(() => Match.Instance.gameMgr?.curModuleType == Match.PlayModuleType.Tutorial, 30f));
		Random.InitState(4);		// the same match each run
		Match.GameManager m = Match.Instance.gameMgr;
		Assert.Equal(2, m.homeTeam.teamNo);
		bool ended = false;
		for (float limit = Time.time + 3600f; AppScene.scene is GamePlayScene && Time.time < limit; PlayerLoop.RunFrames(1))
		{
			MatchPlayTests.Pitch(m);
			ended |= m.GetGameState() == Match.StateType.GameEnd;
		}
		Assert.True(ended);
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is TeamCreateScene, 30f));
		TeamCreateScene scene = (TeamCreateScene)AppScene.scene;
		Assert.Equal(TeamCreateScene.Step.TeamName, scene.step);

		// An empty name is refused before it is sent; a good one is checked and the team created.
		UIInput input = GameObject.Find("input_TeamName").GetComponent<UIInput>();
		input.value = "";
		Click("button_Check");
		Assert.Equal("NG", GameObject.Find("label_Result").GetComponent<UILabel>().text);
		input.value = "Seoul Comets";
		Click("button_Check");
		Assert.True(PlayerLoop.RunUntil(() => scene.checkedName == "Seoul Comets", 30f));
		Click("button_Create");
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MainMenuScene, 30f));
		Assert.Equal("Seoul Comets", MatchPlayTests.Label(MainUI.GetUI<MainMenuSceneUI>(UI.MainMenuScene), "label_TeamName"));
		GameServer.Account account = server.GetAccount(Gong.Platform.GPSDK.getUser().platformUID);
		Assert.Equal(2, account.teamNo);
		Assert.False(Singleton<UserBase>.Inst.isNewbie);
		// The tutorial prompt, once.
		Assert.True(MessageBoxUI.main.isActive);
		Assert.Equal("992005", GameObjectUtil.FindChildComponentByName<UILabel>(MessageBoxUI.main.transform, "Message").text);
		MessageBoxUI.Close();
		Assert.False(Singleton<TutorialManager>.Inst.bCreate);

		// The same guest signs in again: straight to the main menu, no prompt.
		Login();
		Assert.Equal("Seoul Comets", Singleton<UserBase>.Inst.TeamName);
		Assert.False(MessageBoxUI.main.isActive);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}
}

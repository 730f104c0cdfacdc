/// <summary>
/// Every scene of the app. The name of each value is the name of its Unity scene, which
/// AppScene.Load hands to SceneManager.LoadScene.
/// </summary>
public enum SceneType
{
	None = -1,

	LoginScene = 0,
	BreakScene,
	MainMenuScene,
	OptionScene,
	GameModeScene,
	GamePlayScene,
	TeamCreateScene,
	TeamManageScene,
	PlayerRecruitScene,
	MissionScene,
	MailBoxScene,
	FriendScene,
	RouletteScene,
	ClubScene,
	SeasonScene,
	VersusScene,
	TurnVersusScene,
	HomerunScene,

	Max
}

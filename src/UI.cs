/// <summary>
/// The screens and boxes that MainUI holds, one slot each. Scene screens come first, then the
/// top and bottom bars, the boxes, and last the system boxes that lie over everything.
/// </summary>
public enum UI
{
	// Scene
	LoginScene = 0,
	BreakScene,
	MainMenuScene,
	GameModeScene,
	TurnVersusScene,
	MissionScene,
	RouletteScene,
	SeasonScene,

	// Common
	MainTopUI,
	MainBottomUI,

	// Box
	PlayerDetailBoxUI,
	UserLineupViewBox,
	AuctionLineupViewBox,
	AuctionRegistBoxUI,
	AuctionRecruitRegistPopupUI,
	PlayerRecruitCommonPopupUI,
	PlayerTradePopupUI,
	MatchTeamBox,
	SeasonProgressBoxUI,
	SeasonCreateConfirmBoxUI,
	SeasonAwardBoxUI,
	SeasonAllStarTeamPreviewBoxUI,
	SeasonMatchMissionBoxUI,
	SeasonMatchResultRecordBoxUI,
	SeasonMatchOtherRecordBoxUI,
	SeasonMatchResultMVPBoxUI,
	SeasonLineupViewBoxUI,
	PlayerRecharterBoxUI,
	ClubInfomationBoxUI,
	ClubCommunityBoxUI,
	CollectionDetailBoxUI,
	MissionPackageBoxUI,
	ItemExchangeBoxUI,
	DirectChargeEventBox,
	VersusWeeklyRewardBox,
	VersusGrade,
	TurnVersusGradeResultBoxUI,
	TurnVersusGradeInfoBoxUI,
	TurnVersusHistoryBoxUI,
	VersusLineupViewBoxUI,
	ClubEnterBoxUI,
	FriendMatchAcceptBoxUI,
	EventPopupUI,
	ShopProductUI,
	ShopPopUp,
	AutoPlayUI,
	TutorialUI,
	DailyCheckBox,
	HallofFameRankingBox,
	HallofFameRewardBox,
	PackagePlayerListBoxUI,
	MonthlyPassBoxUI,
	SpacialProductUI,
	NewUserPakageBoxUI,
	ReturnUserPakageBoxUI,
	ShopOptionProductBoxUI,
	ChainGoodsBoxUI,
	ClubBuffBoxUI,
	FriendMatchInviteBoxUI,
	MissionPackagePurchaseBoxUI,
	EffectCardDraft,
	EffectItemOpen,

	// System
	MessageItemBox,
	MessageItemBoxEx,
	MessageLogoBox,
	MessageBoxUI,
	MessageUI,
	WaitingUI,

	Max
}

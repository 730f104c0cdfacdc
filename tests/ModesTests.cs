using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests
{
	// 업적 보상: a tier pays once progress reaches its condition, and five cleared tiers close it.
	[Fact]
	public void AchievementTierIsRewardAtItsConditionProgressBelowAndCompleteAfterFiveTiers()
	{
		MissionAchievementData row = new MissionAchievementData();
		row.UID = 7;
		row.nMission_Condition = new int[] { 10, 20, 30, 40, 50 };

		AchievementData achieve = new AchievementData(row);
		AchievementManager mgr = new AchievementManager();

		achieve.nClearLevel = 1;
		achieve.nProgress = 19;
		mgr.ApplyAchievementData(achieve);
		Assert.Equal(AchievementState.Progress, achieve.state);

		achieve.nProgress = 20;
		mgr.ApplyAchievementData(achieve);
		Assert.Equal(AchievementState.Reward, achieve.state);

		achieve.nClearLevel = 5;
		mgr.ApplyAchievementData(achieve);
		Assert.Equal(AchievementState.Complete, achieve.state);
	}
}

[Collection("PlayerLoop")]
public class MainMenuTests
{
	// 메인 메뉴: the menu's Mission button leads to the mission scene, which opens on its daily
	// missions; its tab moves on to the hall of fame and shows the hall of fame screen.
	[Fact]
	public void MainMenuMissionButtonReachesCollectionsAndHallOfFame()
	{
		PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		PlayerLoop.AddScene("MainMenuScene", typeof(MainMenuScene));
		PlayerLoop.AddScene("MissionScene", typeof(MissionScene));

		AppScene.Load(SceneType.MainMenuScene, true);
		PlayerLoop.RunFrames(3);
		MainMenuScene menu = Assert.IsType<MainMenuScene>(AppScene.scene);

		menu.sceneUI.OnClick_Mission();
		PlayerLoop.RunFrames(3);
		MissionScene mission = Assert.IsType<MissionScene>(AppScene.scene);
		Assert.Equal(MissionSubScene.Type.Mission, mission.currentType);

		mission.sceneUI.OnClick_HallofFame();
		Assert.Equal(MissionSubScene.Type.HallofFame, mission.currentType);
		Assert.True(mission.sceneUI.IsActive((int)MissionSubScene.Type.HallofFame));
		Assert.Equal((int)MissionSubScene.Type.HallofFame, Singleton<AppScene>.Inst.subSceneType);

		// 메인 메뉴로 (history cleared, as the next test may go back through it)
		AppScene.Load(SceneType.MainMenuScene, true);
		PlayerLoop.RunFrames(2);
		Assert.Equal(0, AppScene.historyCount);
	}
}

// The modes through the game's code against the server stand-in, from a guest's login.
public class OnlineModesTests : OnlineTest
{
	public OnlineModesTests() : base(typeof(MissionScene), typeof(RouletteScene), typeof(MailBoxScene), typeof(GameModeScene)) { }

	// 룰렛: the menu's roulette button opens the board the server holds; the screen's gold spin uses
	// the free spin, the server pays the slot it drew, and the gold the client shows is the server's;
	// the spin completes the roulette's daily mission, whose event marks the missions.
	[Fact]
	public void FreeGoldSpinCreditsTheServersRewardToTheMoneyShown()
	{
		GameServer.Account account = Login();
		long gold = account.point;
		Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.DailyMission, 0);

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Roulette();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is RouletteScene && GameObject.Find("MainUI/RouletteSceneUI/label_GoldBoard").GetComponent<UILabel>().text != "", 30f));
		Assert.Equal(1, Singleton<RouletteManager>.Inst.freeRouletteCount);

		((RouletteScene)AppScene.scene).sceneUI.OnClick_SpinGold();
		Assert.True(PlayerLoop.RunUntil(() => Singleton<RouletteManager>.Inst.freeRouletteCount == 0, 30f));
		PlayerLoop.RunFrames(1);
		Assert.True(account.point > gold);
		Assert.Equal(Manage.Utility.GetMoneyText(account.point), GameObject.Find("MainUI/MainTopUI/label_Gold").GetComponent<UILabel>().text);
		Assert.Equal(Manage.Utility.GetItemName(GameServer.GameServer.ITEM_GOLD, (int)(account.point - gold), true), GameObject.Find("MainUI/RouletteSceneUI/label_Result").GetComponent<UILabel>().text);
		Assert.Equal(1, Singleton<NoticeMarkManager>.Inst.GetNotiData(NoticeType.DailyMission));
	}

	// 명예의 전당: the mission scene's hall of fame tab lists the server's top records, and the week's
	// reward event (the guest is first in both record kinds) opens the reward box; a record's row
	// opens this week's ranking of its kind as the server holds it (the guest's team and gold).
	[Fact]
	public void HallOfFameRecordOpensTheServersRanking()
	{
		GameServer.Account account = Login();

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Mission();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MissionScene, 30f));
		((MissionScene)AppScene.scene).sceneUI.OnClick_HallofFame();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("HallofFameRecord_0") != null, 30f));
		HallofFameRewardBox reward = MainUI.GetUI<HallofFameRewardBox>(UI.HallofFameRewardBox);
		Assert.True(reward != null && reward.isActive);
		Assert.Equal(2, reward.GetComponentsInChildren<HallofFameRankingBoxRewardItem>().Length);
		reward.OnClick_Close();

		GameObject.Find("HallofFameRecord_0").SendMessage("OnClick");
		HallofFameRankingBox box = null;
		Assert.True(PlayerLoop.RunUntil(() => (box = MainUI.GetUI<HallofFameRankingBox>(UI.HallofFameRankingBox)) != null && box.isActive, 30f));
		Assert.Equal(HallofFameManager.TYPE.WEEKLY, box.type);
		Assert.Equal(GameServer.GameServer.HOF_RECORD_POINT, box.subType);
		HallofFameRankingBoxItem row = box.GetComponentInChildren<HallofFameRankingBoxItem>();
		System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
		foreach (UILabel label in row.GetComponentsInChildren<UILabel>())
			shown.Add(label.text);
		Assert.Contains(account.teamName, shown);
		Assert.Contains(Manage.Utility.GetMoneyText(account.point), shown);
	}

	// 일일 미션: the menu's Mission button opens today's missions as the server holds them; the login
	// mission is complete, its row's reward button takes its reward, and the gold the client shows
	// is the server's.
	[Fact]
	public void DailyMissionRewardIsTakenFromItsRow()
	{
		GameServer.Account account = Login();
		long gold = account.point;

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Mission();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MissionDaily_2") != null, 30f));
		MissionDailyData login = Singleton<MissionDailyManager>.Inst.GetMissionDailyData(1);
		Assert.True(login.isComplete);

		Transform row = GameObject.Find("MissionDaily_0").transform;
		EventDelegate.Execute(row.Find("button_Reward").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => login.isReward, 30f));
		PlayerLoop.RunFrames(1);
		Assert.Equal(gold + 1000, account.point);
		Assert.Equal(Manage.Utility.GetMoneyText(account.point), GameObject.Find("MainUI/MainTopUI/label_Gold").GetComponent<UILabel>().text);
		Assert.False(GameObject.Find("MissionDaily_2").transform.Find("button_Reward").gameObject.activeSelf);
	}

	// 상점: the menu's Shop button opens the charge shop, whose cash goods the server lists from
	// ChargeTBL; the row's buy button starts the market purchase, which billing refuses as unpaid.
	[Fact]
	public void ShopListsTheServersCashGoodsAndItsPurchaseIsRefusedAsUnpaid()
	{
		GameServer.Account account = Login();
		long cash = account.cash;

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Shop();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Goods_0") != null, 30f));
		Transform row = GameObject.Find("Goods_0").transform;
		EventDelegate.Execute(row.Find("button_Buy").GetComponent<UIButton>().onClick);
		Assert.Equal(1, PurchaseManager.purchasing.chargeID);

		Assert.True(PlayerLoop.RunUntil(() => PurchaseManager.purchasing == null, 30f));
		Assert.Equal(Gong.Platform.GPConstants.EBillingState.EBILLING_FAILED, PurchaseManager.lastState);
		Assert.Equal(cash, account.cash);
		ShopPopUp.main.OnClose();
	}

	// 골드 상점: the charge shop's gold tab lists the server's goods, each option a GoodsPriceUI slot
	// (currency icon, discount); the picked option is bought with R_SHOP_BUY, the gold shown drops
	// by its price and the item is held. A goods an account may buy once shows sold out after it, and
	// buying it again is refused and changes nothing.
	[Fact]
	public void GoldShopGoodsAreBoughtWithGoldAndALimitedOneIsSoldOutAfter()
	{
		GameServer.Account account = Login();
		long gold = account.point;
		int stones = account.items.Where(x => x.itemID == 42100001).Sum(x => x.count);
		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Shop();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Goods_0") != null, 30f));
		EventDelegate.Execute(GameObject.Find("MainUI/ShopPopUp/button_Tabs[1]").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Goods_1") != null, 30f));

		Element_PriceSlot[] options = GameObject.Find("Goods_0").GetComponentsInChildren<Element_PriceSlot>();
		GoodsPriceUI price = options[1].GetComponentInChildren<GoodsPriceUI>();
		Assert.Equal("CASH_GOLD_001", price.transform.Find("sprite_BuyIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("6,000", price.transform.Find("label_BeforePrice").GetComponent<UILabel>().text);
		options[1].OnClickSlot();
		EventDelegate.Execute(GameObject.Find("Goods_0").transform.Find("button_Buy").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => account.point == gold - 5000, 30f));
		// the server takes the gold before its answer reaches the client: wait for the answer's top bar
		PlayerLoop.RunUntil(() => GameObject.Find("MainUI/MainTopUI/label_Gold").GetComponent<UILabel>().text == Manage.Utility.GetMoneyText(gold - 5000), 5f);
		Assert.Equal(Manage.Utility.GetMoneyText(gold - 5000), GameObject.Find("MainUI/MainTopUI/label_Gold").GetComponent<UILabel>().text);
		Assert.Equal(stones + 6, Singleton<ItemManager>.Inst.GetItemByItemID(42100001).nStackCount);

		Transform limited = GameObject.Find("Goods_1").transform;
		EventDelegate.Execute(limited.Find("button_Buy").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => account.point == gold - 8000, 30f));
		PlayerLoop.RunUntil(() => GameObject.Find("Goods_1")?.GetComponentInChildren<GoodsPriceUI>()?.transform.Find("label_Notice")?.GetComponent<UILabel>()?.text == Manage.Utility.GetString(936328), 5f);
		Assert.Equal(Manage.Utility.GetString(936328), GameObject.Find("Goods_1").GetComponentInChildren<GoodsPriceUI>().transform.Find("label_Notice").GetComponent<UILabel>().text);
		EventDelegate.Execute(GameObject.Find("Goods_1").transform.Find("button_Buy").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainUI/MessageUI/label_Message")?.GetComponent<UILabel>().text == Manage.Utility.GetString(936348), 30f));
		Assert.Equal(gold - 8000, account.point);
		ShopPopUp.main.OnClose();
	}

	// 메인 메뉴: the server's game info holds an event, a banner and the account's monthly pass: the
	// menu shows the pass's time and the event's title (the text banner, which leads to the game
	// modes), the event popup lists the event, and the game mode screen opens the banner.
	[Fact]
	public void MainMenuShowsTheMonthlyPassAndTheEventWhoseBannerLeadsToTheGameModes()
	{
		Login();
		MainMenuSceneUI menu = ((MainMenuScene)AppScene.scene).sceneUI;
		Assert.StartsWith("29.23:", GameObject.Find("MainUI/MainMenuSceneUI/label_MonthlyTime").GetComponent<UILabel>().text);
		string title = GameObject.Find("MainUI/MainMenuSceneUI/label_EventTitle").GetComponent<UILabel>().text;
		Assert.NotEqual(string.Empty, title);

		menu.OnClick_EventPopup();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainUI/EventPopupUI/label_Title") != null, 30f));
		Assert.Equal(title, GameObject.Find("MainUI/EventPopupUI/label_Title").GetComponent<UILabel>().text);

		menu.OnClick_Banner();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is GameModeScene, 30f));
		Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<DirectChargeEventBoxUI>() != null, 30f));
	}

	// 컬렉션 보상: the collection tab's first theme (its five cards held) opens its detail box, whose
	// reward button takes the reward once; the reward comes as a mail that the mail box lists.
	[Fact]
	public void CollectionRewardIsTakenFromItsDetailBoxAndComesAsAMail()
	{
		Login();
		int exceptions = PlayerLoop.exceptionCount;
		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Mission();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MissionScene, 30f));
		((MissionScene)AppScene.scene).sceneUI.OnClick_Collection();
		PlayerLoop.RunFrames(1);

		CollectionThemaItem thema = UnityEngine.Object.FindObjectsOfType<CollectionThemaItem>()[0];
		thema.OnClickItem();
		CollectionData data = Singleton<CollectionManager>.Inst.GetMyCollectionInfo(1001);
		Assert.Equal(CollectionSeriesData.State.NeedReward, data.State);
		MainUI.GetUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI).OnReward();
		Assert.True(PlayerLoop.RunUntil(() => data.State == CollectionSeriesData.State.Complete, 30f));

		AppScene.Load(SceneType.MailBoxScene, 0);
		MailScene mail = null;
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MailBoxScene && (mail = ((MailBoxScene)AppScene.scene).sceneMgr.Find(MailBoxSubScene.Type.Mail) as MailScene) != null && mail.mails.Count == 3, 30f));
		Assert.Equal(data.GetBasicInfo().RewardItemID, mail.mails[2].nItemUID);
		Assert.Equal(data.GetBasicInfo().RewardItemCount, mail.mails[2].nItemCount);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());		// the detail box's labels are there
	}
}

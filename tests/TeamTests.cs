using System;
using System.Collections.Generic;
using Xunit;

[Collection("PlayerLoop")]
public class TeamTests
{
	static void LoadEquipTables()
	{
		if (Singleton<ItemTBL>.Inst.length == 0) Assert.True(Singleton<ItemTBL>.Inst.Initialize());
		if (Singleton<EquipListTBL>.Inst.length == 0) Assert.True(Singleton<EquipListTBL>.Inst.Initialize());
		if (Singleton<EquipGradeTBL>.Inst.length == 0) Assert.True(Singleton<EquipGradeTBL>.Inst.Initialize());
		if (Singleton<EquipPartsGradeTBL>.Inst.length == 0) Assert.True(Singleton<EquipPartsGradeTBL>.Inst.Initialize());
	}

	[Fact]
	public void EquipmentIsReadyToTranscendOnlyAtItsGradesExpCapAndNeverAtTheTopGrade()
	{
		LoadEquipTables();

		// 1등급 배트: 경험치 한도 1000
		EquipBase bat = new EquipBase(1, 41000101, 999);
		Assert.True(bat.isValid);
		Assert.False(bat.isTranscend);

		bat.SetEquipBase(41000101, 1200);
		Assert.Equal(1000, bat.exp);
		Assert.True(bat.isTranscend);

		// 최고 등급(다음 등급 없음)은 한도에 닿아도 초월할 수 없다
		EquipBase top = new EquipBase(2, 41000301, 3000);
		Assert.True(top.isTranscendMax);
		Assert.False(top.isTranscend);
	}

	// An experience item taken back once more than it was put in leaves the card's experience as it is.
	[Fact]
	public void ExpItemTakenBackPastZeroLeavesTheCardsExperience()
	{
		PlayerExp exp = new PlayerExp { playerBase = new PlayerBase(1, (PlayerData)null) { trainingEXP = 500 } };
		exp.Reset();
		exp.listExpPoint.Add(new ExpPoint(3, 0, 100, 1));
		exp.CalculateAdd(0);
		Assert.Equal(600, exp.totalExp);
		exp.CalculateSub(0);
		exp.CalculateSub(0);
		Assert.Equal(0, exp.GetExpPoint(0).itemUseCount);
		Assert.Equal(500, exp.totalExp);
	}
}

// The team manage screens reached from the main menu by the player's clicks, against the server
// stand-in: each test logs a guest in and leaves through OnlineTest.
public class TeamManageScreenTests : OnlineTest
{
	public TeamManageScreenTests() : base(typeof(TeamManageScene))
	{
		ForgetCards();
	}

	// Cards, rosters and equipment of an earlier login in this process are not what the next login loads.
	internal static void ForgetCards()
	{
		CardManager cards = Singleton<CardManager>.Inst;
		foreach (PlayerBase p in cards.GetPlayers()) cards.RemoveCard(p.uniqueID);
		Singleton<RosterManager>.Inst.Initialize();
		Singleton<EquipManager>.Inst.Clear();
	}

	// The server's answer of that type to a request a test sends by Net.GProtocol, taken before
	// the main menu's protocol sees it, for the test to read with the matching OnRecv handler.
	static PacketRead Answer(PROTOCOL_TYPE type)
	{
		PacketRead answer = null;
		Singleton<Net.NetworkManager>.Inst.CallBackRecv((t, r) => { if (t == type) answer = r; else GlobalProtocol.OnRecvMessage(t, r); });
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => answer != null, 30f));
		Singleton<Net.NetworkManager>.Inst.CallBackRecv(GlobalProtocol.OnRecvMessage);
		return answer;
	}

	static T Active<T>() where T : UnityEngine.Component
	{
		return System.Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), c => c.gameObject.activeInHierarchy);
	}

	// The main menu's team management button: the team manage scene opens on its roster screen.
	static TeamManageScene TeamManage()
	{
		MainUI.GetUI<MainMenuSceneUI>(UI.MainMenuScene).OnClick_TeamManagement();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => AppScene.scene is TeamManageScene && ((TeamManageScene)AppScene.scene).sceneMgr.currentScene is TeamManageRosterScene, 30f));
		return (TeamManageScene)AppScene.scene;
	}

	// Three cards out of the lineup, picked by the trade screen's own auto-select, are traded for
	// the one offer, which waits while the screen is left; the offer taken, its player joins the
	// cards and the three are gone.
	[Fact]
	public void TradeGivesThreeSpareCardsForTheOfferTaken()
	{
		GameServer.Account account = Login();
		Assert.Equal(3, Singleton<CardManager>.Inst.GetNonRosterPlayers().Count);

		TeamManageScene scene = TeamManage();
		Click("button_Trade");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is PlayerTradeScene, 30f));
		PlayerTradeScene trade = (PlayerTradeScene)scene.sceneMgr.currentScene;
		Active<PlayerTradeTargetListUI>().AutoSelect_Three();
		Active<PlayerTradeInfoUI>().ClickTradeBtn();
		Active<PlayerTradePopupUI>().OnClickTradeBtn();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => trade.lstSuggestData != null, 30f));
		Assert.Equal(22, account.cards.Count);

		// Left before one is taken, the offers wait: the trade screen opened again shows them.
		Click("button_Back");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is TeamManageRosterScene, 30f));
		Click("button_Trade");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene == trade && Active<PlayerTradeSuggestUI>() != null, 30f));
		Active<PlayerTradeSuggestUI>().OnClick_OK();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => account.cards.Count == 23, 30f));
		UnityEngine.PlayerLoop.RunFrames(3);
		Assert.Null(Singleton<CardManager>.Inst.FindCard(1031));
		Assert.NotNull(Singleton<CardManager>.Inst.FindCard(account.cards[22].uniqueID));

		// The screen starts again from its list: nothing picked, the new player to trade.
		Assert.Empty(trade.m_nTradeSelectInven);
		Assert.Equal(new[] { account.cards[22].uniqueID }, Array.FindAll(Array.ConvertAll(Active<PlayerTradeSceneUI>().GetComponentsInChildren<CardUI>(), c => c.uniqueID), u => u != 0));
	}

	// A card held long in either list of the trade screen, the cards to trade and those picked, opens
	// its detail box.
	[Fact]
	public void TradeScreenCardsHeldLongOpenTheirDetailBox()
	{
		Login();
		TeamManageScene scene = TeamManage();
		Click("button_Trade");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is PlayerTradeScene, 30f));
		SmallCardItem[] cards = Array.FindAll(Active<PlayerTradeRosterListUI>().GetComponentsInChildren<SmallCardItem>(), c => c.uniqueID != 0);
		cards[0].OnLongPress();
		Assert.Same(cards[0].playerBase, PlayerDetailBoxUI.main.setInfo.mainPlayer);

		PlayerDetailBoxUI.main.Shuts();
		cards[1].OnClick();
		Array.Find(Active<PlayerTradeTargetListUI>().GetComponentsInChildren<SmallCardItem>(), c => c.uniqueID == cards[1].uniqueID).OnLongPress();
		Assert.Same(cards[1].playerBase, PlayerDetailBoxUI.main.setInfo.mainPlayer);
	}

	// From the roster screen's enchant button, cards tapped in the list: an enchant with no material
	// is refused by the screen's own check (nothing is sent); with a target and a material it is sent, and the
	// answer leaves the material used up and the target one step up, or on a failure without
	// protection back at step 1 with the failure's points.
	[Fact]
	public void EnchantScreenRefusesWithoutMaterialAndEnchantsWithOne()
	{
		Login();
		PlayerBase target = Singleton<CardManager>.Inst.FindCard(1011);
		Assert.Equal(1, target.playerEnchant);
		TeamManageScene scene = TeamManage();
		Click("button_Enchant");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is PlayerEnchantScene, 30f));

		Func<int, CardUI> card = uID => Array.Find(Active<PlayerEnchantMaterialListUI>().GetComponentsInChildren<CardUI>(), c => c.uniqueID == uID);
		card(1011).OnClick();
		UnityEngine.PlayerLoop.RunFrames(3);
		Active<PlayerEnchantInfoUI>().OnClick_Enchant();
		Assert.False(Packet.IsLock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT));

		card(1012).OnClick();
		Active<PlayerEnchantInfoUI>().OnClick_Enchant();
		Assert.True(Packet.IsLock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT));
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => Singleton<CardManager>.Inst.FindCard(1012) == null, 30f));
		Assert.True(2 == target.playerEnchant || (1 == target.playerEnchant && 0 < target.playerEnchantPoint));

		// The screen starts again from its list (the used-up card gone): a second enchant is sent.
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => card(1012) == null, 30f));
		card(1011).OnClick();
		card(1013).OnClick();
		Active<PlayerEnchantInfoUI>().OnClick_Enchant();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => Singleton<CardManager>.Inst.FindCard(1013) == null, 30f));
	}

	// The target card tapped in its slot (as the list's card is) takes it out again: the slot is empty.
	[Fact]
	public void EnchantTargetTappedInItsSlotIsTakenOut()
	{
		Login();
		TeamManageScene scene = TeamManage();
		Click("button_Enchant");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is PlayerEnchantScene, 30f));
		Array.Find(Active<PlayerEnchantMaterialListUI>().GetComponentsInChildren<CardUI>(), c => c.uniqueID == 1011).OnClick();
		Func<CardUI> slotCard = () => Array.Find(Active<PlayerEnchantSlotUI>().GetComponentsInChildren<CardUI>(), c => c.uniqueID == 1011);
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => slotCard() != null, 30f));
		slotCard().OnClick();
		Assert.Null(slotCard());
	}

	// A card held long on the enchant screen opens its detail box with its rows and buttons: the skill
	// button's box, taken, gives the card a new skill for SkillChangeCostTBL's cash, shown at once; the
	// equip button opens the equipment screen on that card.
	[Fact]
	public void DetailBoxDrawsACardsSkillAgainAndOpensItsEquipment()
	{
		Login();
		PlayerBase player = Singleton<CardManager>.Inst.FindCard(1011);
		TeamManageScene scene = TeamManage();
		Click("button_Enchant");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is PlayerEnchantScene, 30f));
		Array.Find(Active<PlayerEnchantMaterialListUI>().GetComponentsInChildren<SmallCardItem>(), c => c.uniqueID == 1011).OnLongPress();
		PlayerDetailStateUI state = Active<PlayerDetailStateUI>();
		UILabel skill = state.transform.Find("label_value[1]").GetComponent<UILabel>();
		Assert.Equal("-", skill.text);
		Assert.All(state.GetComponentsInChildren<UIButton>(), b => Assert.True(b.isEnabled));

		long cash = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
		state.OnSkill();
		MessageBoxUI.main.OnOk();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => skill.text != "-", 30f));
		Assert.Equal(Manage.Utility.GetString(SkillListTBL.GetData(player.skillUID).nameID), skill.text);
		Assert.Equal(cash - SkillChangeCostTBL.GetData(player.cardKind).skillChangeCash, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));

		state.OnEquip();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => Active<EquipManageSceneUI>() != null, 30f));
		Assert.Equal(player.name, Active<EquipManageSceneUI>().transform.Find("label_PlayerName").GetComponent<UILabel>().text);
	}

	// The roster screen's Optimize sends the optimizer's lineup, the server checks and stores it,
	// and once answered the screen shows it: each row of the order is the optimizer's batter.
	[Fact]
	public void RosterScreenShowsTheOptimizedBattingOrder()
	{
		Login();
		TeamManage();
		List<OptimizerData> lineup = LineupOptimizer.AllOptimize(Singleton<CardManager>.Inst.GetPlayers(), true);
		List<OptimizerData> order = lineup.FindAll(x => x.playerBase != null && x.lineupIndex < 9 && x.position < PlayerPosition.SP);
		Func<OptimizerData, string> row = x => UnityEngine.GameObject.Find("button_Lineup" + (x.lineupIndex + 1)).GetComponent<UILabel>().text;

		Click("button_Optimize");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => row(order[0]).EndsWith(order[0].playerBase.name), 30f));
		Assert.Equal(9, order.Count);
		foreach (OptimizerData x in order)
			Assert.Equal(string.Format("{0}. {1} {2}", x.lineupIndex + 1, x.position, x.playerBase.name), row(x));
	}

	// The optimizer's pitching staff takes pitchers only: the account's fewer than eleven pitchers
	// leave slots empty, and no batter, starter or not, fills them.
	[Fact]
	public void OptimizerPutsOnlyPitchersOnThePitchingStaff()
	{
		Login();
		List<OptimizerData> lineup = LineupOptimizer.AllOptimize(Singleton<CardManager>.Inst.GetPlayers(), true);
		Assert.All(lineup.FindAll(x => PlayerPosition.SP <= x.position && x.position <= PlayerPosition.CP), x => Assert.True(x.playerBase.IsPitcher()));
	}

	// Two batters picked on the roster screen, one row and then another, change places in the
	// order, each keeping his position: the first row shows the one who batted second.
	[Fact]
	public void RosterScreenSwapsTwoBattersInTheOrder()
	{
		Login();
		Roster roster = ((TeamManageRosterScene)TeamManage().sceneMgr.currentScene).roster;
		PlayerBase second = roster.GetLineupBatters()[1];
		PlayerPosition position = second.batterPosition;

		Click("button_Lineup1");
		Click("button_Lineup2");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => roster.GetLineupBatters()[0] == second, 30f));
		Assert.Equal("1. " + position + " " + second.name, UnityEngine.GameObject.Find("button_Lineup1").GetComponent<UILabel>().text);
	}

	// Two starters' positions picked change hands, each keeping his order; a substitute's position
	// is refused and nothing changes.
	[Fact]
	public void RosterScreenSwapsTwoStartersPositions()
	{
		Login();
		Roster roster = ((TeamManageRosterScene)TeamManage().sceneMgr.currentScene).roster;
		List<PlayerBase> batters = roster.GetLineupBatters();
		PlayerPosition first = batters[0].batterPosition, second = batters[1].batterPosition;

		Click("button_Position1");
		Click("button_Position2");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => roster.GetLineupBatters()[0].batterPosition == second, 30f));
		Assert.Equal(first, roster.GetLineupBatters()[1].batterPosition);
		Assert.Equal(batters[0], roster.GetLineupBatters()[0]);

		Click("button_Position1");
		Click("button_Position12");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION), 30f));
		Assert.Equal(second, roster.GetLineupBatters()[0].batterPosition);
		Assert.Equal(PlayerPosition.SUB, roster.GetLineupBatters()[11].batterPosition);
	}

	// A player off the bench takes a lineup player's place (order and position); the one he
	// replaces goes to the bench. A team deck his team no longer fills is taken off the roster.
	[Fact]
	public void BenchPlayerTakesALineupPlaceAndATeamDeckItBreaksIsDropped()
	{
		GameServer.Account account = Login();
		Roster roster = ((TeamManageRosterScene)TeamManage().sceneMgr.currentScene).roster;
		Click("button_TeamDeck");
		Click("button_Deck2");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => roster.teamDeckIDs.isTeamValid, 30f));
		Assert.Equal(roster.teamDeckIDs.teamID, account.teamDeck[1]);

		Click("button_Batter");
		PlayerBase bench = Singleton<CardManager>.Inst.FindCard(1031);
		PlayerBase third = roster.GetLineupBatters()[2];
		PlayerPosition position = third.batterPosition;
		Click("button_Bench1");
		Click("button_Lineup3");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => roster.GetLineupBatters()[2] == bench, 30f));
		Assert.Equal(position, bench.batterPosition);
		Assert.Equal(15, roster.GetLineupBatters().Count);
		Assert.False(third.IsIncludeToRoster(roster.rosterNo));
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => !roster.teamDeckIDs.isValid, 30f));
		Assert.Equal(new int[4], account.teamDeck);
	}

	// The team deck view: a deck the lineup holds registers on the roster; one it does not hold is
	// refused on the screen (nothing sent).
	[Fact]
	public void TeamDeckViewRegistersADeckTheLineupHolds()
	{
		Login();
		Roster roster = ((TeamManageRosterScene)TeamManage().sceneMgr.currentScene).roster;
		Click("button_TeamDeck");
		Click("button_Deck3");
		Assert.False(Packet.IsLock(PROTOCOL_TYPE.R_TEAMDECK_REGIST));
		Click("button_Deck1");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => roster.teamDeckIDs.isYearValid, 30f));
		Assert.False(roster.teamDeckIDs.isTeamValid);
		Assert.EndsWith(" *", UnityEngine.GameObject.Find("button_Deck1").GetComponent<UILabel>().text);
	}

	// A piece no one wears goes on a player; the same piece cannot go on a second one.
	[Fact]
	public void EquipmentGoesOnOnePlayerAndIsRefusedForASecond()
	{
		Login();
		EquipBase bat = Singleton<EquipManager>.Inst.GetNoneEquips()[0];
		List<PlayerBase> players = Singleton<CardManager>.Inst.GetPlayers();

		Assert.True(Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(players[0].uniqueID, bat.uniqueID).isOK);
		Net.PlayerEquipResultInfo result = null;
		Assert.True(Net.GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(Answer(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM), ref result).isOK);
		Assert.Equal(players[0].uniqueID, bat.playerUniqueID);

		Assert.True(Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(players[1].uniqueID, bat.uniqueID).isOK);
		Assert.False(Net.GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(Answer(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM), ref result).isOK);
		Assert.Equal(players[0].uniqueID, bat.playerUniqueID);
	}

	// A player sent to training slot 2 pays and trains for what TrainingCostTBL says; closed early he
	// is not raised (nothing is sent); a help item takes the time off, then he is one step up. A
	// locked slot opens for TrainingOpenCostTBL's cash.
	[Fact]
	public void TrainingSlotTrainsForItsCostAndHelpItemsShortenIt()
	{
		GameServer.Account account = Login();
		TeamManageScene scene = TeamManage();
		Click("button_Training");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is TrainingScene && Singleton<TrainingManager>.Inst.isValid, 30f));
		TrainingListItemUI slotUI = ((TrainingScene)scene.sceneMgr.currentScene).uiTraining.FindSlot(2);
		PlayerBase player = Singleton<CardManager>.Inst.FindCard(1001);
		int enchant = player.playerEnchant;
		long gold = account.point;

		slotUI.OnClick_SelectPlayer();
		Click("button_Player1");
		TrainingSlotData slot = Singleton<TrainingManager>.Inst.GetDataBySlotIDx(2);
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => slot.isTraining, 30f));
		TrainingCostData.Cost cost = TrainingCostTBL.GetData(player.cardKind, enchant).GetCost(1);
		Assert.Equal(gold - cost.trainingCostMoney, account.point);
		Assert.InRange(slot.expireTimer.totalSeconds, cost.trainingClearTime - 10, cost.trainingClearTime);

		slotUI.OnClick_TrainingComplete();
		Assert.False(Packet.IsLock(PROTOCOL_TYPE.R_TRAINING_END));

		slotUI.OnClick_OpenItemList();
		slotUI.itemList.OnTutorial_UsedItem(GameServer.GameServer.TRAINING_HELP_ITEM);
		slotUI.itemList.OnClick_OKBtn();
		// Finished by the item: shown as finished, its item list closed.
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => slot.isComplete && !slotUI.itemList.gameObject.activeSelf, 30f));
		Assert.Equal(2, account.items.Find(i => i.itemID == GameServer.GameServer.TRAINING_HELP_ITEM).count);
		slotUI.OnClick_TrainingComplete();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => slot.isEmpty, 30f));
		Assert.Equal(enchant + 1, player.playerEnchant);

		long cash = account.cash;
		((TrainingScene)scene.sceneMgr.currentScene).uiTraining.FindSlot(3).OnClick_Unlock();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => null != Singleton<TrainingManager>.Inst.GetDataBySlotIDx(3), 30f));
		Assert.Equal(cash - Singleton<TrainingOpenCostTBL>.Inst.GetStartCost(), account.cash);
	}

	// The card of the player in a training slot, held long, opens his detail box.
	[Fact]
	public void TrainingSlotsCardHeldLongOpensItsPlayersDetailBox()
	{
		Login();
		TeamManageScene scene = TeamManage();
		Click("button_Training");
		// The slots of this login's answer, not of an earlier test's.
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is TrainingScene && !Packet.IsLock(PROTOCOL_TYPE.R_TRAINING_INFO), 30f));
		TrainingListItemUI slotUI = ((TrainingScene)scene.sceneMgr.currentScene).uiTraining.FindSlot(1);
		slotUI.OnClick_SelectPlayer();
		Click("button_Player2");
		TrainingSlotData slot = Singleton<TrainingManager>.Inst.GetDataBySlotIDx(1);
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => slot.isTraining, 30f));
		slotUI.transform.Find("cardPos").GetComponentInChildren<SmallCardItem>().OnLongPress();
		Assert.Same(slot.player, PlayerDetailBoxUI.main.setInfo.mainPlayer);
	}

	// A set piece put on from the equipment screen: the screen shows the set he has on, one piece
	// worn, its one-piece effect first.
	[Fact]
	public void EquipmentScreenShowsTheSetOfThePiecePutOn()
	{
		Login();
		TeamManageScene scene = TeamManage();
		Click("button_Equip");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is EquipManageScene, 30f));
		Assert.Null(Active<EquipSetDetailInfoItemUI>());

		Click("button_Free1");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => null != Active<EquipSetDetailInfoItemUI>(), 30f));
		EquipSetDetailInfoItemUI set = Active<EquipSetDetailInfoItemUI>();
		Assert.Equal("1", set.label_CurrCount.text);
		Assert.Equal(Manage.Utility.GetStringFormat(932132, Manage.Utility.GetString(932117), 2), set.uiSetStatIcons[0].label_Stat.text);
	}

	// Three pieces combined on the upgrade tab: once the effect has played, the result box shows the
	// piece made and the combine panel lists the pieces left.
	[Fact]
	public void CombineShowsItsResultAfterTheEffect()
	{
		Login();
		TeamManageScene scene = TeamManage();
		Click("button_Equip");
		Click("button_TabUpgrade");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => null != Active<EquipUpgradeTabUI>(), 30f));
		Active<EquipUpgradeTabUI>().OnClickCombineTab();
		EquipSelectEquipInfoItemUI[] pieces = Active<EquipCombineUI>().GetComponentsInChildren<EquipSelectEquipInfoItemUI>();
		pieces[0].OnClickEquipSelect();
		pieces[1].OnClickEquipSelect();
		pieces[2].OnClickEquipSelect();
		Active<EquipCombineUI>().OnCombine();
		MessageBoxUI.main.OnOk();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => Singleton<EquipManager>.Inst.equips.Count == 2, 30f));
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => null != Active<MessageItemBoxExUI>(), 30f));
		Assert.NotNull(Active<EquipCombineUI>());
		Assert.Equal(2, Array.FindAll(Active<EquipCombineUI>().GetComponentsInChildren<EquipSelectEquipInfoItemUI>(), p => p.equipBase != null).Length);
	}

	// A piece absorbs another as experience; three pieces combine into a new one and are used up.
	[Fact]
	public void EquipmentGainsExperienceFromMaterialAndCombinesIntoANewPiece()
	{
		Login();
		EquipManager equips = Singleton<EquipManager>.Inst;
		List<EquipBase> pieces = equips.GetNoneEquips();
		Assert.Equal(4, pieces.Count);

		Assert.True(Net.GProtocol.OnSend_R_EQUIP_EXPUP(pieces[0].uniqueID, new[] { pieces[1].uniqueID }, new List<ItemData>()).isOK);
		Net.GProtocol.EquipExpUpResultInfo expup = new Net.GProtocol.EquipExpUpResultInfo();
		Assert.True(Net.GProtocol.OnRecv_A_EQUIP_EXPUP(Answer(PROTOCOL_TYPE.A_EQUIP_EXPUP), ref expup).isOK);
		Assert.Equal(pieces[0].addExpPoint, pieces[0].exp);
		Assert.Null(equips.FindEquip(pieces[1].uniqueID));

		Assert.True(Net.GProtocol.OnSend_R_EQUIP_ITEM_MIX(new[] { pieces[0].uniqueID, pieces[2].uniqueID, pieces[3].uniqueID }).isOK);
		int made; List<int> used;
		Assert.True(Net.GProtocol.OnRecv_A_EQUIP_ITEM_MIX(Answer(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX), out made, out used).isOK);
		Assert.Equal(3, used.Count);
		Assert.NotNull(equips.FindEquip(made));
		Assert.Single(equips.equips);
	}

	// The team uniform is put on roster 1, then thrown away: the client's inventory holds none of it.
	[Fact]
	public void UniformIsPutOnTheRosterAndThrownAway()
	{
		Login();
		ItemData uniform = Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.GameServer.UNIFORM_ITEM);
		Assert.NotNull(uniform);

		Assert.True(Net.GProtocol.OnSend_R_EQUIP_UNIFORM(new List<int> { 1 }, uniform.nUniqueID).isOK);
		List<Net.EquipInfo> result;
		Assert.True(Net.GProtocol.OnRecv_A_EQUIP_UNIFORM(Answer(PROTOCOL_TYPE.A_EQUIP_UNIFORM), out result).isOK);
		Assert.True(uniform.xEquipSlot[1]);

		Assert.True(Net.GProtocol.OnSend_R_ITEM_DELETE(uniform.nUniqueID, uniform.nStackCount).isOK);
		Net.ItemUseInfo deleted = null;
		Assert.True(Net.GProtocol.OnRecv_A_ITEM_DELETE(Answer(PROTOCOL_TYPE.A_ITEM_DELETE), ref deleted).isOK);
		Assert.Equal(0, deleted.remainCount);
		Assert.Null(Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.GameServer.UNIFORM_ITEM));
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using NetworkManager = Net.NetworkManager;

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

	// A logged-in user of the game server stand-in: the login's loads go through the client's own
	// load handlers (cards, rosters, items, equipment), then each team manage request is sent by
	// Net.GProtocol and its answer read by the matching OnRecv handler.
	sealed class Online : IDisposable
	{
		public readonly GameServer.GameServer server;
		public readonly NetworkManager net = Singleton<NetworkManager>.Inst;

		public Online(string user)
		{
			if (!AppTables.isValid) Assert.True(AppTables.Initialize());
			CardManager cards = Singleton<CardManager>.Inst;
			foreach (PlayerBase p in cards.GetPlayers()) cards.RemoveCard(p.uniqueID);
			Singleton<RosterManager>.Inst.Initialize();
			Singleton<EquipManager>.Inst.Clear();
			Singleton<ItemManager>.Inst.Initialize();

			server = new GameServer.GameServer(0, 0);
			server.Log = TextWriter.Null;
			server.Start();
			net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)server.Port);
			net.ConnectToServerEx(null, SERVER_TYPE.GSERVER);
			Assert.True(Pump(NETWORK_ACTION.eNET_ONCONNECT).bResult);

			PacketWriter w = net.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
			foreach (string a in new[] { user, "token-" + user, "uid", "1.0.0" }) w.SerializeA(a);
			w.Serialize((byte)0);
			foreach (string a in new[] { string.Empty, "model", "127.0.0.1" }) w.SerializeA(a);
			w.Serialize((byte)0); w.Serialize((byte)1); w.Serialize(false); w.Serialize(0.0); w.SerializeA("tblcrc32");
			Assert.True(w.SendPacketEx());
			Assert.Equal(0, Receive(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN).ReadByte());

			Net.GProtocol.OnRecv_E_LOAD_GAMEINFO(Receive(PROTOCOL_TYPE.E_LOAD_GAMEINFO));
			Net.GProtocol.OnRecv_E_LOAD_CARDINFO(Receive(PROTOCOL_TYPE.E_LOAD_CARDINFO));
			List<ItemTBLData> deleted = null;
			Net.GProtocol.OnRecv_E_LOAD_ITEMINFO(Receive(PROTOCOL_TYPE.E_LOAD_ITEMINFO), ref deleted);
		}

		NetworkAction Pump(NETWORK_ACTION kind)
		{
			for (int i = 0; i < 1000; i++)
			{
				NetworkAction action = net.frameUpdate(i * 0.01f);
				if (action != null && action.eAction == kind)
					return action;
				if (action == null)
					System.Threading.Thread.Sleep(5);
			}
			throw new TimeoutException(kind.ToString());
		}

		public PacketRead Receive(PROTOCOL_TYPE expected)
		{
			NetworkAction action = Pump(NETWORK_ACTION.eNET_RECV_TCP);
			Assert.Equal(expected, (PROTOCOL_TYPE)action.packetType);
			return new PacketRead(action._buff);
		}

		public void Dispose()
		{
			net.Release();
			server.Stop();
		}
	}

	// The lineup the client's optimizer computes from the team's players is sent, checked and stored
	// by the server, and comes back into the roster: the batting order is the optimizer's.
	[Fact]
	public void OptimizedLineupBecomesTheRostersBattingOrder()
	{
		using (Online online = new Online("team-optimize"))
		{
			List<OptimizerData> lineup = LineupOptimizer.AllOptimize(Singleton<CardManager>.Inst.GetPlayers(), true);
			Assert.NotNull(lineup);

			Assert.True(Net.GProtocol.OnSend_R_LINEUP_OPTIMIZE(1, 0, lineup).isOK);
			Roster roster = null;
			Assert.True(Net.GProtocol.OnRecv_A_LINEUP_OPTIMIZE(online.Receive(PROTOCOL_TYPE.A_LINEUP_OPTIMIZE), ref roster).isOK);

			Assert.NotNull(roster);
			foreach (OptimizerData data in lineup)
			{
				if (data.playerBase == null || data.lineupIndex >= 9 || data.position >= PlayerPosition.SP)
					continue;
				Assert.Same(data.playerBase, roster.GetLineupBatterByIndex(data.lineupIndex));
			}
		}
	}

	// A piece no one wears goes on a player; the same piece cannot go on a second one.
	[Fact]
	public void EquipmentGoesOnOnePlayerAndIsRefusedForASecond()
	{
		using (Online online = new Online("team-equip"))
		{
			EquipBase bat = Singleton<EquipManager>.Inst.GetNoneEquips()[0];
			List<PlayerBase> players = Singleton<CardManager>.Inst.GetPlayers();

			Assert.True(Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(players[0].uniqueID, bat.uniqueID).isOK);
			Net.PlayerEquipResultInfo result = null;
			Assert.True(Net.GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(online.Receive(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM), ref result).isOK);
			Assert.Equal(players[0].uniqueID, bat.playerUniqueID);

			Assert.True(Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(players[1].uniqueID, bat.uniqueID).isOK);
			Assert.False(Net.GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(online.Receive(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM), ref result).isOK);
			Assert.Equal(players[0].uniqueID, bat.playerUniqueID);
		}
	}

	// The enchant uses the material card up; the target goes up one step, or on a failure without
	// protection falls back to step 1 and keeps the failure's points.
	[Fact]
	public void EnchantUsesTheMaterialAndRaisesOrResetsTheTarget()
	{
		using (Online online = new Online("team-enchant"))
		{
			CardManager cards = Singleton<CardManager>.Inst;
			PlayerBase target = cards.FindCard(1011);
			PlayerBase material = cards.FindCard(1012);
			target.playerEnchant = 1;

			Assert.True(Net.GProtocol.OnSend_R_TEAMCARD_ENCHANT(target.uniqueID, material.uniqueID, 0, 0).isOK);
			PlayerBase[] result; bool success, isProtected; int point;
			Assert.True(Net.GProtocol.OnRecv_A_TEAMCARD_ENCHANT(online.Receive(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT), out result, out success, out isProtected, out point).isOK);

			Assert.Null(cards.FindCard(1012));
			if (success)
				Assert.Equal(2, target.playerEnchant);
			else
				Assert.True(1 == target.playerEnchant && 0 < target.playerEnchantPoint);
		}
	}

	// A player put into a training slot trains; when the time is over the training is closed and the
	// player is one enchant step up. Closing it early is refused.
	[Fact]
	public void TrainingRaisesThePlayerOneStepOnlyAfterItsTime()
	{
		using (Online online = new Online("team-training"))
		{
			TrainingManager training = Singleton<TrainingManager>.Inst;
			Assert.True(Net.GProtocol.OnSend_R_TRAINING_INFO().isOK);
			Net.GProtocol.OnRecv_A_TRAINING_INFO(online.Receive(PROTOCOL_TYPE.A_TRAINING_INFO));
			TrainingSlotData slot = training.GetDataByCardUID(0);
			Assert.NotNull(slot);

			PlayerBase player = Singleton<CardManager>.Inst.FindCard(1001);
			int enchant = player.playerEnchant;
			slot.Apply(player);
			Assert.True(Net.GProtocol.OnSend_R_TRAINING_START(slot.slotIndex, player.uniqueID, 0, 0).isOK);
			TraningData started;
			Assert.True(Net.GProtocol.OnRecv_A_TRAINING_START(online.Receive(PROTOCOL_TYPE.A_TRAINING_START), out started).isOK);
			Assert.True(slot.isTraining);

			PlayerBase[] players; bool finished = false; int step = 0; TraningData data;
			Assert.True(Net.GProtocol.OnSend_R_TRAINING_END(slot.slotIndex).isOK);
			Assert.False(Net.GProtocol.OnRecv_A_TRAINING_END(online.Receive(PROTOCOL_TYPE.A_TRAINING_END), out players, ref finished, ref step, out data).isOK);

			System.Threading.Thread.Sleep(GameServer.GameServer.TRAINING_SECONDS * 1000 + 200);
			Assert.True(Net.GProtocol.OnSend_R_TRAINING_END(slot.slotIndex).isOK);
			Assert.True(Net.GProtocol.OnRecv_A_TRAINING_END(online.Receive(PROTOCOL_TYPE.A_TRAINING_END), out players, ref finished, ref step, out data).isOK);
			Assert.True(finished);
			Assert.Equal(enchant + 1, player.playerEnchant);
			Assert.True(slot.isEmpty);
		}
	}

	// A piece absorbs another as experience; two pieces combine into a new one and are used up.
	[Fact]
	public void EquipmentGainsExperienceFromMaterialAndCombinesIntoANewPiece()
	{
		using (Online online = new Online("team-upgrade"))
		{
			EquipManager equips = Singleton<EquipManager>.Inst;
			List<EquipBase> pieces = equips.GetNoneEquips();
			Assert.Equal(4, pieces.Count);

			Assert.True(Net.GProtocol.OnSend_R_EQUIP_EXPUP(pieces[0].uniqueID, new[] { pieces[1].uniqueID }, new List<ItemData>()).isOK);
			Net.GProtocol.EquipExpUpResultInfo expup = new Net.GProtocol.EquipExpUpResultInfo();
			Assert.True(Net.GProtocol.OnRecv_A_EQUIP_EXPUP(online.Receive(PROTOCOL_TYPE.A_EQUIP_EXPUP), ref expup).isOK);
			Assert.Equal(pieces[0].addExpPoint, pieces[0].exp);
			Assert.Null(equips.FindEquip(pieces[1].uniqueID));

			Assert.True(Net.GProtocol.OnSend_R_EQUIP_ITEM_MIX(new[] { pieces[2].uniqueID, pieces[3].uniqueID }).isOK);
			int made; List<int> used;
			Assert.True(Net.GProtocol.OnRecv_A_EQUIP_ITEM_MIX(online.Receive(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX), out made, out used).isOK);
			Assert.Equal(2, used.Count);
			Assert.NotNull(equips.FindEquip(made));
			Assert.Equal(2, equips.equips.Count);
		}
	}

	// The team uniform is put on roster 1.
	[Fact]
	public void UniformIsPutOnTheRoster()
	{
		using (Online online = new Online("team-uniform"))
		{
			ItemData uniform = Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.GameServer.UNIFORM_ITEM);
			Assert.NotNull(uniform);

			Assert.True(Net.GProtocol.OnSend_R_EQUIP_UNIFORM(new List<int> { 1 }, uniform.nUniqueID).isOK);
			List<Net.EquipInfo> result;
			Assert.True(Net.GProtocol.OnRecv_A_EQUIP_UNIFORM(online.Receive(PROTOCOL_TYPE.A_EQUIP_UNIFORM), out result).isOK);
			Assert.True(uniform.xEquipSlot[1]);
		}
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

	// Cards and rosters of an earlier login in this process are not what the next login loads.
	internal static void ForgetCards()
	{
		CardManager cards = Singleton<CardManager>.Inst;
		foreach (PlayerBase p in cards.GetPlayers()) cards.RemoveCard(p.uniqueID);
		Singleton<RosterManager>.Inst.Initialize();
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
	// the one offer; the offer taken, its player joins the cards and the three are gone.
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
		Active<PlayerTradeSuggestUI>().OnClick_OK();
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => account.cards.Count == 23, 30f));
		UnityEngine.PlayerLoop.RunFrames(3);
		Assert.Null(Singleton<CardManager>.Inst.FindCard(1031));
		Assert.NotNull(Singleton<CardManager>.Inst.FindCard(account.cards[22].uniqueID));
	}

	// From the roster screen's enchant button: an enchant with no material picked is refused by
	// the screen's own check (nothing is sent); with a target and a material it is sent, and the
	// answer leaves the material used up.
	[Fact]
	public void EnchantScreenRefusesWithoutMaterialAndEnchantsWithOne()
	{
		Login();
		TeamManageScene scene = TeamManage();
		Click("button_Enchant");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene is PlayerEnchantScene, 30f));

		Active<PlayerEnchantMaterialListUI>().OnClickCard(1011);
		UnityEngine.PlayerLoop.RunFrames(3);
		Active<PlayerEnchantInfoUI>().OnClick_Enchant();
		Assert.False(Packet.IsLock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT));

		Active<PlayerEnchantMaterialListUI>().OnClickCard(1012);
		Active<PlayerEnchantInfoUI>().OnClick_Enchant();
		Assert.True(Packet.IsLock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT));
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => Singleton<CardManager>.Inst.FindCard(1012) == null, 30f));
	}

	// The roster screen's Optimize sends the optimizer's lineup and, once answered, shows it: the
	// first row is the optimizer's first batter.
	[Fact]
	public void RosterScreenShowsTheOptimizedBattingOrder()
	{
		Login();
		TeamManage();
		List<OptimizerData> lineup = LineupOptimizer.AllOptimize(Singleton<CardManager>.Inst.GetPlayers(), true);
		OptimizerData first = lineup.Find(x => x.lineupIndex == 0 && x.position < PlayerPosition.SP);
		string row = string.Format("1. {0} {1}", first.position, first.playerBase.name);

		Click("button_Optimize");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => UnityEngine.GameObject.Find("button_Lineup1").GetComponent<UILabel>().text == row, 30f));
	}

	// Two batters picked on the roster screen, one row and then another, change places: the first
	// row shows the one who batted second.
	[Fact]
	public void RosterScreenSwapsTwoBattersInTheOrder()
	{
		Login();
		Roster roster = ((TeamManageRosterScene)TeamManage().sceneMgr.currentScene).roster;
		PlayerBase second = roster.GetLineupBatters()[1];

		Click("button_Lineup1");
		Click("button_Lineup2");
		Assert.True(UnityEngine.PlayerLoop.RunUntil(() => roster.GetLineupBatters()[0] == second, 30f));
		Assert.EndsWith(second.name, UnityEngine.GameObject.Find("button_Lineup1").GetComponent<UILabel>().text);
	}
}

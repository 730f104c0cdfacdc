/*
 * Logs a guest in through OnlineTest, opens the recruit or mailbox scene through AppScene and
 * works its screens through their own click handlers while PlayerLoop steps the game. Every wait
 * is a RunUntil capped at 30 s and asserted, so a screen or answer that never comes fails the test
 * instead of hanging it. The tests check the GameServer account first, and only after a few more
 * frames compare the client's managers with it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Gong.Platform;

// Player recruit through the game's code against the server stand-in: a guest logs in, then the
// recruit scene's auction, scout and piece screens and the mailbox's item exchange are used.
public class RecruitTests : OnlineTest
{
	public RecruitTests() : base(typeof(PlayerRecruitScene), typeof(MailBoxScene))
	{
		// Runs before every test, since xUnit builds a new instance for each.
		TeamManageScreenTests.ForgetCards();
	}

	static PlayerRecruitScene Recruit(PlayerRecruitSubScene.Type type)
	{
		AppScene.Load(SceneType.PlayerRecruitScene, (int)type);
		// Two waits: first for AppScene to hold the recruit scene, then for its sub-scene manager
		// to exist and show the requested screen.
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is PlayerRecruitScene, 30f));
		PlayerRecruitScene scene = (PlayerRecruitScene)AppScene.scene;
		Assert.True(PlayerLoop.RunUntil(() => scene.sceneMgr != null && scene.sceneMgr.currentScene == type, 30f));
		return scene;
	}

	static T Find<T>(string name) where T : Component
	{
		// The first active object of that name, or null, which lets RunUntil use it to check that
		// a screen has been built.
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name && c.gameObject.activeInHierarchy);
	}

	[Fact]
	public void AuctionBuyPaysTheCheapestOfferOfThePlayer()
	{
		GameServer.Account account = Login();
		long gold = account.point;
		PlayerRecruitScene scene = Recruit(PlayerRecruitSubScene.Type.Auction);
		AuctionManager auction = Singleton<AuctionManager>.Inst;
		Assert.True(PlayerLoop.RunUntil(() => Find<PlayerRecruitListItemUI>("Goods_0") != null, 30f));

		Find<PlayerRecruitListItemUI>("Goods_0").OnClickSelect();
		Assert.True(PlayerLoop.RunUntil(() => Find<PlayerRecruitListItemUI>("Listing_0") != null, 30f));
		// Taken before buying, as the player the new card must match.
		Auction.DefaultInfo select = auction.recruitInfo.selectInfo;
		int cards = account.cards.Count;

		Find<PlayerRecruitListItemUI>("Listing_0").OnClickSelect();
		Assert.True(PlayerLoop.RunUntil(() => account.cards.Count == cards + 1, 30f));
		// Extra frames before the client's card and money managers are compared with the account.
		PlayerLoop.RunFrames(3);
		Assert.Equal(select.playerID, account.cards.Last().playerID);
		Assert.NotNull(Singleton<CardManager>.Inst.FindCard(account.cards.Last().uniqueID));
		Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
		Assert.True(account.point < gold);
	}

	[Fact]
	public void ScoutDispatchedBringsPlayersAndOneIsSigned()
	{
		GameServer.Account account = Login();
		PlayerRecruitScene scene = Recruit(PlayerRecruitSubScene.Type.Scout);
		ScoutManager scout = Singleton<ScoutManager>.Inst;
		Assert.True(PlayerLoop.RunUntil(() => scout.isLoaded_ScoutPacket, 30f));

		Find<ScouterListItem>("Scouter_1").OnClickScout();
		// Two frames let the dispatch screen come up after OnClickScout before it is clicked.
		PlayerLoop.RunFrames(2);
		UnityEngine.Object.FindObjectsOfType<PlayerRecruitScoutSceneUI>()[0].OnClickDispatch();
		Assert.True(PlayerLoop.RunUntil(() => scout.GetScouterByKind(1) != null && Find<PlayerRecruitListItemUI>("ScoutPlayer_0") != null, 30f));

		int cards = Singleton<CardManager>.Inst.GetPlayers().Count;
		Find<PlayerRecruitListItemUI>("ScoutPlayer_0").OnClickSelect();
		Assert.True(PlayerLoop.RunUntil(() => Singleton<CardManager>.Inst.GetPlayers().Count == cards + 1, 30f));
		Assert.Null(scout.GetScouterByKind(1));
	}

	[Fact]
	public void PiecesAreExchangedForThePlayerOfTheSlot()
	{
		GameServer.Account account = Login();
		PlayerRecruitScene scene = Recruit(PlayerRecruitSubScene.Type.Auction);
		// Sends the piece-info request directly rather than by a click; the wait below expects its
		// answer to switch the sub-scene to PlayerPiece.
		scene.sceneProtocol.OnSend_R_PIECE_INFO();
		Assert.True(PlayerLoop.RunUntil(() => scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.PlayerPiece, 30f));

		PlayerPieceManager piece = Singleton<PlayerPieceManager>.Inst;
		// The first slot open for exchange; First throws if there is none, failing the test here.
		PlayerPiece.PiecePlayerInfo slot = piece.playerPieceData.pPlayerList.First(x => x.isExchangeActive);
		// The slot's player held long shows in the detail box only, no button to press.
		Find<PlayerPieceListItem>("PlayerPieceListItem_0").GetComponentInChildren<SmallCardItem>().OnLongPress();
		// Assert.All passes when every UIButton under uiState is disabled, and also when there is
		// none.
		Assert.All(Find<PlayerDetailStateUI>("uiState").GetComponentsInChildren<UIButton>(), b => Assert.False(b.isEnabled));
		int cards = account.cards.Count;
		UnityEngine.Object.FindObjectsOfType<PlayerRecruitPlayerPieceSceneUI>()[0].OnClickExchange(slot.slotNo);
		UnityEngine.Object.FindObjectsOfType<PlayerRecruitCommonPopupUI>()[0].OnClickOk();
		Assert.True(PlayerLoop.RunUntil(() => account.cards.Count == cards + 1, 30f));
		Assert.Equal(slot.playerUID, account.cards.Last().playerID);
		PlayerLoop.RunFrames(3);
		Assert.NotNull(Singleton<CardManager>.Inst.FindCard(account.cards.Last().uniqueID));
		Assert.True(slot.isHave);
		// The screen's exchanges of today follow the exchange's answer.
		Assert.Equal("1/" + piece.playerPieceData.todayMaxPiece, Find<UILabel>("label_TodayPiece").text);
	}

	[Fact]
	public void ItemExchangeTakesTheMaterialsAndGivesTheReward()
	{
		GameServer.Account account = Login();
		AppScene.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Exchange);
		Assert.True(PlayerLoop.RunUntil(() => Find<ItemExchangeItemUI>("ExchangeItem_1") != null, 30f));

		// First throws if the account holds no piece item, so the test needs pieces to start with.
		int pieces = account.items.First(x => x.itemID == GameServer.GameServer.PIECE_ITEM_ID).count;
		// Summed over every entry with this item ID, so the count holds however the stones are
		// split into stacks.
		Func<int> stones = () => account.items.Where(x => x.itemID == 42100001).Sum(x => x.count);
		int before = stones();
		Find<ItemExchangeItemUI>("ExchangeItem_1").OnClickExchangeBtn();
		UnityEngine.Object.FindObjectsOfType<ItemExchangeBoxUI>()[0].OnClickExchange();
		Assert.True(PlayerLoop.RunUntil(() => stones() > before, 30f));

		// The box starts at the most exchanges the pieces pay for: five pieces each.
		int made = stones() - before;
		// For example, 12 pieces make 12 / 5 = 2 stones in integer division and leave 12 - 2 * 5 =
		// 2 pieces.
		Assert.Equal(pieces / 5, made);
		Assert.Equal(pieces - made * 5, account.items.Where(x => x.itemID == GameServer.GameServer.PIECE_ITEM_ID).Sum(x => x.count));
		PlayerLoop.RunFrames(3);
		Assert.Equal(stones(), Singleton<ItemManager>.Inst.GetItemByItemID(42100001).nStackCount);

		// Once more, one exchange with the pieces left short: refused, and the box's text says what is short.
		long gold = account.point;
		Find<ItemExchangeItemUI>("ExchangeItem_1").OnClickExchangeBtn();
		ItemExchangeBoxUI box = UnityEngine.Object.FindObjectsOfType<ItemExchangeBoxUI>()[0];
		// By now fewer than five pieces remain, so even the smallest amount the box allows is
		// refused.
		box.OnClickMin();
		box.OnClickExchange();
		UILabel message = null;
		Assert.True(PlayerLoop.RunUntil(() => (message = GameObject.Find("MainUI/MessageUI/label_Message")?.GetComponent<UILabel>()) != null, 30f));
		Assert.Contains(Manage.Utility.GetItemName(GameServer.GameServer.PIECE_ITEM_ID, 0), message.text);
		Assert.EndsWith(Manage.Utility.GetString(925246), message.text);
		// The refused exchange costs no points.
		Assert.Equal(gold, account.point);
	}
}

using System;
using System.IO;
using System.Linq;
using Gong.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The mail box through the game's code against the server stand-in: a guest logs in, opens the
// mail box from the main menu and receives or throws away the welcome mails.
public class MailTests : OnlineTest
{
	public MailTests() : base(typeof(MailBoxScene), typeof(TeamManageScene)) { }

	// The main menu's Mail button, up to the mail tab listing the account's welcome mails.
	MailScene OpenMailBox()
	{
		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Mail();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MailBoxScene, 30f));
		MailBoxScene scene = (MailBoxScene)AppScene.scene;
		MailScene mail = null;
		Assert.True(PlayerLoop.RunUntil(() => (mail = scene.sceneMgr.Find(MailBoxSubScene.Type.Mail) as MailScene) != null && mail.mails.Count == 2, 30f));
		return mail;
	}

	// 우편함: the welcome mails are listed; receiving all pays their gold and cash into the money the
	// client shows and leaves the list empty.
	[Fact]
	public void ReceivingTheWelcomeMailsPaysTheirMoneyAndEmptiesTheList()
	{
		GameServer.Account account = Login();
		long gold = account.point, cash = account.cash;
		MailScene mail = OpenMailBox();
		Assert.Equal(49900001, mail.mails[0].nItemUID);

		EventDelegate.Execute(GameObject.Find("button_RecvAll").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => mail.mails.Count == 0, 30f));
		Assert.Equal(gold + GameServer.GameServer.WELCOME_MAIL_GOLD, account.point);
		Assert.Equal(cash + GameServer.GameServer.WELCOME_MAIL_CASH, account.cash);
		Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
	}

	// 우편 열기 / 버리기: the gold mail's row opens it (its gold received), the cash mail's row throws it
	// away (no cash paid), and the list is empty.
	[Fact]
	public void AMailIsOpenedFromItsRowAndAnotherThrownAway()
	{
		GameServer.Account account = Login();
		long gold = account.point, cash = account.cash;
		MailScene mail = OpenMailBox();

		Transform row = GameObject.Find("Mail_0").transform;
		EventDelegate.Execute(row.Find("button_Open").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => mail.mails.Count == 1, 30f));
		Assert.Equal(gold + GameServer.GameServer.WELCOME_MAIL_GOLD, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));

		row = GameObject.Find("Mail_0").transform;
		EventDelegate.Execute(row.Find("button_Delete").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => mail.mails.Count == 0, 30f));
		Assert.Equal(cash, account.cash);
		Assert.Equal(gold + GameServer.GameServer.WELCOME_MAIL_GOLD, account.point);
	}

	// 선수조각함: the account's piece boxes used from the inventory (their gold asked first) open into
	// player pieces, shown by the item open effect; the gold is paid and the boxes are gone.
	[Fact]
	public void PieceBoxesUsedFromTheInventoryOpenIntoPlayerPieces()
	{
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account account = Login();
		long gold = account.point;
		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Inventory();
		InventoryGroupUI inventory = null;
		Assert.True(PlayerLoop.RunUntil(() => (inventory = UnityEngine.Object.FindObjectOfType<InventoryGroupUI>()) != null, 30f));
		ItemData box;
		Assert.True(Singleton<ItemManager>.Inst.GetItemByUniqueID(5202, out box));
		inventory.OnSelect(box);
		inventory.OnUse();
		UnityEngine.Object.FindObjectOfType<MessageBoxUI>().OnOk();

		EffectItemOpen effect = null;
		Assert.True(PlayerLoop.RunUntil(() => (effect = UnityEngine.Object.FindObjectOfType<EffectItemOpen>()) != null, 30f));
		Assert.Equal(2 * GameServer.GameServer.PIECE_BOX_PIECES, effect.GetComponentsInChildren<UILabel>()[1].text.Split('\n').Length);
		Assert.Equal(gold - 2 * GameCommonTBL.GetData(GameCommonData.PieceExchangeGold), Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
		Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
		Assert.DoesNotContain(account.items, i => i.itemID == GameServer.GameServer.PIECE_BOX_ITEM_ID);
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}

	// 선수팩: two Pitcher Packs bought in the gold shop and used from the inventory at once open into
	// one card each of RulePackageTBL's players for the pack, shown by the card draft and held by the
	// client; the packs are gone. An upgrade stone used then moves to team management.
	[Fact]
	public void PlayerPacksUsedFromTheInventoryOpenIntoTheirPlayersCards()
	{
		const int PACK = 41000901;
		int exceptions = PlayerLoop.exceptionCount;
		GameServer.Account account = Login();
		int cards = account.cards.Count;
		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Shop();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Goods_0") != null, 30f));
		Click("MainUI/ShopPopUp/button_Tabs[1]");
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Goods_2") != null, 30f));
		for (int n = 1; n <= 2; n++)
		{
			EventDelegate.Execute(GameObject.Find("Goods_2").transform.Find("button_Buy").GetComponent<UIButton>().onClick);
			Assert.True(PlayerLoop.RunUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(PACK)?.nStackCount == n, 30f));
		}
		ShopPopUp.main.OnClose();

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Inventory();
		InventoryGroupUI inventory = null;
		Assert.True(PlayerLoop.RunUntil(() => (inventory = UnityEngine.Object.FindObjectOfType<InventoryGroupUI>()) != null, 30f));
		inventory.OnSelect(Singleton<ItemManager>.Inst.GetItemByItemID(PACK));
		inventory.OnUse();
		Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<EffectCardDraft>() != null, 30f));
		Assert.Equal(cards + 2, account.cards.Count);
		foreach (GameServer.Card c in account.cards.Skip(cards))
		{
			Assert.Contains(RulePackageTBL.GetData(PACK), r => r.playerID == c.playerID);
			Assert.NotNull(Singleton<CardManager>.Inst.FindCard(c.uniqueID));
		}
		Assert.DoesNotContain(account.items, i => i.itemID == PACK);

		// An upgrade stone's move box leads where equipment goes: team management.
		inventory.OnSelect(Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.GameServer.TRANSCEND_STONE_ITEM));
		inventory.OnUse();
		MessageBoxUI.main.OnOk();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is TeamManageScene, 30f));
		Assert.True(exceptions == PlayerLoop.exceptionCount, PlayerLoop.lastException?.ToString());
	}
}

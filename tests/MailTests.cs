using System;
using System.IO;
using Gong.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The mail box through the game's code against the server stand-in: a guest logs in, opens the
// mail box from the main menu and receives the welcome mail.
public class MailTests : OnlineTest
{
	public MailTests() : base(typeof(MailBoxScene)) { }

	// 우편함: the welcome mail is listed; receiving all pays its gold into the money the client
	// shows and leaves the list empty.
	[Fact]
	public void ReceivingTheWelcomeMailPaysItsGoldAndEmptiesTheList()
	{
		GameServer.Account account = Login();
		long gold = account.point;

		((MainMenuScene)AppScene.scene).sceneUI.OnClick_Mail();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.scene is MailBoxScene, 30f));
		MailBoxScene scene = (MailBoxScene)AppScene.scene;
		MailScene mail = null;
		Assert.True(PlayerLoop.RunUntil(() => (mail = scene.sceneMgr.Find(MailBoxSubScene.Type.Mail) as MailScene) != null && mail.mails.Count == 1, 30f));
		Assert.Equal(49900001, mail.mails[0].nItemUID);

		EventDelegate.Execute(GameObject.Find("button_RecvAll").GetComponent<UIButton>().onClick);
		Assert.True(PlayerLoop.RunUntil(() => mail.mails.Count == 0, 30f));
		Assert.Equal(gold + GameServer.GameServer.WELCOME_MAIL_GOLD, account.point);
		Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
	}
}

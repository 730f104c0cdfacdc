using System.Collections.Generic;
using Manage;

/// <summary>
/// Mailbox mail tab: the mail list (by page) from the server; receiving takes every mail's
/// item at once and the list is asked for again.
/// </summary>
public class MailScene : MailBoxSubScene
{
	public List<MailData> mails { get; private set; }
	public int totalCount { get; private set; }

	public MailScene(MailBoxScene root)
		: base(root, MailBoxSubScene.Type.Mail)
	{
		mails = new List<MailData>();
	}

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(981011));
		sceneUI.ActiveMailUI(OnRecvAll);
		sceneProtocol.OnSend_R_MAIL_LIST(1);
	}

	public override void Exit()
	{
		sceneUI.InActiveMailUI();
		base.Exit();
	}

	public void Apply(Net.MailRecvInfo recvInfo)
	{
		mails = new List<MailData>(recvInfo.mails);
		totalCount = recvInfo.totalCount;
		sceneUI.ApplyMails(mails);
	}

	/// <summary>
	/// 받은 우편들은 목록에서 뺀다.
	/// </summary>
	public void OnReceived(MailOpenInfo openInfo)
	{
		mails.RemoveAll(x => openInfo.openMailUIDs.Contains(x.nMailUID));
		sceneUI.ApplyMails(mails);
	}

	void OnRecvAll()
	{
		if (mails.Count == 0)
			return;
		sceneProtocol.OnSend_R_MAIL_RECV(mails);
	}
}

using System.Collections.Generic;
using Manage;

/// <summary>
/// Mailbox mail tab: the mail list (by page) from the server; a mail is opened (its item received)
/// or thrown away on its own, or every mail's item is received at once.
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
		sceneUI.ActiveMailUI(OnRecvAll, OnOpen, OnDelete);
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

	/// <summary>
	/// 버린 우편은 목록에서 뺀다.
	/// </summary>
	public void OnDeleted(int mailUID)
	{
		mails.RemoveAll(x => x.nMailUID == mailUID);
		sceneUI.ApplyMails(mails);
	}

	void OnOpen(MailData mail)
	{
		sceneProtocol.OnSend_R_MAIL_RECV(new List<MailData> { mail });
	}

	void OnDelete(MailData mail)
	{
		sceneProtocol.OnSend_R_MAIL_DELETE(mail.nMailUID);
	}

	void OnRecvAll()
	{
		if (mails.Count == 0)
			return;
		sceneProtocol.OnSend_R_MAIL_RECV(mails);
	}
}

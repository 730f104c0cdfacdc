/*
 * OnSend methods forward requests to Net.GProtocol. OnRecvMessage routes each reply to a handler
 * that parses it with the matching GProtocol call and then updates whichever sub scene is present,
 * found by type through the scene manager. The exchange request remembers its exchange ID so that
 * a refusal can name what was missing.
 */
using UnityEngine;

/// <summary>
/// While the mailbox scene is alive it owns the network receive callback: mail list/receive/delete,
/// item use/delete and the item exchange; unhandled packets go to GlobalProtocol.
/// </summary>
public class MailBoxSceneProtocol : SceneProtocol<MailBoxScene>
{
	private UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_MAIL_LIST:				OnRecv_A_MAIL_LIST(reader); break;
			case PROTOCOL_TYPE.A_MAIL_RECV:				OnRecv_A_MAIL_RECV(reader); break;
			case PROTOCOL_TYPE.A_MAIL_DELETE:			OnRecv_A_MAIL_DELETE(reader); break;
			case PROTOCOL_TYPE.A_ITEM_USE:				OnRecv_A_ITEM_USE(reader); break;
			case PROTOCOL_TYPE.A_ITEM_DELETE:			OnRecv_A_ITEM_DELETE(reader); break;
			case PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO:	OnRecv_A_ITEM_EXCHANGE_INFO(reader); break;
			case PROTOCOL_TYPE.A_ITEM_EXCHANGE:			OnRecv_A_ITEM_EXCHANGE(reader); break;
			// Any other packet goes to the shared GlobalProtocol handler, so this class handles
			// only the mailbox replies.
			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	T Find<T>(MailBoxSubScene.Type type) where T : MailBoxSubScene
	{
		// Returns null when the scene, its manager or a sub scene of that type is missing, or when
		// the sub scene is not a T. Callers check the result before using it.
		return (scene != null && scene.sceneMgr != null) ? scene.sceneMgr.Find(type) as T : null;
	}

	#region Mail
	public void OnSend_R_MAIL_LIST(int page)
	{
		Net.GProtocol.OnSend_R_MAIL_LIST(page);
	}

	void OnRecv_A_MAIL_LIST(PacketRead reader)
	{
		Net.MailRecvInfo recvInfo = null;
		// The reply is parsed even when no mail sub scene is present, and the result is applied
		// only when both exist.
		Net.Result result = Net.GProtocol.OnRecv_A_MAIL_LIST(reader, out recvInfo);
		MailScene mailScene = Find<MailScene>(MailBoxSubScene.Type.Mail);
		if (result.isOK && mailScene != null)
			mailScene.Apply(recvInfo);
	}

	public void OnSend_R_MAIL_DELETE(int mailUID)
	{
		Net.GProtocol.OnSend_R_MAIL_DELETE(mailUID);
	}

	void OnRecv_A_MAIL_DELETE(PacketRead reader)
	{
		int mailUID = 0;
		Net.Result result = Net.GProtocol.OnRecv_A_MAIL_DELETE(reader, ref mailUID);
		MailScene mailScene = Find<MailScene>(MailBoxSubScene.Type.Mail);
		if (result.isOK && mailScene != null)
			mailScene.OnDeleted(mailUID);
	}

	public void OnSend_R_MAIL_RECV(System.Collections.Generic.List<MailData> mails)
	{
		Net.GProtocol.OnSend_R_MAIL_RECV(mails);
	}

	void OnRecv_A_MAIL_RECV(PacketRead reader)
	{
		MailOpenInfo openInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_A_MAIL_RECV(reader, ref openInfo);
		// A null open info counts as a failure even when the result is OK; in that case the
		// message includes the result text and nothing is refreshed.
		if (!result.isOK || openInfo == null)
		{
			MessageUI.Active(Manage.Utility.GetStringFormat(900926, result.ToString()), -1f, true);
			return;
		}

		// On success, the top money display, the mail list and the inventory are each redrawn.
		MainTopUI.RefreshMyMoney();
		MailScene mailScene = Find<MailScene>(MailBoxSubScene.Type.Mail);
		if (mailScene != null)
			mailScene.OnReceived(openInfo);
		RefreshInven();
	}
	#endregion

	#region Inventory
	public void OnSend_R_ITEM_USE(int uniqueID, int count)
	{
		Net.GProtocol.OnSend_R_ITEM_USE(uniqueID, count);
	}

	void OnRecv_A_ITEM_USE(PacketRead reader)
	{
		Net.ItemUseInfo useInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_A_ITEM_USE(reader, ref useInfo);
		// Unlike mail receive, a failed item use still refreshes the money display and the
		// inventory.
		if (!result.isOK)
			MessageUI.Active(Manage.Utility.GetStringFormat(900926, result.ToString()), -1f, true);
		MainTopUI.RefreshMyMoney();
		RefreshInven();
	}

	public void OnSend_R_ITEM_DELETE(int uniqueID, int count)
	{
		Net.GProtocol.OnSend_R_ITEM_DELETE(uniqueID, count);
	}

	void OnRecv_A_ITEM_DELETE(PacketRead reader)
	{
		Net.ItemUseInfo useInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_A_ITEM_DELETE(reader, ref useInfo);
		if (!result.isOK)
			MessageUI.Active(Manage.Utility.GetStringFormat(900926, result.ToString()), -1f, true);
		// Deletion refreshes only the inventory, not the money display.
		RefreshInven();
	}

	void RefreshInven()
	{
		InventoryGroupScene inventoryScene = Find<InventoryGroupScene>(MailBoxSubScene.Type.Inventory);
		// Does nothing when the inventory sub scene is not present.
		if (inventoryScene != null)
			inventoryScene.RefreshInven();
	}
	#endregion

	#region Exchange
	public void OnSend_R_ITEM_EXCHANGE_INFO()
	{
		Net.GProtocol.OnSend_R_ITEM_EXCHANGE_INFO();
	}

	void OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_ITEM_EXCHANGE_INFO(reader);
		ItemExchangeScene exchangeScene = Find<ItemExchangeScene>(MailBoxSubScene.Type.Exchange);
		// Applied only when the exchange sub scene exists and isEntered is true.
		if (result.isOK && exchangeScene != null && exchangeScene.isEntered)
			exchangeScene.Apply();
	}

	// 교환을 청한 교환 (거절되면 그 재료를 말한다)
	int exchangeUID;

	public void OnSend_R_ITEM_EXCHANGE(byte isEvent, int exchangeUID, int count, int[] invenIDs)
	{
		// Stored before sending so ExchangeRefusal can look up the materials if the reply is a
		// refusal. A second request sent before the reply replaces the stored ID.
		this.exchangeUID = exchangeUID;
		Net.GProtocol.OnSend_R_ITEM_EXCHANGE(isEvent, exchangeUID, count, invenIDs);
	}

	void OnRecv_A_ITEM_EXCHANGE(PacketRead reader)
	{
		Net.ExchangeResultInfo info = null;
		Net.Result result = Net.GProtocol.OnRecv_A_ITEM_EXCHANGE(reader, out info);
		// On a refusal, only the message is shown and nothing is refreshed.
		if (!result.isOK)
		{
			MessageUI.Active(ExchangeRefusal(result), -1f, true);
			return;
		}
		MainTopUI.RefreshMyMoney();
		ItemExchangeScene exchangeScene = Find<ItemExchangeScene>(MailBoxSubScene.Type.Exchange);
		if (exchangeScene != null && exchangeScene.isEntered)
			exchangeScene.Refresh();
		RefreshInven();
	}

	/// <summary>
	/// 거절된 교환 : 재료(2)나 교환 비용인 골드(3)가 모자라면 모자란 것을 (IsValidByMoney 의 문구),
	/// 그 밖에는 결과 코드를 알린다.
	/// </summary>
	string ExchangeRefusal(Net.Result result)
	{
		// Looks up the remembered exchange; if it is not found, code 2 falls back to the generic
		// message.
		ItemExchangeData data = Singleton<ItemExchangeManager>.Inst.Get(exchangeUID);
		string name = null;
		// result.server carries the server's code; codes other than 2 and 3 leave name null.
		switch (result.server)
		{
			case 2: name = (data != null) ? Manage.Utility.GetItemName(data.MaterialUID[0], 0, false) : null; break;
			case 3: name = Manage.Utility.GetString(900083); break;
		}
		// For example, code 2 with a known exchange shows the first material's name in a color tag
		// followed by a fixed text, while code 5 shows the generic message with the result.
		if (string.IsNullOrEmpty(name))
			return Manage.Utility.GetStringFormat(999024, result.ToString());
		return string.Format("[00deff]{0}[-] {1}", name, Manage.Utility.GetString(925246));
	}
	#endregion
}

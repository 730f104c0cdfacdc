/*
 * Drives the mailbox screen's tab buttons, mail list and two side panels, but never picks the
 * visible tab itself. A tab click only raises onTab, and whoever handles it then calls the
 * matching Active or InActive methods. ActiveMailUI stores the receive-all, open and delete
 * callbacks, which the button and the list rows later forward to. ApplyMails rebuilds the rows
 * from a mail list. Init must run first, because it wires the clicks and starts with every panel
 * hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mailbox scene's screen: the three tab buttons, the mail list (a MailItemUI row each, named
/// Mail_N), and the inventory and exchange panels that the tabs show.
/// </summary>
public class MailBoxSceneUI : UIBase
{
	[SerializeField] UIButton button_Mail;
	[SerializeField] UIButton button_Inventory;
	[SerializeField] UIButton button_Exchange;

	[SerializeField] GameObject group_Mail;
	[SerializeField] Unit.ScrollViewUI unit_MailList;
	[SerializeField] UIButton button_RecvAll;

	[SerializeField] InventoryGroupUI inventoryUI;
	[SerializeField] ItemExchangeUI exchangeUI;

	public Action<MailBoxSubScene.Type> onTab;
	Action onRecvAll;
	Action<MailData> onOpen;
	Action<MailData> onDelete;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(button_Mail != null ? button_Mail.GetComponentInChildren<UILabel>() : null, 981011);
		UIUtil.SetLabel(button_Inventory != null ? button_Inventory.GetComponentInChildren<UILabel>() : null, 981012);
		AddClick(button_Mail, () => OnTab(MailBoxSubScene.Type.Mail));
		AddClick(button_Inventory, () => OnTab(MailBoxSubScene.Type.Inventory));
		AddClick(button_Exchange, () => OnTab(MailBoxSubScene.Type.Exchange));
		// The lambda reads onRecvAll at click time, so the button does nothing once InActiveMailUI
		// has cleared it.
		AddClick(button_RecvAll, () => { if (onRecvAll != null) onRecvAll(); });
		if (unit_MailList != null)
			unit_MailList.Init();

		// 탭이 들어올 때 자기 패널을 켠다
		if (group_Mail != null)
			group_Mail.SetActive(false);
		InActiveInventoryUI();
		InActiveExchangeUI();
	}

	static void AddClick(UIButton button, EventDelegate.Callback call)
	{
		if (button != null)
			EventDelegate.Add(button.onClick, call);
	}

	void OnTab(MailBoxSubScene.Type type)
	{
		if (onTab != null)
			onTab(type);
	}

	#region Mail
	public void ActiveMailUI(Action recvAll, Action<MailData> open, Action<MailData> delete)
	{
		onRecvAll = recvAll;
		onOpen = open;
		onDelete = delete;
		if (group_Mail != null)
			group_Mail.SetActive(true);
	}

	public void InActiveMailUI()
	{
		onRecvAll = null;
		if (group_Mail != null)
			group_Mail.SetActive(false);
	}

	public void ApplyMails(List<MailData> mails)
	{
		if (unit_MailList != null)
		{
			// The list is rebuilt from scratch on each call; 3 mails give rows Mail_0, Mail_1 and
			// Mail_2, and a null row that is skipped still uses up its number, leaving a gap.
			unit_MailList.RemoveAll();
			for (int i = 0; i < mails.Count; ++i)
			{
				MailItemUI item = unit_MailList.AddItem<MailItemUI>();
				if (item == null) continue;
				item.gameObject.name = "Mail_" + i;
				// Rows get OnOpen and OnDelete rather than the stored callbacks, so a later
				// ActiveMailUI call changes what the existing rows do.
				item.Apply(mails[i], OnOpen, OnDelete);
			}
			unit_MailList.Reposition();
		}
		// This runs even when there is no list, so receive-all is disabled whenever the mail list
		// is empty.
		if (button_RecvAll != null)
			button_RecvAll.isEnabled = mails.Count > 0;
	}

	void OnOpen(MailData mail)
	{
		if (onOpen != null)
			onOpen(mail);
	}

	void OnDelete(MailData mail)
	{
		if (onDelete != null)
			onDelete(mail);
	}
	#endregion

	#region Inventory
	/// <summary>
	/// Returns null when no inventory panel is assigned, so the caller has to check before filling
	/// it.
	/// </summary>
	public InventoryGroupUI ActiveInventoryUI()
	{
		if (inventoryUI != null)
			inventoryUI.SetActive(true);
		return inventoryUI;
	}

	public void InActiveInventoryUI()
	{
		if (inventoryUI != null)
			inventoryUI.SetActive(false);
	}
	#endregion

	#region Exchange
	public ItemExchangeUI ActiveExchangeUI()
	{
		if (exchangeUI != null)
			exchangeUI.SetActive(true);
		return exchangeUI;
	}

	public void InActiveExchangeUI()
	{
		if (exchangeUI != null)
			exchangeUI.SetActive(false);
	}
	#endregion
}

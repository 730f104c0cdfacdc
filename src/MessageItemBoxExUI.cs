/*
 * Shows a confirmation dialog with a single reward, either a player card or an item icon, above a
 * title, message and one or two buttons. OpenDialog activates the dialog, shows only the matching
 * reward panel and fills it, then Apply sets the callback, button texts and title. Inspector-wired
 * fields and nested panel classes hold the widgets. Every close path ends in OnMessage, which
 * hides the dialog and runs the callback once.
 */
using System;
using UnityEngine;
using Manage;

public class MessageItemBoxExUI : UIBase {
	public enum TYPE
	{
		Player,
		Item
	}

	private dgMsgInvoke	onMessage { get; set; }

	/// <summary>
	/// Activates the UI on every call; no instance is cached. If activation fails, nothing is
	/// filled and null is returned.
	/// </summary>
	public static MessageItemBoxExUI OpenDialog(MessageItemBoxExUI.TYPE type, int itemId, int itemcount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null) {
		MessageItemBoxExUI ui = MainUI.ActiveUI<MessageItemBoxExUI>(UI.MessageItemBoxEx, new UIResc("BoxUI/MessageItemBoxEx"));
		if(null != ui) {
			if(type == TYPE.Player) {
				ui.reward_Item.SetActive(false);
				ui.reward_Player.SetActive(true);
				ui.reward_Player.Apply(itemId, itemcount);
			} else {
				ui.reward_Player.SetActive(false);
				ui.reward_Item.SetActive(true);
				ui.reward_Item.Apply(itemId, itemcount);
			}
			ui.Apply(msgType, onMsg, notiType,  title, msg, ok, cancel);
		}

		return ui;
	}

	public override void	Init() {
		base.Init();

		this.onMessage	= null;
	}

	public override void	Clear() {
		this.onMessage	= null;
		base.Clear();
	}

	/// <summary>
	/// Plays the cancel sound and resolves the pending callback with the visible layout's default
	/// answer.
	/// </summary>
	public override bool	Shuts() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnBreak ();
		return true;
	}

	/// <summary>
	/// Message types other than Ok and OkCancel leave both buttons as they were. Empty texts fall
	/// back to string-table entries, and Question uses the same fallback title as Notification. Any
	/// other notification type keeps the given title, even when it is empty.
	/// </summary>
	public void	Apply(MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null){
		if(null != this.onMessage) {
			this.onMessage	= null;
		}
		this.onMessage	= onMsg;

		switch(msgType) {
		case MsgType.Ok :
			OneBtn.SetActive(true);
			TwoBtn.SetActive(false);
			ok = !string.IsNullOrEmpty(ok) ? ok : Utility.GetString( 900081);
			UIUtil.SetLabel(OneBtn, "Label_Ok", ok);
			break;
		case MsgType.OkCancel :
			OneBtn.SetActive(false);
			TwoBtn.SetActive(true);
			ok = !string.IsNullOrEmpty(ok) ? ok :  Utility.GetString( 900081);
			UIUtil.SetLabel(TwoBtn, "Label_Ok", ok);
			cancel = !string.IsNullOrEmpty(cancel) ? cancel : Utility.GetString( 900082);
			UIUtil.SetLabel(TwoBtn, "Label_Cancel", cancel);
			break;
		}
		switch(notiType) {
		case NotiType.Alert :
			title = !string.IsNullOrEmpty(title) ? title : Utility.GetString( 900087); //경고
			break;
		case NotiType.Notification	: 
			title = !string.IsNullOrEmpty(title) ? title : Utility.GetString( 900088); //안내
			break;
		case NotiType.Question :
			title = !string.IsNullOrEmpty(title) ? title : Utility.GetString( 900088); //안내
			break;
		}

		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);
	}

	//------------------------------------------------------------------------------------- 
	//UI Control
	//------------------------------------------------------------------------------------- 
	[SerializeField]
	private UILabel	label_Title = null;
	[SerializeField]
	private UILabel label_Message = null;
	[SerializeField]
	private GameObject OneBtn = null;
	[SerializeField]
	private GameObject TwoBtn = null;

	[SerializeField]
	private RewardItemBox_Item reward_Item = null;
	[SerializeField]
	private RewardItemBoxUI_Player reward_Player = null;


	/// <summary>
	/// Base for the two reward panels. itemRoot is both the object that is shown or hidden and the
	/// parent for slots created at run time.
	/// </summary>
	public class RewardItemBoxUI
	{
		[SerializeField]
		protected GameObject itemRoot = null;

		public void SetActive(bool active){
			UIUtil.SetActive (itemRoot, active);
		}
		public virtual void Apply(int itemId, int itemcount){
		}

		protected void AttatchItemBox(GameObject root, GameObject itemBox){
			GameObjectUtil.AttachObject (root, itemBox);
		}

		
	}

	[System.Serializable]
	public class RewardItemBoxUI_Player : RewardItemBoxUI
	{
		[SerializeField]
		Unit.ItemSlotUI itemUI = null;

		/// <summary>
		/// An unknown player id returns early and leaves whatever the panel showed before. The slot
		/// is created from the player prefab only once, attached under itemRoot and reused by later
		/// calls. The caption ends with itemcount in brackets; for example, itemcount 3 gives
		/// "(+3)".
		/// </summary>
		public override void Apply(int itemId, int itemcount){
			PlayerData playerData = PlayerTBL.GetData (itemId);

			if (playerData == null) {
				return;
			}

			if (null == itemUI) {
				GameObject item = MessageItemBoxExUI.GetItemObj (ITEM_BOX_OBJECT.player);

				if (null != item) {
					itemUI = item.GetComponent<Unit.ItemSlotUI> ();
					AttatchItemBox(itemRoot, item);
				}
			}

			if (null != itemUI) {
				itemUI.Apply("Item40600001", string.Format("{0} {1} (+{2})",  Utility.GetPlayerSubYear(playerData.year), playerData.name, itemcount), true);
			}
			
		}
	}

	[System.Serializable]
	public class RewardItemBox_Item : RewardItemBoxUI
	{
		[SerializeField]
		private Unit.ItemUnitUX uiItemUnit;
		[SerializeField]
		private UILabel label_ItemName = null;

		/// <summary>
		/// Reinitialises the item unit on every call before showing the item. The name label
		/// changes only when the item table has the id; otherwise it keeps its earlier text.
		/// </summary>
		public override void Apply(int itemId, int itemcount){
			uiItemUnit.Init (new UIResc(AppResc.uiItemUnit128EQ), true);
			uiItemUnit.Apply (new ItemUnit (itemId, itemcount), true);

			ItemTBLData itemData = ItemTBL.GetData (itemId);
			if (itemData != null) {
				UIUtil.SetLabel(label_ItemName, Utility.GetItemName(itemId, itemcount, true));
			}

		}
	}


	/// <summary>
	/// Here the callback is cleared before it runs, so a handler stored during the callback is
	/// kept.
	/// </summary>
	private void	OnMessage(MsgID msgID) {
		SetActive(false);

		if(null != this.onMessage) {
			dgMsgInvoke handler = this.onMessage;
			this.onMessage	= null;
			handler(msgID);
		}
	}

	/// <summary>
	/// Ok when the single button shows, Cancel when the pair shows. With neither visible, the
	/// callback is not called.
	/// </summary>
	public void OnBreak(){
		if(null != OneBtn && OneBtn.activeSelf) {
			OnMessage(MsgID.Ok);
		}
		if(null != TwoBtn && TwoBtn.activeSelf) {
			OnMessage(MsgID.Cancel);
		}
	}
	//-- Left Button Action
	public void	OnClick_Ok() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		OnMessage(MsgID.Ok);
	}

	//-- Right Button Action
	public void OnClick_Cancel() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnMessage(MsgID.Cancel);
	}

	//---- Get, Set ItemObj
	public static GameObject GetItemObj (ITEM_BOX_OBJECT type)
	{
		// Loads and clones a prefab on each call, and the caller owns the clone. Other enum values
		// give null.
		switch(type)
		{
		case ITEM_BOX_OBJECT.item :
			return GameObject.Instantiate(Resources.Load("BoxUI/ItemBoxEx_ItemUI")) as GameObject;
		case ITEM_BOX_OBJECT.player :
			return GameObject.Instantiate(Resources.Load("BoxUI/ItemBoxEx_PlayerUI")) as GameObject;
		}
		return		null;
	}

}

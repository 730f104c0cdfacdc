/*
 * Shows a dialog listing several reward boxes, for items or players, in a scrollable grid with a
 * title, message and one or two buttons. The data-based OpenDialog overloads build box objects
 * from items, players or a single id and pass them to the list overload, which activates the UI
 * and calls Apply. Apply moves the boxes into the grid, sets the texts and callback, and picks a
 * centred, static layout for fewer than six boxes or a scrolling one otherwise. Closing empties
 * the grid, hides the dialog and runs the callback once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class MessageItemBoxUI : UIBase {
	public enum TYPE
	{
		Player,
		Item
	}

	private dgMsgInvoke	onMessage { get; set; }

	/// <summary>
	/// The boxes must already exist, because Apply reparents them into the grid. If activation
	/// fails, null is returned and the boxes are left unparented.
	/// </summary>
	public static MessageItemBoxUI OpenDialog(List<GameObject> obj, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null) {
		MessageItemBoxUI ui = MainUI.ActiveUI<MessageItemBoxUI>(UI.MessageItemBox, new UIResc("BoxUI/MessageItemBox"));
		if(null != ui) {
			ui.Apply(obj, msgType, onMsg, notiType,  title, msg, ok, cancel);
		}
		return ui;
	}


	/// <summary>
	/// Invalid items are skipped, and a null list counts as empty. If no box is produced, the
	/// dialog is not opened and null is returned. Player captions end with playerEnchant in
	/// brackets; for example, enchant 2 gives "(+2)".
	/// </summary>
	public static MessageItemBoxUI  OpenDialog(List<ItemUnitEx> Itemlist,  List<PlayerBase> PlayerList, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		List<GameObject> list = new List<GameObject>(); 

		if (Itemlist != null) {
			foreach (ItemUnitEx item in Itemlist) {
				if (item.isValid) {
					GameObject itemBox = GetItemObj (ITEM_BOX_OBJECT.item);
					Unit.ItemUnitUI.Apply (itemBox, new ItemUnit (item.itemID, item.itemCount), new Unit.ItemUnitUI.Viewer (false, true, 0.0f), new UIResc (AppResc.uiItemIcon64));

					if (null != itemBox) {
						list.Add (itemBox);
					}
				}
			}
		}

		if (PlayerList != null) {
			foreach (PlayerBase playerData in PlayerList) {
				GameObject playerBox = GetItemObj (ITEM_BOX_OBJECT.player);


				if (null != playerBox) {
					Unit.ItemSlotUI.ApplyItem (playerBox, "Item40600001", string.Format ("{0} {1} (+{2})",  Utility.GetPlayerSubYear (playerData.year), playerData.name, playerData.playerEnchant));
					list.Add (playerBox);
				}


			}
		}

		if (list.Count > 0) {
			return OpenDialog (list, msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		return null;
	}

	/// <summary>
	/// arg1 is a player id or an item id. arg2 is the number in the player's "(+n)" caption or the
	/// item count. An unknown player id logs an error and returns null without opening.
	/// </summary>
	public static MessageItemBoxUI OpenDialog(TYPE type, int arg1, int arg2, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null) {

		
		List<GameObject> list = new List<GameObject>(); 

		GameObject go = null;
		if (type == TYPE.Player) {
			PlayerData playerData = PlayerTBL.GetData(arg1);
			if( playerData == null ) {
				Debug.LogError (string.Format ("선수가 없습니다. playerid : {0}", arg1.ToString ()));
				return null;
			}

			go = GetItemObj (ITEM_BOX_OBJECT.item);
			Unit.ItemSlotUI.ApplyItem(go, "Item40600001" , string.Format("{0} {1} (+{2})", Utility.GetPlayerSubYear(playerData.year) , playerData.name, arg2));
		}
		else
		{
			go = GetItemObj (ITEM_BOX_OBJECT.item);
			Unit.ItemUnitUI.Apply(go, new ItemUnit(arg1, arg2), new Unit.ItemUnitUI.Viewer(false, true, 0.0f), new UIResc(AppResc.uiItemIcon64));
		}

		if (null != go) {
			list.Add(go);
		}

		if (list.Count > 0) {
			return OpenDialog (list, msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		return null;
	}

	public override void	Init() {
		base.Init();

		this.onMessage	= null;
	}

	public override void	Clear() {
		this.onMessage	= null;
		UtilityUI.ClearGridList (grid_Item);
		base.Clear();
	}

	/// <summary>
	/// Resolves the pending callback with the visible layout's default answer; unlike the button
	/// handlers, it plays no sound.
	/// </summary>
	public override bool	Shuts() {
		OnBreak ();
		return true;
	}

	/// <summary>
	/// Previous boxes are cleared before the new ones are added, so repeated opens do not stack.
	/// Each box is reset to zero local position and unit scale, so only the grid decides where it
	/// sits.
	/// </summary>
	public void	Apply(List<GameObject> obj, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null){
		if(null != this.onMessage) {
			this.onMessage	= null;
		}
		this.onMessage	= onMsg;

		UtilityUI.ClearGridList (grid_Item);
		for(int i = 0; i < obj.Count; ++i) {
			obj[i].transform.parent	= grid_Item.transform;
			obj[i].transform.localPosition	= Vector3.zero;
			obj[i].transform.localScale		= Vector3.one;
		}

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
			ok = !string.IsNullOrEmpty(ok) ? ok : Utility.GetString( 900081);
			UIUtil.SetLabel(TwoBtn, "Label_Ok", ok);
			cancel = !string.IsNullOrEmpty(cancel) ?cancel : Utility.GetString( 900082);;
			UIUtil.SetLabel(TwoBtn, "Label_Cancel", cancel);
			break;
		}
		switch(notiType) {
		case NotiType.Alert :
			title = !string.IsNullOrEmpty(title) ? title : Utility.GetString( 900087);			//경고
			break;
		case NotiType.Notification	: 
			title = !string.IsNullOrEmpty(title) ? title : Utility.GetString( 900088);			//안내
			break;
		case NotiType.Question :
			title = !string.IsNullOrEmpty(title) ? title : Utility.GetString( 900088);			//안내
			break;
		default:
			break;
		}

		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);

		// Six is the threshold. With 5 boxes the content is centred and the scroll view is
		// disabled, so it cannot be dragged. With 6 or more it is anchored top-left and scrolling
		// is enabled.
		if (grid_Item.transform.childCount < 6) {
			sv_Item.contentPivot = UIWidget.Pivot.Center;
		} else {
			sv_Item.contentPivot = UIWidget.Pivot.TopLeft;
		}
		// The grid is laid out before the scroll view resets, so the reset works from the new
		// content bounds.
		grid_Item.Reposition ();
		sv_Item.ResetPosition ();
		sv_Item.enabled = grid_Item.transform.childCount <6 ? false : true;
	}

	//------------------------------------------------------------------------------------- 
	//UI Control
	//------------------------------------------------------------------------------------- 
	[SerializeField]
	private UIScrollView	sv_Item = null;
	[SerializeField]
	private UIGrid	grid_Item = null;

	[SerializeField]
	private UILabel	label_Title = null;

	[SerializeField]
	private UILabel 	label_Message = null;
	[SerializeField]
	private GameObject 	OneBtn = null;
	[SerializeField]
	private GameObject 	TwoBtn = null;


	/// <summary>
	/// The grid is emptied before the dialog hides, so the shown boxes go with it. The callback is
	/// copied and cleared before it runs, which keeps any handler set during it.
	/// </summary>
	private void	OnMessage(MsgID msgID) {
		UtilityUI.ClearGridList (grid_Item);
		SetActive(false);

		if(null != this.onMessage) {
			dgMsgInvoke handler = this.onMessage;
			this.onMessage	= null;
			handler(msgID);
		}
	}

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
		// Loads and clones a prefab from Resources on each call, and the caller owns the result.
		// Other enum values give null.
		switch(type)
		{
		case ITEM_BOX_OBJECT.item :
			return GameObject.Instantiate(Resources.Load("BoxUI/ItemBox_Item")) as GameObject;
		case ITEM_BOX_OBJECT.player :
			return GameObject.Instantiate(Resources.Load("BoxUI/ItemBox_Player")) as GameObject;
		}
		return		null;
	}

	/// <summary>
	/// Builds an item box and fills it by uid and count. If ApplyItem reports failure, the box is
	/// destroyed and null is returned; otherwise the caller owns it.
	/// </summary>
	public static GameObject SetItemIcon(int nItemUID, int nCount = 0) 
	{

		GameObject itemObj = GetItemObj (ITEM_BOX_OBJECT.item);

		if( !Unit.ItemSlotUI.ApplyItem(itemObj,  nItemUID, nCount, true) ) {
			GameObject.Destroy(itemObj);
			return null;
		}
		return	itemObj;
	}
}

/*
 * Shows one shared modal message box with a title, message, optional cost rows and one or two
 * buttons, and hands the user's answer to a caller callback at most once. The static Open
 * overloads create the box on first use and cache it in main, then Apply fills it. Apply first
 * calls OnBreak, so a callback still pending from an earlier Apply gets its default answer.
 * Buttons, Shuts and Close all end in OnMessage, which empties the cost grid, hides the box and
 * invokes the stored callback after clearing it.
 */
using UnityEngine;
using Manage;

public class MessageBoxUI : UIBase
{
	/// <summary>
	/// Callback for the open box. Apply sets it and OnMessage clears it just before running it, so
	/// it fires at most once per Apply.
	/// </summary>
	private dgMsgInvoke				onMessage { get; set; }

	/// <summary>
	/// Box shared by all Open overloads; it is created by the first Open call that finds it null.
	/// </summary>
	public static MessageBoxUI	main { get; set; }

	private UILabel		uiTitle { get; set; }
	private UILabel		uiMessage { get; set; }

	/// <summary>
	/// Outline sprite that Apply tints according to the notification type.
	/// </summary>
	private UISprite	uiOutLine{ get; set; }

	/// <summary>
	/// Template object that Apply clones once per cost row; the clones are parented under gridCost.
	/// </summary>
	private GameObject 	grupCost { get; set; }
	private UIGrid 		gridCost { get; set; }

	private GameObject 	goOneBtn{ get; set; }
	private GameObject 	goTwoBtn{ get; set; }



	/// <summary>
	/// Animation on the BoxArea child; StopAnimation seeks its clip to the last frame.
	/// </summary>
	private Animation	animation { get; set; }


	/// <summary>
	/// Every child is found by its name in the prefab, so a renamed child leaves its field null.
	/// Apply skips the labels, outline and buttons it checks for null.
	/// </summary>
	public override void	Init() {
		base.Init();

		onMessage 	= null;

		uiTitle 	= GameObjectUtil.FindChildComponentByName<UILabel>(this.transform,"Title");
		uiMessage 	= GameObjectUtil.FindChildComponentByName<UILabel>(this.transform,"Message");

		uiOutLine   = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform,"Sp.OutLine");

		grupCost	= GameObjectUtil.FindChildByName (gameObject, "Group_Cost");

		gridCost	= GameObjectUtil.FindChildComponentByName<UIGrid>(this.transform,"Grid_Cost");
		animation	= GameObjectUtil.FindChildComponentByName<Animation>(this.transform,"BoxArea");

		goOneBtn	= GameObjectUtil.FindChildByName(this.gameObject, "OneBtn");

		goTwoBtn	= GameObjectUtil.FindChildByName(this.gameObject, "TwoBtn");

	}

	/// <summary>
	/// Empties the cost grid while gridCost is still set, then drops the references.
	/// </summary>
	public override void	Clear() {
		UtilityUI.ClearGridList (gridCost);

		onMessage	= null;

		uiTitle 	= null;
		uiMessage 	= null;
		uiOutLine   = null;

		grupCost	= null;
		gridCost 	= null;



		goOneBtn	= null;
		goTwoBtn	= null;

		base.Clear();
	}

	/// <summary>
	/// Back or close request. It plays the cancel sound and resolves any pending callback with the
	/// default answer for the visible button layout.
	/// </summary>
	public override bool	Shuts() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Break();
		return true;
	}

	/// <summary>
	/// Both base overloads make the box the first time, show it and return it. A string ID of 0
	/// leaves that text to the default.
	/// </summary>
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, NotiType notiType=NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		// Later calls only refill the cached box through Apply. If activation fails, main stays
		// null and null is returned.
		if (null == main)
			main = MainUI.ActiveUI<MessageBoxUI>(UI.MessageBoxUI, new UIResc("Common/MessageBoxUI"), true, true);
		if (null != main)
			main.Apply(msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
		return main;
	}

	/// <summary>
	/// Only positive IDs are looked up, so a negative ID is treated the same as 0.
	/// </summary>
	public static MessageBoxUI Open(MsgType msgType, dgMsgInvoke onMsg, NotiType notiType=NotiType.Notification, int title = 0, int msg = 0, int ok = 0, int cancel = 0, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		return Open(msgType, onMsg, notiType, (0 < title) ? Utility.GetString(title) : null, (0 < msg) ? Utility.GetString(msg) : null, (0 < ok) ? Utility.GetString(ok) : null, (0 < cancel) ? Utility.GetString(cancel) : null, nCash, nGold, nMileage);
	}

	public static MessageBoxUI Open(MsgType msgType, string msg, dgMsgInvoke onMsg = null, NotiType notiType=NotiType.Notification, string title = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		return Open (msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold);
	}

	public static MessageBoxUI Open(MsgType msgType, int msg, dgMsgInvoke onMsg = null, NotiType notiType=NotiType.Notification, int title = 0, int ok = 0, int cancel = 0, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		return Open (msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold);
	}
	/// <summary>
	/// With isPlayAni false, a box that already exists has its animation jumped to the end before
	/// it is refilled, so it appears without replaying. On the very first open main is still null,
	/// so nothing is stopped.
	/// </summary>
	public static MessageBoxUI Open(MsgType msgType, string msg, bool isPlayAni, dgMsgInvoke onMsg = null, NotiType notiType=NotiType.Notification, string title = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		if(null != MessageBoxUI.main && isPlayAni == false) {
			MessageBoxUI.main.StopAnimation ();
		}
		return Open (msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold);
	}

	public static MessageBoxUI Open(MsgType msgType, int msg, bool isPlayAni, dgMsgInvoke onMsg = null, NotiType notiType=NotiType.Notification, int title = 0, int ok = 0, int cancel = 0, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		if(null != MessageBoxUI.main && isPlayAni == false) {
			MessageBoxUI.main.StopAnimation ();
		}
		return Open (msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold);
	}

	/// <summary>
	/// Resolves a pending callback with the current layout's default answer and hides the box. It
	/// does nothing if no box was ever created.
	/// </summary>
	public static void Close()
	{
		if(null != MessageBoxUI.main) {
			MessageBoxUI.main.Break ();
		}
	}

	/// <summary>
	/// OnBreak runs first, so a callback still pending from an earlier Apply receives its default
	/// answer before it is replaced. Only MsgType.Ok shows the single button and only OkCancel
	/// shows the pair. With any other type both stay hidden, and later closes never call back.
	/// </summary>
	public void	Apply(MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok, string cancel, long nCash, long nGold, long nMileage){
		OnBreak ();

		SetActive (true);


		if(null != onMessage) {
			onMessage	= null;
		}

		onMessage	= onMsg;

		if(null!=this.uiMessage) {
			UIUtil.SetLabel(this.uiMessage, msg, null);
		}

		if(null != goOneBtn ) {
			goOneBtn.SetActive(msgType == MsgType.Ok ? true :false);
			if(goOneBtn.activeSelf){
				UILabel label = GameObjectUtil.FindChildInComponent<UILabel>(goOneBtn.transform);
				// A null or empty button text falls back to a fixed string-table entry.
				if (string.IsNullOrEmpty(ok)){
					ok = Utility.GetString(900951);
				}
				if (label != null && string.IsNullOrEmpty(ok)==false){
					label.text = ok;
				}
			}
		}
		
		if(null != goTwoBtn ) {
			goTwoBtn.SetActive(msgType == MsgType.OkCancel ? true :false);
			if(goTwoBtn.activeSelf){
				// The two-button labels are found by name, whereas the single button uses the
				// first UILabel under it.
				UILabel label = GameObjectUtil.FindChildComponentByName<UILabel> (goTwoBtn.transform, "Label.Ok");
				if (string.IsNullOrEmpty(ok)){
					ok = Utility.GetString(900951);
				}
				if (label != null && string.IsNullOrEmpty(ok)==false){
					label.text = ok;
				}
				
				label = GameObjectUtil.FindChildComponentByName<UILabel> (goTwoBtn.transform, "Label.Cancel");
				if (string.IsNullOrEmpty(cancel)){
					cancel = Utility.GetString(900952);
				}
				if (label != null && string.IsNullOrEmpty(cancel)==false){
					label.text = cancel;
				}
			}
		}

		if(null != uiTitle) {
			// Each known type sets a fallback title and an outline tint: green for Question, red
			// for Alert, blue for Notification. Any other type keeps the previous title text and
			// gets the blue outline.
			switch(notiType) {
			case NotiType.Question:
				string advanceTitle = title;
				if(string.IsNullOrEmpty(title)){
					advanceTitle = Utility.GetString(900958);
				}
				this.uiTitle.text = advanceTitle;
				if(null != uiOutLine) {
					uiOutLine.color = new Color(0f/255f,255f/255f,54f/255f);
				}
				break;
		    case NotiType.Alert:
				string alertTitle = title;
				if(string.IsNullOrEmpty(title)){
					alertTitle = Utility.GetString(900958);
				}
				this.uiTitle.text = alertTitle;
				if(null != uiOutLine) {
					uiOutLine.color = new Color(255f/255f,0f/255f,0f/255f);
				}
				break;
		    case NotiType.Notification:
				string notityTitle = title;
				if(string.IsNullOrEmpty(title)){
					notityTitle = Utility.GetString(900958);
				}
				this.uiTitle.text = notityTitle;
				if(null != uiOutLine) {
					uiOutLine.color = new Color(28/255f,101/255f,181/255f);
				}
				break;
		    default :
				if(null != uiOutLine) {
					uiOutLine.color = new Color(28/255f,101/255f,181/255f);
				}
			    break;
			}
		}	


		// Only -1 means no row; any other value, including 0, adds one. For example, nCash 0,
		// nGold -1 and nMileage 500 give two rows: cash showing 0 and mileage showing 500.
		if (nCash != -1) {
			// Each row is a new clone of the template. OnMessage empties the grid on close, so
			// rows do not pile up across opens.
			GameObject cashGroup = (GameObject)GameObject.Instantiate (grupCost);
			
			UILabel label = null;
			if (null != (label = GameObjectUtil.FindChildComponentByName<UILabel> (cashGroup.transform, "Label_Cost"))) {
				UIUtil.SetLabel (label, Utility.GetMoneyText (nCash));
			}
			UISprite sprite = null;
			if (null != (sprite = GameObjectUtil.FindChildComponentByName<UISprite> (cashGroup.transform, "Sprite_CostIcon"))) {
				sprite.spriteName = "CASH_GOLD_002";
			}
			UIUtil.SetLabel(cashGroup, "Label_CostTitle", 900415);
			cashGroup.transform.parent = gridCost.transform;
			cashGroup.transform.localPosition = Vector3.zero;
			cashGroup.transform.localScale = Vector3.one;

			// Asks the UIGrid to lay out its children again, so the new row is placed beside the
			// earlier ones.
			gridCost.repositionNow = true;
		}
		if (nGold != -1) {
			GameObject goldGroup = (GameObject)GameObject.Instantiate (grupCost);
			

			UILabel label = null;
			if (null != (label = GameObjectUtil.FindChildComponentByName<UILabel> (goldGroup.transform, "Label_Cost"))) {
				UIUtil.SetLabel (label, Utility.GetMoneyText (nGold));
			}
			UISprite sprite = null;
			if (null != (sprite = GameObjectUtil.FindChildComponentByName<UISprite> (goldGroup.transform, "Sprite_CostIcon"))) {
				sprite.spriteName = "CASH_GOLD_001";
			}

			UIUtil.SetLabel(goldGroup, "Label_CostTitle", 900415);
			goldGroup.transform.parent = gridCost.transform;
			goldGroup.transform.localPosition = Vector3.zero;
			goldGroup.transform.localScale = Vector3.one;
			
			gridCost.repositionNow = true;
		}
		if (nMileage != -1) {

			GameObject mileageGroup = (GameObject)GameObject.Instantiate (grupCost);

			UILabel label = null;
			if (null != (label = GameObjectUtil.FindChildComponentByName<UILabel> (mileageGroup.transform, "Label_Cost"))) {
				UIUtil.SetLabel (label, Utility.GetMoneyText (nMileage));
			}
			UISprite sprite = null;
			if (null != (sprite = GameObjectUtil.FindChildComponentByName<UISprite> (mileageGroup.transform, "Sprite_CostIcon"))) {
				sprite.spriteName = "MILEAGE";
			}
			// The mileage row keeps the template's own cost title; only the cash and gold rows set
			// it.
			mileageGroup.transform.parent = gridCost.transform;
			mileageGroup.transform.localPosition = Vector3.zero;
			mileageGroup.transform.localScale = Vector3.one;
			
			gridCost.repositionNow = true;
		}
	}

	public void	Break() {
		OnBreak();
	}

	/// <summary>
	/// The callback runs before the confirm sound plays.
	/// </summary>
	public void	OnOk() {
		OnMessage (MsgID.Ok);
		AppSound.PlayUISound (UIEffectSound.Ok);
	}

	public void	OnCancel() {
		OnMessage (MsgID.Cancel);
		AppSound.PlayUISound (UIEffectSound.Cancel);
	}

	/// <summary>
	/// Answers Ok when the single button shows and Cancel when the pair shows. activeSelf is the
	/// button's own flag and stays true after the box is hidden. A repeat call therefore still runs
	/// OnMessage, but it finds no callback and only clears and hides.
	/// </summary>
	public void OnBreak(){
		if(null != goOneBtn && goOneBtn.activeSelf) {
			OnMessage(MsgID.Ok);
		}
		if(null != goTwoBtn && goTwoBtn.activeSelf) {
			OnMessage(MsgID.Cancel);
		}
	}


	/// <summary>
	/// The callback is copied and nulled before it is invoked. A callback that reopens the box
	/// through Open therefore keeps its new handler and is not called twice.
	/// </summary>
	private void	OnMessage(MsgID msgID) {
		UtilityUI.ClearGridList (gridCost);

		SetActive(false);

		if(null!=onMessage) {
			dgMsgInvoke	invoke	= onMessage;
			onMessage	= null;
			invoke(msgID);
		}
	}

	/// <summary>
	/// Stops the default clip and sets its time to its length, leaving the box in the clip's final
	/// pose. It returns early if no Animation was found.
	/// </summary>
	private void StopAnimation(){
		if (null == animation) {
			return;
		}
		animation.Stop ();
		this.animation [this.animation.clip.name].time = this.animation [this.animation.clip.name].length;
	}
	private void PlayAnimation(){
		animation.Rewind();
		animation.Sample();
		this.animation [this.animation.clip.name].time = 0.0f;
		animation.Play ();
	}
}

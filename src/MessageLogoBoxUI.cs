using UnityEngine;

/// <summary>
/// Message box with the game logo, used at login before the string table is loaded: every text
/// comes from the caller. A cancel caption shows the OK/Cancel pair, none the single OK button.
/// The callback fires at most once per opening.
/// </summary>
public class MessageLogoBoxUI : UIBase
{
	private dgMsgInvoke		onMessage { get; set; }

	public static MessageLogoBoxUI	main { get; set; }

	// The prefab's title, message and button groups (found by their names when not wired).
	[SerializeField] UILabel		label_Title;
	[SerializeField] UILabel		label_Message;
	[SerializeField] GameObject	group_OneBtn;
	[SerializeField] GameObject	group_TwoBtn;

	private UILabel		uiTitle { get; set; }
	private UILabel		uiMessage { get; set; }
	private UISprite	uiOutLine { get; set; }

	private GameObject	goOneBtn { get; set; }
	private GameObject	goTwoBtn { get; set; }

	public override void	Init() {
		base.Init();

		onMessage	= null;

		uiTitle		= (label_Title != null) ? label_Title : GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Title");
		uiMessage	= (label_Message != null) ? label_Message : GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Message");
		uiOutLine	= GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sp.OutLine");

		goOneBtn	= (group_OneBtn != null) ? group_OneBtn : GameObjectUtil.FindChildByName(this.gameObject, "OneBtn");
		goTwoBtn	= (group_TwoBtn != null) ? group_TwoBtn : GameObjectUtil.FindChildByName(this.gameObject, "TwoBtn");
	}

	public override void	Clear() {
		onMessage	= null;

		uiTitle		= null;
		uiMessage	= null;
		uiOutLine	= null;

		goOneBtn	= null;
		goTwoBtn	= null;

		base.Clear();
	}

	public override bool	Shuts() {
		Break();
		return true;
	}

	public static MessageLogoBoxUI Open(dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok, string cancel)
	{
		if (null == main)
			main = MainUI.ActiveUI<MessageLogoBoxUI>(UI.MessageLogoBox, new UIResc("Common/MessageLogoBoxUI"), true, true);
		if (null != main)
			main.Apply(onMsg, notiType, title, msg, ok, cancel);
		return main;
	}

	public static void Close()
	{
		if (null != main)
			main.Break();
	}

	public void	Apply(dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok, string cancel) {
		// A box still showing is settled first: its callback gets Ok or Cancel before the new one
		// is stored.
		OnBreak();

		SetActive(true);

		onMessage	= onMsg;

		bool isTwoBtn = string.IsNullOrEmpty(cancel) == false;

		UIUtil.SetLabel(uiTitle, title, null);
		UIUtil.SetLabel(uiMessage, msg, null);

		if (null != goOneBtn) {
			goOneBtn.SetActive(isTwoBtn == false);
			if (goOneBtn.activeSelf) {
				UILabel label = GameObjectUtil.FindChildInComponent<UILabel>(goOneBtn.transform);
				if (label != null && string.IsNullOrEmpty(ok) == false)
					label.text = ok;
			}
		}

		if (null != goTwoBtn) {
			goTwoBtn.SetActive(isTwoBtn);
			if (goTwoBtn.activeSelf) {
				UILabel label = GameObjectUtil.FindChildComponentByName<UILabel>(goTwoBtn.transform, "Label.Ok");
				if (label != null && string.IsNullOrEmpty(ok) == false)
					label.text = ok;
				label = GameObjectUtil.FindChildComponentByName<UILabel>(goTwoBtn.transform, "Label.Cancel");
				if (label != null)
					label.text = cancel;
			}
		}

		if (null != uiOutLine) {
			// Same outline colours as MessageBoxUI: green question, red alert, blue notification.
			switch (notiType) {
			case NotiType.Question:	uiOutLine.color = new Color(0f/255f, 255f/255f, 54f/255f);		break;
			case NotiType.Alert:	uiOutLine.color = new Color(255f/255f, 0f/255f, 0f/255f);		break;
			default:				uiOutLine.color = new Color(28/255f, 101/255f, 181/255f);		break;
			}
		}
	}

	public void	Break() {
		OnBreak();
	}

	public void	OnOk() {
		OnMessage(MsgID.Ok);
	}

	public void	OnCancel() {
		OnMessage(MsgID.Cancel);
	}

	/// <summary>
	/// Closing without a button press reports the visible set: Ok for the single button, Cancel
	/// for the pair.
	/// </summary>
	public void OnBreak() {
		if (null != goOneBtn && goOneBtn.activeSelf)
			OnMessage(MsgID.Ok);
		if (null != goTwoBtn && goTwoBtn.activeSelf)
			OnMessage(MsgID.Cancel);
	}

	private void	OnMessage(MsgID msgID) {
		SetActive(false);

		if (null != onMessage) {
			// Cleared before it runs, so a callback that opens another box keeps its own handler.
			dgMsgInvoke invoke = onMessage;
			onMessage = null;
			invoke(msgID);
		}
	}
}

using UnityEngine;

/// <summary>
/// A short message over the screen that goes by itself after its time (-1: the default time).
/// isBlock holds the back key while it shows, isTouchClose lets a touch close it early, onEnd runs
/// when it goes, isSound plays the notice sound.
/// </summary>
public class MessageUI : UIBase
{
	public const float DefaultTime = 2.0f;

	[SerializeField] UILabel label_Message;

	dgOnUIEvent onEnd;
	float remainTime;
	bool isBlock;
	bool isTouchClose;

	public static MessageUI main { get; private set; }

	public string message { get { return (label_Message != null) ? label_Message.text : string.Empty; } }

	public override void Init()
	{
		base.Init();
		main = this;
	}

	public override void Clear()
	{
		onEnd = null;
		if (main == this) main = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		if (isTouchClose) OnClose();
		return isBlock;
	}

	public static MessageUI Active(int stringID, float time = -1f, bool isBlock = true, bool isTouchClose = false, dgOnUIEvent onEnd = null, bool isSound = true)
	{
		return Active(Manage.Utility.GetString(stringID), time, isBlock, isTouchClose, onEnd, isSound);
	}

	public static MessageUI Active(string msg, float time = -1f, bool isBlock = true, bool isTouchClose = false, dgOnUIEvent onEnd = null, bool isSound = true)
	{
		MessageUI ui = MainUI.ActiveUI<MessageUI>(UI.MessageUI, new UIResc("Common/MessageUI"), true, true);
		if (ui == null) return null;

		// 이전 메시지는 끝난 것으로 처리
		ui.Finish();

		UIUtil.SetLabel(ui.label_Message, msg);
		ui.remainTime = (time < 0f) ? DefaultTime : time;
		ui.isBlock = isBlock;
		ui.isTouchClose = isTouchClose;
		ui.onEnd = onEnd;
		ui.SetActive(true);

		if (isSound)
			AppSound.PlayUISound(UIEffectSound.MenuSelect);
		return ui;
	}

	/// <summary>
	/// Takes the message away at once, without its end callback.
	/// </summary>
	public static void Break()
	{
		if (main == null) return;
		main.onEnd = null;
		main.SetActive(false);
	}

	public void OnClose()
	{
		Finish();
	}

	void Update()
	{
		if (!isActive) return;

		remainTime -= Time.unscaledDeltaTime;
		if (remainTime <= 0f)
			Finish();
	}

	void Finish()
	{
		bool wasActive = isActive;
		SetActive(false);

		dgOnUIEvent invoke = onEnd;
		onEnd = null;
		if (wasActive && invoke != null)
			invoke();
	}
}

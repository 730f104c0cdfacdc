using UnityEngine;

/// <summary>
/// The "please wait" cover shown while a request is out: Active(true) when it is sent,
/// Active(false) when its answer comes. It lies over every other UI and survives scene changes.
/// </summary>
public class WaitingUI : UIBase
{
	[SerializeField] UILabel label_Message;

	public static WaitingUI main { get; private set; }

	public override void Init()
	{
		base.Init();
		main = this;
	}

	public override void Clear()
	{
		if (main == this) main = null;
		base.Clear();
	}

	/// <summary>
	/// Back key while waiting: swallowed, the answer is still to come.
	/// </summary>
	public override bool Shuts()
	{
		return true;
	}

	public static void Active(bool active = true, string msg = null)
	{
		if (!active && main == null) return;

		WaitingUI ui = MainUI.ActiveUI<WaitingUI>(UI.WaitingUI, new UIResc("Common/WaitingUI"), active, true);
		if (ui == null) return;

		if (ui.label_Message != null)
			UIUtil.SetLabel(ui.label_Message, active && msg != null ? msg : string.Empty);
	}
}

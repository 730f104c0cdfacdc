/*
 * Shows the name of the invited user and keeps the cancel callback until the box closes.
 * Cancelling, including through Shuts, closes the box and then calls the callback once.
 */
using System;
using UnityEngine;

/// <summary>
/// 지명 대전 신청을 보내고 상대의 답을 기다리는 창. 취소하면 신청 취소를 보낸다.
/// </summary>
public class FriendMatchInviteBoxUI : UIBase
{
	[SerializeField] UILabel label_Name;

	Action onCancel;

	public static FriendMatchInviteBoxUI Open(string userName, Action onCancel)
	{
		FriendMatchInviteBoxUI ui = MainUI.ActiveUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI, new UIResc("BoxUI/FriendMatchInviteBoxUI"));
		if (ui != null)
		{
			ui.onCancel = onCancel;
			UIUtil.SetLabel(ui.label_Name, userName);
		}
		return ui;
	}

	public static void Close()
	{
		FriendMatchInviteBoxUI ui = MainUI.GetUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI);
		if (ui != null)
			ui.onCancel = null;
		MainUI.InactiveUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI);
	}

	public void OnClickCancel()
	{
		// The callback is read before Close clears it, so it runs once, after the box is hidden. A
		// Close from elsewhere drops the callback without calling it.
		Action cancel = onCancel;
		Close();
		if (cancel != null)
			cancel();
	}

	public override bool Shuts()
	{
		OnClickCancel();
		return true;
	}
}

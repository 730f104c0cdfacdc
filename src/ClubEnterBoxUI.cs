/*
 * Open shows the box through MainUI and fills it with Apply, which sets the title, shows the club
 * and clears the introduction field. The shared frame's OK runs OnOK and its cancel runs OnClose;
 * Shuts also closes the box and reports it handled.
 */
using UnityEngine;

/// <summary>
/// The join box of a searched club: the club's card and an introduction; OK sends the join
/// request with the user's lineup overall (the answer comes as E_CLUB_JOIN_FINISH).
/// </summary>
public class ClubEnterBoxUI : UIBase
{
	public class SetInfo
	{
		public Club.ClubBase	clubBase;

		public SetInfo(Club.ClubBase clubBase)
		{
			this.clubBase = clubBase;
		}
	}

	[SerializeField] ClubBoxBaseFrameUI	uiBox;
	[SerializeField] Unit.ClubBaseUI	unit_ClubBase;
	[SerializeField] UIInput			input_Introduce;

	SetInfo	setInfo;

	public static ClubEnterBoxUI Open(SetInfo info)
	{
		ClubEnterBoxUI ui = MainUI.ActiveUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI, new UIResc("Club/ClubEnterBoxUI"));
		if (ui != null)
			ui.Apply(info);
		return ui;
	}

	public override void Init()
	{
		base.Init();
		if (uiBox != null)
		{
			uiBox.Init();
			uiBox.onOK = OnOK;
			uiBox.onCancel = OnClose;
		}
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Apply(SetInfo info)
	{
		setInfo = info;
		if (uiBox != null)
			uiBox.SetTitle(970009);
		if (unit_ClubBase != null)
			unit_ClubBase.Apply((info != null) ? info.clubBase : null);
		if (input_Introduce != null)
			input_Introduce.value = string.Empty;
	}

	public void OnOK()
	{
		// Nothing is sent without a club, and the box stays open.
		if (setInfo == null || setInfo.clubBase == null) return;
		AppSound.PlayUISound(UIEffectSound.Ok);

		string introduce = (input_Introduce != null && input_Introduce.value != null) ? input_Introduce.value : string.Empty;
		// The introduction is sent as typed, or empty when the input is missing, and the default
		// roster's total overall is cast to a byte.
		Net.GProtocol.OnSend_N_CLUB_JOIN_SEND(setInfo.clubBase.clubKey, introduce, (byte)Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo));
		OnClose();
	}

	public void OnClose()
	{
		MainUI.InactiveUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI);
	}
}

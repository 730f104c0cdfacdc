/*
 * Final step of club creation, showing the new club's card and a message. OnEnter sets the frame
 * to a title with no buttons, fills the club card, and hands the emblem, the frame and this panel
 * to the reveal effect. It then writes the message. It changes no setup fields, so OnExit and
 * Adjust do nothing.
 */
using UnityEngine;

public class ClubCreateBoxResultUI : UIBase, ClubCreateBoxUI.IState
{
	[SerializeField]
	Unit.StringUIs          unit_Strings;
	[SerializeField]
	GameObject              root_ClubCard;
	[SerializeField]
	UILabel                 label_text;
	[SerializeField]
	ClubCreateBoxEffect     effect_Result;

	ClubCardUI              uiClubCard;

	public override void Init()
	{
		base.Init();

		ApplyString();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		ApplyBox(ref boxUI);
		ApplyClub(setInfo);
		ApplyEffect(ref boxUI, ref setInfo);
		ApplyText();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{

	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null)
			return;

		boxUI.SetTitle(970041);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
	}

	void ApplyEffect(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if (effect_Result != null)
			effect_Result.Apply(setInfo.clubBase.emblem, boxUI, this);
	}

	void ApplyString()
	{
		if (unit_Strings == null)
			return;
		
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970042);
	}

	void ApplyClub(ClubCreateBoxUI.SetInfo setInfo)
	{
		setInfo.clubBase.SetDefault();

		if (root_ClubCard == null)
			return;

		// The card is created once and then refreshed with Apply on later visits.
		if (uiClubCard == null)
			uiClubCard = ClubCardUI.Add(root_ClubCard, setInfo.clubBase);
		else
			uiClubCard.Apply(setInfo.clubBase);
	}

	void ApplyText()
	{
		// The message shows the ClubManager's club key minus 10000; for example, key 10025 gives
		// 25.
		if (label_text != null)
			UIUtil.SetLabel(label_text, Manage.Utility.GetStringFormat(970043,
			                                                           Singleton<ClubManager>.Inst.clubBase.clubKey - 10000));
	}
}

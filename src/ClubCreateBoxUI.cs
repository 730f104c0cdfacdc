using UnityEngine;
using System;

/// <summary>
/// The club create/setup box. It walks its states on one frame: the main page (create or setup),
/// the emblem page and the back skin page (each returns to the main page: OK keeps the choice,
/// Cancel drops it), and the result page after the club was founded. Each page is an IState that
/// reads and writes the one SetInfo.
/// </summary>
public class ClubCreateBoxUI : UIBase
{
	public enum State
	{
		None = -1,
		CreateMain = 0,
		Emblem,
		BackSkin,
		Result,
		SetupMain,
		Max
	}

	public interface IState
	{
		void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref SetInfo setInfo);
		void OnExit(ref SetInfo setInfo);
		void Adjust(ref SetInfo setInfo);
	}

	public class SetInfo
	{
		public State				state		= State.CreateMain;
		public Club.ClubBase		clubBase;
		public ClubMemberLevel		myAuthLevel	= ClubMemberLevel.None;
	}

	[SerializeField] ClubBoxBaseFrameUI		uiBox;
	[SerializeField] ClubCreateBoxMainUI	uiCreateMain;
	[SerializeField] ClubCreateBoxEmblemUI	uiEmblem;
	[SerializeField] ClubCreateBoxBackSkinUI	uiBackSkin;
	[SerializeField] ClubCreateBoxResultUI	uiResult;
	[SerializeField] ClubSetupBoxMainUI		uiSetupMain;

	SetInfo	setInfo;
	State	mainState = State.CreateMain;

	public State		state		{ get { return (setInfo != null) ? setInfo.state : State.None; } }
	public SetInfo		info		{ get { return setInfo; } }

	/// <summary>
	/// Called with the edited SetInfo when OK is pressed on the setup page.
	/// </summary>
	public Action<SetInfo>	onSetup	{ get; set; }

	/// <summary>
	/// Called once the box is closed (after the result page, the new club's house is shown).
	/// </summary>
	public Action			onClose	{ get; set; }

	/// <summary>
	/// The box that is open (one at a time), which the create answer is handed to.
	/// </summary>
	public static ClubCreateBoxUI current { get; private set; }

	public static ClubCreateBoxUI Open(SetInfo info)
	{
		GameObject goRoot = (MainUI.main != null) ? MainUI.main.gameObject : null;
		ClubCreateBoxUI ui = UIBase.MakeUI<ClubCreateBoxUI>(goRoot, new UIResc("Club/ClubCreateBoxUI"));
		if (ui != null)
		{
			current = ui;
			ui.Apply(info);
		}
		return ui;
	}

	public override void Init()
	{
		if (uiBox != null)
		{
			uiBox.Init();
			uiBox.onOK = OnOK;
			uiBox.onCancel = OnCancel;
		}
		// Each page readies itself once and shows only while it is the box's state.
		for (State s = State.CreateMain; s < State.Max; s++)
		{
			UIBase page = GetStateUI(s);
			if (page != null)
			{
				page.Init();
				page.SetActive(false);
			}
		}
		base.Init();
	}

	public void Apply(SetInfo info)
	{
		setInfo = (info != null) ? info : new SetInfo();
		if (setInfo.clubBase == null)
			setInfo.clubBase = new Club.ClubBase();

		State first = setInfo.state;
		setInfo.state = State.None;
		ChangeState(first);
	}

	IState GetState(State s)
	{
		switch (s)
		{
			case State.CreateMain:	return uiCreateMain;
			case State.Emblem:		return uiEmblem;
			case State.BackSkin:	return uiBackSkin;
			case State.Result:		return uiResult;
			case State.SetupMain:	return uiSetupMain;
		}
		return null;
	}

	UIBase GetStateUI(State s)
	{
		return GetState(s) as UIBase;
	}

	public void ChangeState(State next)
	{
		IState curr = GetState(setInfo.state);
		if (curr != null)
		{
			curr.OnExit(ref setInfo);
			UIUtil.SetActive(GetStateUI(setInfo.state), false);
		}

		if (next == State.CreateMain || next == State.SetupMain)
			mainState = next;

		setInfo.state = next;

		IState enter = GetState(next);
		if (enter != null)
		{
			UIUtil.SetActive(GetStateUI(next), true);
			enter.OnEnter(ref uiBox, ref setInfo);
		}
	}

	/// <summary>
	/// Opens the emblem page from the main page (the emblem button of the main page).
	/// </summary>
	public void OnClickEmblem()
	{
		if (setInfo.state == State.CreateMain || setInfo.state == State.SetupMain)
		{
			AdjustCurrent();
			ChangeState(State.Emblem);
		}
	}

	public void OnClickBackSkin()
	{
		if (setInfo.state == State.CreateMain || setInfo.state == State.SetupMain)
		{
			AdjustCurrent();
			ChangeState(State.BackSkin);
		}
	}

	void AdjustCurrent()
	{
		IState curr = GetState(setInfo.state);
		if (curr != null)
			curr.Adjust(ref setInfo);
	}

	public void OnOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		switch (setInfo.state)
		{
			case State.CreateMain:
				AdjustCurrent();
				if (!IsValidName(setInfo.clubBase.clubName))
				{
					MessageUI.Active(970024, 1.5f);
					return;
				}
				OnSendCreate();
				break;

			case State.SetupMain:
				AdjustCurrent();
				if (!IsValidName(setInfo.clubBase.clubName))
				{
					MessageUI.Active(970024, 1.5f);
					return;
				}
				if (onSetup != null)
					onSetup(setInfo);
				Close();
				break;

			case State.Emblem:
			case State.BackSkin:
				AdjustCurrent();
				ChangeState(mainState);
				break;

			case State.Result:
				Close();
				break;
		}
	}

	public void OnCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		switch (setInfo.state)
		{
			case State.Emblem:
			case State.BackSkin:
				ChangeState(mainState);
				break;

			default:
				Close();
				break;
		}
	}

	/// <summary>
	/// A club name must have a letter that is not a space.
	/// </summary>
	public static bool IsValidName(string name)
	{
		return !string.IsNullOrEmpty(name) && 0 < name.Trim().Length;
	}

	void OnSendCreate()
	{
		Club.ClubBase cb = setInfo.clubBase;
		byte nation = (cb.nationNO != 0) ? cb.nationNO : (byte)Singleton<UserBase>.Inst.nNation;
		Net.GProtocol.OnSend_R_CLUB_CREATE(cb.clubName, (cb.description != null) ? cb.description : string.Empty, cb.emblem.MakeEmblemKey(),
			(byte)(cb.joinType == Club.JoinType.Max ? Club.JoinType.Free : cb.joinType),
			(byte)(cb.accessType == Club.AccessType.Max ? Club.AccessType.Public : cb.accessType),
			(byte)Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo), nation);
	}

	/// <summary>
	/// The answer to the create request: on success the result page shows the new club.
	/// </summary>
	public void OnCreateResult(bool isSuccess)
	{
		if (isSuccess)
			ChangeState(State.Result);
	}

	public void Close()
	{
		IState curr = GetState(setInfo.state);
		if (curr != null)
			curr.OnExit(ref setInfo);
		setInfo.state = State.None;
		if (current == this)
			current = null;
		Action closed = onClose;
		onClose = null;
		UIBase.DestroyUI(this);
		if (closed != null)
			closed();
	}
}

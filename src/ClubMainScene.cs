using UnityEngine;
using Club;

/// <summary>
/// The club house sub-scene of a member: on entering it asks for the club's info, its member
/// list and their donations; the daily check, the donation, the member menus, the requests to
/// join, the club's setup, its level up and quitting the club go to the server from here, and
/// their answers refresh the screen; the club occupation opens from here.
/// </summary>
public class ClubMainScene : ClubSubScene
{
	// 기부 종류 (ClubDonateTBL uID) : 1 골드, 2 캐시
	public const int DonateGold = 1;
	public const int DonateCash = 2;

	public ClubMainScene(ClubScene root)
		: base(root, Type.Main) { }

	public ClubMainSceneUI	subSceneUI	{ get; private set; }

	public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970428), null);
		subSceneUI = sceneUI.ActiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
		if (subSceneUI != null)
		{
			subSceneUI.onDailyCheck	= OnDailyCheck;
			subSceneUI.onDonate		= OnDonate;
			subSceneUI.onSearch		= OnSearch;
			subSceneUI.onOccupy		= OnOccupy;
			subSceneUI.onSetup		= OnSetup;
			subSceneUI.onLevelUp	= OnLevelUp;
			subSceneUI.onQuit		= OnQuit;
			subSceneUI.onJoinRecv	= OnJoinRecv;
			subSceneUI.onJoinConfirm	= OnJoinConfirm;
			subSceneUI.onJoinDeny		= OnJoinDeny;
			subSceneUI.onMemberControll	= OnMemberControll;
			subSceneUI.Apply();
		}

		Net.GProtocol.OnSend_R_CLUB_MYCLUB_INFO();
		Net.GProtocol.OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey);
		Net.GProtocol.OnSend_R_CLUB_MONEY_DONATE_INFO();
	}

	public override void Exit()
	{
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
		base.Exit();
	}

	public void Refresh()
	{
		if (subSceneUI != null)
			subSceneUI.Apply();
	}

	/// <summary>
	/// Once a day; a check already made is told, not sent.
	/// </summary>
	void OnDailyCheck()
	{
		if (clubMgr.dailyCheck.isCheck)
		{
			MessageUI.Active(970080, 1.5f);
			return;
		}
		Net.GProtocol.OnSend_R_CLUB_ATTENDANCE_RECV();
	}

	/// <summary>
	/// Donates the first gold unit of the donation table; a user with less gold than the unit is
	/// told so and nothing is sent.
	/// </summary>
	void OnDonate()
	{
		ClubDonateData data = ClubDonateTBL.GetMoneyData(DonateGold);
		if (data == null)
			return;

		if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.GOLD) < data.unit)
		{
			MessageUI.Active(970084, 1.5f);
			return;
		}
		Net.GProtocol.OnSend_R_CLUB_MONEY_DONATE(data.unit, 0, data.rewardValue1, data.rewardValue2);
	}

	void OnSearch()
	{
		scene.sceneMgr.Push(Type.Search);
	}

	void OnOccupy()
	{
		scene.sceneMgr.Push(Type.OccupyMain);
	}

	byte myAuthLevel { get { return (byte)clubMgr.myMemberInfo.authLevel; } }

	/// <summary>
	/// A member's menu: withdrawing and appointing go from the user's own authority; the rest is
	/// what any club's member list offers.
	/// </summary>
	void OnMemberControll(ClubMemberControllMenuType type, int userKey)
	{
		Club.User user = clubMgr.members.Find(userKey);
		if (user == null)
			return;
		switch (type)
		{
			case ClubMemberControllMenuType.Withdraw:	Net.GProtocol.OnSned_R_CLUB_MEMBER_EXPEL(userKey, myAuthLevel); break;
			case ClubMemberControllMenuType.ModifyAuth:	Net.GProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(myAuthLevel, userKey, (byte)NextAuthLevel(user.authLevel, clubMgr.myMemberInfo.authLevel)); break;
			default:									ClubInterface.OnMemberControll(type, user); break;
		}
	}

	/// <summary>
	/// 권한 임명 : 한 단계 위로, 내 바로 아래 단계에서는 다시 선수로 (등급 값이 작을수록 높다).
	/// </summary>
	public static ClubMemberLevel NextAuthLevel(ClubMemberLevel level, ClubMemberLevel mine)
	{
		ClubMemberLevel next = ClubMemberLevel.Athlete;
		switch (level)
		{
			case ClubMemberLevel.Athlete:	next = ClubMemberLevel.Coach;		break;
			case ClubMemberLevel.Coach:		next = ClubMemberLevel.HeadCoach;	break;
			case ClubMemberLevel.HeadCoach:	next = ClubMemberLevel.Manager;		break;
		}
		return (mine < next) ? next : ClubMemberLevel.Athlete;
	}

	/// <summary>
	/// The club's setup on the create box's setup page (what the user's authority lets them
	/// change); OK sends it.
	/// </summary>
	void OnSetup()
	{
		ClubCreateBoxUI.SetInfo info = new ClubCreateBoxUI.SetInfo();
		info.state = ClubCreateBoxUI.State.SetupMain;
		info.clubBase = clubMgr.clubBase.Clone();
		info.myAuthLevel = clubMgr.myMemberInfo.authLevel;
		ClubCreateBoxUI box = ClubCreateBoxUI.Open(info);
		if (box != null)
			box.onSetup = OnSendSetup;
	}

	void OnSendSetup(ClubCreateBoxUI.SetInfo info)
	{
		Club.ClubBase cb = info.clubBase;
		Net.GProtocol.OnSend_R_CLUB_INFO_CHANGE((int)info.myAuthLevel, cb.clubName, cb.description ?? string.Empty, cb.emblemKey, (int)cb.joinType, (int)cb.accessType, cb.nationNO);
	}

	/// <summary>
	/// To the next level of ClubLevelUpTBL once the club's exp has reached it; short of it the
	/// user is told and nothing is sent.
	/// </summary>
	void OnLevelUp()
	{
		ClubLevelUpData next = ClubLevelUpTBL.GetData(clubMgr.clubBase.level + 1);
		if (next == null || clubMgr.clubBase.clubExp < next.accLevelupExp)
		{
			MessageUI.Active(string.Format("{0} / {1}", clubMgr.clubBase.clubExp, (next != null) ? next.accLevelupExp : clubMgr.clubBase.clubExp), 1.5f);
			return;
		}
		Net.GProtocol.OnSend_R_CLUB_LEVELUP((byte)next.level);
	}

	void OnQuit()
	{
		Net.GProtocol.OnSend_R_CLUB_QUIT();
	}

	void OnJoinRecv()
	{
		Net.GProtocol.OnSend_R_CLUB_JOIN_RECV_INFO(myAuthLevel, 0);
	}

	void OnJoinConfirm(Club.User user)
	{
		Net.GProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM(user.userKey, myAuthLevel);
	}

	void OnJoinDeny(Club.User user)
	{
		Net.GProtocol.OnSend_R_CLUB_JOIN_RECV_DENY(new System.Collections.Generic.List<int> { user.userKey }, myAuthLevel);
	}
}

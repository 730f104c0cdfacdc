/*
 * Fills the main menu screen from user, club, pass, event and notice data, and turns every button
 * press into a BTN value sent through onClickAction. Each Set method takes one piece of data and
 * shows or hides its part of the screen. RefreshMoneyInfo reads money and notice counts straight
 * from the UserBase and NoticeMarkManager singletons. SetEventInfo keeps its data so that a later
 * banner click can build link data from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu screen: my team and club, money, the monthly pass, the comeback (new user)
/// event, the text banner, and the menu buttons. Every button hands its BTN to onClickAction,
/// which the scene routes to the other modes.
/// </summary>
public class MainMenuSceneUI : UIBase
{
	public enum BTN
	{
		PlayMode, Scout, Mission, TeamManagement, Inventory, Shop, Mail, Friend, Notice, AttendanceCheck,
		Google, FaceBook, Achievement, Banner, Roulette, StarShop, ChainShop, Montyly, EventPopup, NewUser,
		Club, MissionPackage,
	}

	[SerializeField] UILabel label_TeamName;
	[SerializeField] UILabel label_UserKey;
	[SerializeField] UILabel label_ClubName;
	[SerializeField] UILabel label_ClubRank;
	[SerializeField] UILabel label_Cash;
	[SerializeField] UILabel label_Gold;
	[SerializeField] UILabel label_Mileage;
	[SerializeField] GameObject goMonthly;
	[SerializeField] UILabel label_MonthlyTime;
	[SerializeField] GameObject goNewUser;
	[SerializeField] UILabel label_NewUserDay;
	[SerializeField] GameObject goEventInfo;
	[SerializeField] UILabel label_EventTitle;
	[SerializeField] GameObject goNoticeMark_Collection;
	[SerializeField] GameObject goNoticeMark_Roulette;
	[SerializeField] GameObject goNoticeMark_Mission;

	public Action<BTN, object> onClickAction;

	/// <summary>
	/// Last data given to SetEventInfo; OnClick_Banner reads it, and while it is null the banner
	/// click does nothing.
	/// </summary>
	EventPopupData eventData;

	public override void Init()
	{
		base.Init();
		// The money labels are filled at once, before SetMyTeamInfo supplies the team.
		RefreshMoneyInfo();
	}

	//------------------------------------------------
	public void SetMyTeamInfo(UserBase user)
	{
		if (user == null) return;
		UIUtil.SetLabel(label_TeamName, user.TeamName);
		UIUtil.SetLabel(label_UserKey, user.nUserKey.ToString());
		// Money comes from the UserBase singleton, not from the user argument.
		RefreshMoneyInfo();
	}

	/// <summary>
	/// member is null when the user has no club.
	/// </summary>
	public void SetMyClubInfo(Club.User member)
	{
		// Both a member and the ClubManager's club must exist; otherwise the rank label is hidden
		// and the club name is set to an empty string.
		bool isJoin = member != null && Singleton<ClubManager>.Inst.clubBase != null;
		UIUtil.SetActive(label_ClubRank, isJoin);
		UIUtil.SetLabel(label_ClubName, isJoin ? Singleton<ClubManager>.Inst.clubBase.clubName : string.Empty);
		if (isJoin)
			UIUtil.SetLabel(label_ClubRank, member.rank.ToString());
	}

	/// <summary>
	/// The monthly pass shows while one has time left.
	/// </summary>
	public void SetMonthly(List<MonthlyPassData> lstMonthly)
	{
		// The longest remaining time of all passes is shown; a null or empty list, or one with
		// only zero times, hides the pass.
		int seconds = 0;
		if (lstMonthly != null)
			foreach (MonthlyPassData data in lstMonthly)
				seconds = Mathf.Max(seconds, data.monthlyPassSeconds);

		UIUtil.SetActive(goMonthly, 0 < seconds);
		// Seconds are dropped: 93784 seconds (1 day, 2 h, 3 min, 4 s) shows as 1.02:03.
		if (0 < seconds)
			UIUtil.SetLabel(label_MonthlyTime, TimeSpan.FromSeconds(seconds).ToString(@"d\.hh\:mm"));
	}

	/// <summary>
	/// The comeback event button shows only for a user the event targets.
	/// </summary>
	public void SetNewUser(NewDailyData data)
	{
		// Null data counts as not a target and hides the button; for a target the label shows
		// attendRecvCount over loginCnt, e.g. 3/7.
		bool isTarget = data != null && data.isTarget;
		UIUtil.SetActive(goNewUser, isTarget);
		if (isTarget)
			UIUtil.SetLabel(label_NewUserDay, string.Format("{0}/{1}", data.attendRecvCount, data.loginCnt));
	}

	public void SetEventInfo(EventPopupData data)
	{
		eventData = data;
		UIUtil.SetActive(goEventInfo, data != null);
		if (data != null)
			UIUtil.SetLabel(label_EventTitle, data.title);
	}

	public void RefreshMoneyInfo()
	{
		UserBase user = Singleton<UserBase>.Inst;
		UIUtil.SetLabel(label_Cash, Manage.Utility.GetMoneyText(user.GetMoney(E_GAME_MONEY.eGM_CASH)));
		UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(user.GetMoney(E_GAME_MONEY.eGM_POINT)));
		UIUtil.SetLabel(label_Mileage, Manage.Utility.GetMoneyText(user.GetMoney(E_GAME_MONEY.eGM_MILEAGE)));

		NoticeMarkManager noti = Singleton<NoticeMarkManager>.Inst;
		UIUtil.SetActive(goNoticeMark_Collection, 0 < noti.GetNotiData(NoticeType.Collection));
		UIUtil.SetActive(goNoticeMark_Roulette, 0 < noti.GetNotiData(NoticeType.Roulette));
		// The mission mark sums both daily mission counts, so 0 daily and 2 new daily still show
		// it.
		UIUtil.SetActive(goNoticeMark_Mission, 0 < noti.GetNotiData(NoticeType.DailyMission) + noti.GetNotiData(NoticeType.NewDailyMission));
	}

	#region 버튼 이벤트
	/// <summary>
	/// data stays null for every button except Banner, and a press with no subscriber is ignored.
	/// </summary>
	void OnClickAction(BTN btn, object data = null)
	{
		if (onClickAction != null)
			onClickAction(btn, data);
	}

	public void OnClick_PlayMode()			{ OnClickAction(BTN.PlayMode); }
	public void OnClick_Scout()				{ OnClickAction(BTN.Scout); }
	public void OnClick_Mission()			{ OnClickAction(BTN.Mission); }
	public void OnClick_TeamManagement()	{ OnClickAction(BTN.TeamManagement); }
	public void OnClick_Inventory()			{ OnClickAction(BTN.Inventory); }
	public void OnClick_Shop()				{ OnClickAction(BTN.Shop); }
	public void OnClick_Mail()				{ OnClickAction(BTN.Mail); }
	public void OnClick_Friend()			{ OnClickAction(BTN.Friend); }
	public void OnClick_Notice()			{ OnClickAction(BTN.Notice); }
	public void OnClick_AttendanceCheck()	{ OnClickAction(BTN.AttendanceCheck); }
	public void OnClick_Achievement()		{ OnClickAction(BTN.Achievement); }
	public void OnClick_Roulette()			{ OnClickAction(BTN.Roulette); }
	public void OnClick_StarShop()			{ OnClickAction(BTN.StarShop); }
	public void OnClick_ChainShop()			{ OnClickAction(BTN.ChainShop); }
	/// <summary>
	/// Sends BTN.Montyly, which is how the enum spells the monthly button.
	/// </summary>
	public void OnClick_Monthly()			{ OnClickAction(BTN.Montyly); }
	public void OnClick_EventPopup()		{ OnClickAction(BTN.EventPopup); }
	public void OnClick_NewUser()			{ OnClickAction(BTN.NewUser); }
	public void OnClick_Club()				{ OnClickAction(BTN.Club); }
	public void OnClick_MissionPackage()	{ OnClickAction(BTN.MissionPackage); }

	// 텍스트 배너: 배너의 링크로 이동.
	public void OnClick_Banner()
	{
		if (eventData == null) return;
		// A new CommonMainBannerData is built on each click from the stored event's main link, sub
		// link and url.
		CommonMainBannerData banner = new CommonMainBannerData();
		banner.linkCode = eventData.mainLink;
		banner.linkSubCode = eventData.subLink;
		banner.linkURL = eventData.url;
		OnClickAction(BTN.Banner, banner);
	}
	#endregion
}

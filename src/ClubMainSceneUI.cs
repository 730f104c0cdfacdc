using System;
using UnityEngine;

/// <summary>
/// The club house of a member: the club's card and money, its member list (each row with its
/// member menu), the requests to join it, the daily check and the donation buttons, the club's
/// setup, level up, info, community and quit buttons, a button to the club occupation and one
/// back to the club search.
/// </summary>
public class ClubMainSceneUI : UIBase
{
	[SerializeField] Unit.ClubBaseUI	unit_ClubBase;
	[SerializeField] Unit.ScrollViewUI	unit_MemberList;
	[SerializeField] UILabel			label_ClubPoint;
	[SerializeField] UILabel			label_MemberCount;
	[SerializeField] UILabel			label_DailyCheck;
	[SerializeField] UIButton			button_DailyCheck;
	[SerializeField] UIButton			button_Donate;
	[SerializeField] Unit.ScrollViewUI	unit_JoinList;
	[SerializeField] UILabel			label_JoinRecvCount;

	public Action	onDailyCheck	{ get; set; }
	public Action	onDonate		{ get; set; }
	public Action	onSearch		{ get; set; }
	public Action	onOccupy		{ get; set; }
	public Action	onSetup			{ get; set; }
	public Action	onLevelUp		{ get; set; }
	public Action	onQuit			{ get; set; }
	public Action	onJoinRecv		{ get; set; }
	public Action<ClubMemberControllMenuType, int>	onMemberControll	{ get; set; }
	public Action<Club.User>	onJoinConfirm	{ get; set; }
	public Action<Club.User>	onJoinDeny		{ get; set; }

	ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public override void Init()
	{
		base.Init();
		if (unit_MemberList != null) unit_MemberList.Init();
		if (unit_JoinList != null) unit_JoinList.Init();
	}

	public void Apply()
	{
		if (unit_ClubBase != null)
			unit_ClubBase.Apply(clubMgr.clubBase);

		if (clubMgr.clubBase != null)
			UIUtil.SetLabel(label_ClubPoint, Manage.Utility.GetMoneyText(clubMgr.clubBase.clubPoint));

		bool isCheck = clubMgr.dailyCheck != null && clubMgr.dailyCheck.isCheck;
		UIUtil.SetLabel(label_DailyCheck, isCheck ? Manage.Utility.GetString(970080) : Manage.Utility.GetString(970079));
		UIUtil.SetButtonEnable(button_DailyCheck, !isCheck);

		ApplyMembers();
		ApplyJoinRequests();
	}

	void ApplyMembers()
	{
		Club.Users members = clubMgr.members;
		int count = (members != null) ? members.length : 0;
		UIUtil.SetLabel(label_MemberCount, (clubMgr.clubBase != null) ? string.Format("{0} / {1}", count, clubMgr.clubBase.maxMemberCnt) : count.ToString());

		if (unit_MemberList == null) return;
		unit_MemberList.RemoveAll();
		for (int i = 0; i < count; i++)
		{
			ClubMemberControllItemUI item = unit_MemberList.AddItem<ClubMemberControllItemUI>();
			if (item == null) break;
			item.Init();
			item.Apply(members[i]);
			item.onControll = onMemberControll;
		}
		unit_MemberList.Reposition();
		unit_MemberList.ResetPosition();
	}

	/// <summary>
	/// The requests to join that a member who may confirm them asked for, one row each.
	/// </summary>
	void ApplyJoinRequests()
	{
		UIUtil.SetLabel(label_JoinRecvCount, clubMgr.joinRecvCount.ToString());
		if (unit_JoinList == null) return;
		unit_JoinList.RemoveAll();
		for (int i = 0; i < clubMgr.waitingUsers.length; i++)
		{
			ClubJoinRecvItemUI item = unit_JoinList.AddItem<ClubJoinRecvItemUI>();
			if (item == null) break;
			item.Apply(clubMgr.waitingUsers[i]);
			item.onConfirm = onJoinConfirm;
			item.onDeny = onJoinDeny;
		}
		unit_JoinList.Reposition();
	}

	/// <summary>
	/// The club's info box on its level-up rewards.
	/// </summary>
	public void OnClickInfo()
	{
		ClubInterface.OpenInfo(0);
	}

	/// <summary>
	/// The club's community box (notices and news feed).
	/// </summary>
	public void OnClickCommunity()
	{
		ClubInterface.OpenCommunity();
	}

	public void OnClickSetup()		{ OnClick(onSetup); }
	public void OnClickLevelUp()	{ OnClick(onLevelUp); }
	public void OnClickQuit()		{ OnClick(onQuit); }
	public void OnClickJoinRecv()	{ OnClick(onJoinRecv); }

	void OnClick(Action action)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (action != null) action();
	}

	public void OnClickDailyCheck()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onDailyCheck != null) onDailyCheck();
	}

	public void OnClickDonate()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onDonate != null) onDonate();
	}

	public void OnClickSearch()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onSearch != null) onSearch();
	}

	public void OnClickOccupy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onOccupy != null) onOccupy();
	}
}

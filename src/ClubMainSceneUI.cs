using System;
using UnityEngine;

/// <summary>
/// The club house of a member: the club's card and money, its member list, the daily check and
/// the donation buttons, a button to the club occupation and one back to the club search.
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

	public Action	onDailyCheck	{ get; set; }
	public Action	onDonate		{ get; set; }
	public Action	onSearch		{ get; set; }
	public Action	onOccupy		{ get; set; }

	ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public override void Init()
	{
		base.Init();
		if (unit_MemberList != null) unit_MemberList.Init();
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
		}
		unit_MemberList.Reposition();
		unit_MemberList.ResetPosition();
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

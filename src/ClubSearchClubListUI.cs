using UnityEngine;
using System.Collections.Generic;
using Club;

/// <summary>
/// The clubs found by the club search (or, in the JoinSend state, the clubs the user asked to
/// join), one row each, with the button for the next page; a row's Members shows that club's
/// members below, each row with its member menu.
/// </summary>
public class ClubSearchClubListUI : UIBase
{
	[SerializeField] UIGrid		grid_List;
	[SerializeField] UIButton	button_NextPage;
	[SerializeField] GameObject	go_Empty;
	[SerializeField] Unit.ScrollViewUI	unit_MemberList;

	List<ClubSearchListItemUI>	lstItems = new List<ClubSearchListItemUI>();
	MemberListInfo				members;

	public SearchInfo searchInfo { get { return Singleton<ClubManager>.Inst.searchInfo; } }

	public override void Init()
	{
		if (button_NextPage != null)
			EventDelegate.Set(button_NextPage.onClick, OnClickNextPage);
		base.Init();
		if (unit_MemberList != null) unit_MemberList.Init();
	}

	public override void Clear()
	{
		for (int i = 0; i < lstItems.Count; ++i)
			UIBase.DestroyUI(lstItems[i]);
		lstItems.Clear();
		base.Clear();
	}

	public void Apply()
	{
		Refresh();
	}

	/// <summary>
	/// Rows follow searchInfo.lstResult: missing rows are made, spare ones hidden.
	/// </summary>
	public void Refresh()
	{
		List<ClubSearch> result = (searchInfo != null) ? searchInfo.lstResult : null;
		int count = (result != null) ? result.Count : 0;

		GameObject goRoot = (grid_List != null) ? grid_List.gameObject : gameObject;
		while (lstItems.Count < count)
		{
			ClubSearchListItemUI item = UIBase.MakeUI<ClubSearchListItemUI>(goRoot, new UIResc("Club/ClubSearchListItemUI"));
			if (item == null)
				break;
			item.onEnterCancel = OnEnterCancel;
			lstItems.Add(item);
		}

		for (int i = 0; i < lstItems.Count; ++i)
		{
			bool show = i < count;
			lstItems[i].SetActive(show);
			if (show)
				lstItems[i].Apply(result[i]);
		}

		UIUtil.SetActive(go_Empty, count == 0);
		UIUtil.SetActive(button_NextPage, 0 < count && searchInfo != null && !searchInfo.isLastPage);
		if (grid_List != null)
			grid_List.Reposition();
	}

	void OnClickNextPage()
	{
		if (searchInfo != null)
			searchInfo.OnNextPage();
	}

	/// <summary>
	/// The list's states (SearchInfo.SearchState): the clubs searched, or those the user asked.
	/// </summary>
	public void OnClickSearch()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		searchInfo.OnDefault();
	}

	public void OnClickJoinSend()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		searchInfo.searchState = SearchInfo.SearchState.JoinSend;
		Net.GProtocol.OnSend_R_CLUB_JOIN_SEND_INFO();
	}

	void OnEnterCancel(ClubBase club)
	{
		Net.GProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL(club.clubKey);
	}

	/// <summary>
	/// Another club's members, as its member list shows them to a user outside it.
	/// </summary>
	public void ApplyMembers(MemberListInfo info)
	{
		members = info;
		if (unit_MemberList == null) return;
		unit_MemberList.RemoveAll();
		foreach (User user in info.users)
		{
			ClubMemberControllItemUI item = unit_MemberList.AddItem<ClubMemberControllItemUI>();
			if (item == null) break;
			item.Init();
			item.Apply(null, user);
			item.onControll = OnMemberControll;
		}
		unit_MemberList.Reposition();
		unit_MemberList.ResetPosition();
	}

	void OnMemberControll(ClubMemberControllMenuType type, int userKey)
	{
		User user = (members != null) ? members.users.Find(u => u.userKey == userKey) : null;
		if (user != null)
			ClubInterface.OnMemberControll(type, user);
	}
}

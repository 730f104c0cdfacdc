using UnityEngine;
using System.Collections.Generic;
using Club;

/// <summary>
/// The clubs found by the club search, one row each, with the button for the next page.
/// </summary>
public class ClubSearchClubListUI : UIBase
{
	[SerializeField] UIGrid		grid_List;
	[SerializeField] UIButton	button_NextPage;
	[SerializeField] GameObject	go_Empty;

	List<ClubSearchListItemUI>	lstItems = new List<ClubSearchListItemUI>();

	public SearchInfo searchInfo { get { return Singleton<ClubManager>.Inst.searchInfo; } }

	public override void Init()
	{
		if (button_NextPage != null)
			EventDelegate.Set(button_NextPage.onClick, OnClickNextPage);
		base.Init();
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
}

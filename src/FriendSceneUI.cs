/*
 * Draws one friend list and turns button presses into calls on the FriendScene held in scene,
 * which must be set before any button is pressed. Apply destroys the previous rows, clears the
 * selection, and builds one clickable label per friend; clicking a row stores its FriendData in
 * selected. Confirm and Refuse pass selected, which stays null until a row is clicked after the
 * last Apply. The friend request sends the name last given to ApplySearch, not the current input
 * text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 친구 씬의 화면 : 목록 탭(친구, 보낸 요청, 받은 요청, 추천), 고른 목록의 친구들(한 줄에 한 명, 누르면
/// 고른다), 이름 검색 입력과 요청, 고른 친구에게 할 일(수락/취소/라인업, 거절/삭제), 마일리지 보내기/받기.
/// </summary>
public class FriendSceneUI : UIBase
{
	[SerializeField] UILabel label_Count;
	[SerializeField] GameObject grid_Friends;
	[SerializeField] UILabel label_Selected;
	[SerializeField] UIInput input_Search;
	[SerializeField] UILabel label_SearchResult;

	public FriendScene scene { get; set; }

	FriendData selected;
	/// <summary>
	/// The name from the latest search result; empty until ApplySearch is called.
	/// </summary>
	string searchName = string.Empty;
	List<GameObject> items = new List<GameObject>();

	public void Apply(FriendType type, FriendList list)
	{
		foreach (GameObject go in items)
			Object.Destroy(go);
		items.Clear();
		selected = null;
		UIUtil.SetLabel(label_Selected, string.Empty);

		// The enum name and the count, for example "Accept 12".
		UIUtil.SetLabel(label_Count, string.Format("{0} {1}", type, list.Count));
		Transform root = (null != grid_Friends) ? grid_Friends.transform : transform;
		for (int i = 0; i < list.Count; ++i)
		{
			FriendData data = list[i];
			GameObject go = new GameObject("Friend_" + i);
			go.transform.SetParent(root, false);
			UILabel label = go.AddComponent<UILabel>();
			// Only the Accept list shows the online state and a " +" when isRecvOK is set, for
			// example "name on +"; other lists show only the name.
			label.text = (type == FriendType.Accept)
				? string.Format("{0} {1}{2}", data.friendName, data.isOnline ? "on" : "off", data.isRecvOK ? " +" : string.Empty)
				: data.friendName;
			UIButton button = go.AddComponent<UIButton>();
			// data is declared inside the loop, so each row's closure selects its own friend.
			EventDelegate.Add(button.onClick, () => Select(data));
			items.Add(go);
		}
	}

	void Select(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		selected = data;
		UIUtil.SetLabel(label_Selected, data.friendName);
	}

	public void ApplySearch(string name)
	{
		searchName = name;
		UIUtil.SetLabel(label_SearchResult, name);
	}

	#region Button
	public void OnClick_Accept()	{ scene.ChangeList(FriendType.Accept); }
	public void OnClick_Request()	{ scene.ChangeList(FriendType.Request); }
	public void OnClick_Respond()	{ scene.ChangeList(FriendType.Respond); }
	public void OnClick_Recommend()	{ scene.ChangeList(FriendType.Recommend); }

	public void OnClick_Search()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Without an input field the search is sent with an empty string.
		scene.Search(null != input_Search ? input_Search.value : string.Empty);
	}

	// 검색으로 찾은 유저에게 친구 요청
	public void OnClick_FriendRequest()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		scene.Request(searchName);
	}

	public void OnClick_Confirm()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		scene.Confirm(selected);
	}

	public void OnClick_Refuse()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		scene.Refuse(selected);
	}

	public void OnClick_SendMileage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		scene.Mileage(true);
	}

	public void OnClick_RecvMileage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		scene.Mileage(false);
	}

	public void OnClick_Close()
	{
		scene.OnBack();
	}
	#endregion
}

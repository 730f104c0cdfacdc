/*
 * Builds the post-match growth list. Apply removes old rows, sorts a copy of the reward's EXP
 * entries by index, creates one row per entry and lays the grid out again. Each row keeps its
 * player's uID and sends clicks to the panel, which passes them to the callback given to Apply.
 * Clear destroys the rows and drops the callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 경기 뒤 선수 성장 목록: 경험치를 얻은 선수마다 한 줄(이름, 얻은 경험치, 누적 경험치). 줄을
/// 누르면 그 선수의 고유번호를 알린다.
/// </summary>
public class MatchResultGrowthUI : UIBase
{
	[SerializeField] private GameObject root_List;
	[SerializeField] private MatchResultGrowthItemUI prefab_Item;
	[SerializeField] private UIGrid grid_List;

	List<MatchResultGrowthItemUI> items = new List<MatchResultGrowthItemUI>();
	dgOnUIEventArg1 onClickGrow;

	public override void Clear()
	{
		ClearItems();
		onClickGrow = null;
		base.Clear();
	}

	void ClearItems()
	{
		foreach (MatchResultGrowthItemUI item in items)
		{
			if (null != item)
				Destroy(item.gameObject);
		}
		items.Clear();
	}

	public void Apply(Match.GameReward reward, dgOnUIEventArg1 onClick)
	{
		ClearItems();
		// The callback is stored before the reward check, so it is replaced even when no rows are
		// built.
		onClickGrow = onClick;
		if (null == reward || null == reward.addExpList)
			return;

		// Sorting a copy leaves reward.addExpList in its original order.
		List<Match.GameReward.EXP> list = new List<Match.GameReward.EXP>(reward.addExpList);
		list.Sort(Match.GameReward.EXP.CompareByIndex);
		foreach (Match.GameReward.EXP exp in list)
		{
			// Rows go under root_List, or under this panel when it is unset.
			GameObject go = UIUtil.GetPrefab((null != root_List) ? root_List : gameObject, (null != prefab_Item) ? prefab_Item.gameObject : null, true);
			MatchResultGrowthItemUI item = (null != go) ? go.GetComponent<MatchResultGrowthItemUI>() : null;
			// A row whose prefab lacks the item component gets one added; an entry with no
			// instance at all is skipped.
			if (null == item && null != go)
				item = go.AddComponent<MatchResultGrowthItemUI>();
			if (null == item)
				continue;
			item.Apply(exp, OnClickItem);
			items.Add(item);
		}

		if (null != grid_List)
			grid_List.Reposition();
	}

	void OnClickItem(int uID)
	{
		if (null != onClickGrow)
			onClickGrow(uID);
	}
}

/// <summary>
/// 성장 목록의 한 줄.
/// </summary>
public class MatchResultGrowthItemUI : MonoBehaviour
{
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_AddExp;
	[SerializeField] private UILabel label_TotalExp;
	[SerializeField] private UIButton button_Item;

	int uID;
	dgOnUIEventArg1 onClick;

	public void Apply(Match.GameReward.EXP exp, dgOnUIEventArg1 onClickItem)
	{
		uID = exp.uID;
		onClick = onClickItem;

		PlayerData data = PlayerTBL.GetData(exp.pID);
		// Falls back to the player ID as text when PlayerTBL has no entry.
		UIUtil.SetLabel(label_Name, (null != data) ? data.name : exp.pID.ToString());
		UIUtil.SetLabel(label_AddExp, string.Format("+{0}", exp.addExp));
		UIUtil.SetLabel(label_TotalExp, exp.totalExp.ToString());

		if (null != button_Item)
		{
			// Clearing first makes sure the button runs this row's handler only once.
			button_Item.onClick.Clear();
			EventDelegate.Add(button_Item.onClick, OnClickItem);
		}
	}

	void OnClickItem()
	{
		// A click is ignored while no callback is set.
		if (null != onClick)
			onClick(uID);
	}
}

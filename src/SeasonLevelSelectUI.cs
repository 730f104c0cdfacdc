/*
 * Builds one list row per difficulty level from a Season.CreateInfo, in ascending level order, and
 * tracks which level is picked. Each row reports clicks back through OnSelectLevel, which
 * highlights only that row, stores selectLevel and forwards the level through onSelectLevel. Apply
 * and Clear both destroy the old rows first, so rows never pile up across calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 시즌 생성 화면의 난이도 목록: 난이도마다 한 줄(잠긴 난이도는 고를 수 없다), 고른 줄을 표시하고
/// onSelectLevel 로 알린다.
/// </summary>
public class SeasonLevelSelectUI : UIBase
{
	[SerializeField] private GameObject root_List;
	[SerializeField] private SeasonLevelSelectListItem prefab_Item;
	[SerializeField] private UIGrid grid_List;

	public dgOnUIEventArg1 onSelectLevel;
	public int selectLevel { get; private set; }

	List<SeasonLevelSelectListItem> items = new List<SeasonLevelSelectListItem>();

	public override void Clear()
	{
		foreach (SeasonLevelSelectListItem item in items)
		{
			if (null != item)
				UIBase.DestroyUI(item);
		}
		items.Clear();
		onSelectLevel = null;
		selectLevel = 0;
		base.Clear();
	}

	public void Apply(Season.CreateInfo info)
	{
		foreach (SeasonLevelSelectListItem item in items)
		{
			if (null != item)
				UIBase.DestroyUI(item);
		}
		items.Clear();

		if (null == info || null == info.lstCreateInfo)
			return;

		List<int> levels = new List<int>(info.lstCreateInfo.Keys);
		levels.Sort();
		foreach (int level in levels)
		{
			// Rows go under root_List, or under this object when none is set; a row that fails to
			// build is skipped and is simply missing from the list.
			SeasonLevelSelectListItem item = UIBase.MakeUI<SeasonLevelSelectListItem>((null != root_List) ? root_List : gameObject,
				new UIResc("Season/SeasonLevelSelectListItem", prefab_Item), true, false);
			if (null == item)
				continue;
			item.Apply(info.lstCreateInfo[level]);
			item.onSelectLevel = OnSelectLevel;
			items.Add(item);
		}

		if (null != grid_List)
			grid_List.Reposition();
	}

	/// <summary>
	/// 목록에 있는 난이도만 고른다(잠긴 줄은 줄 쪽에서 막는다).
	/// </summary>
	public void OnSelectLevel(int level)
	{
		SeasonLevelSelectListItem selected = items.Find(item => item.SEASON_LEVEL == level);
		// A level with no row is ignored: selectLevel stays as it was and no event fires.
		if (null == selected)
			return;

		selectLevel = level;
		foreach (SeasonLevelSelectListItem item in items)
			item.RefreshSelectStateUI(item == selected);

		if (null != onSelectLevel)
			onSelectLevel(level);
	}
}

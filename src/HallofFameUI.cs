using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hall of fame screen: the top record of each kind, daily and all-time, one row each
/// (HallofFameRecordItem, named HallofFameRecord_N); a row opens its ranking through onClick.
/// </summary>
public class HallofFameUI : UIBase
{
	[SerializeField] Unit.ScrollViewUI unit_ScrollView;
	[SerializeField] UILabel label_Empty;

	Action<HallofFameManager.TYPE, int> onClick;

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	public void Apply(int count, Action<HallofFameManager.TYPE, int> onItemClick)
	{
		onClick = onItemClick;
		RefreshTotalRank(Singleton<HallofFameManager>.Inst.GetData());
	}

	public void RefreshTotalRank(List<HallofFameManager.RecordData> records)
	{
		int count = (records != null) ? records.Count : 0;
		UIUtil.SetActive(label_Empty, count == 0);
		if (unit_ScrollView == null) return;

		unit_ScrollView.RemoveAll();
		for (int i = 0; i < count; ++i)
		{
			HallofFameRecordItem item = unit_ScrollView.AddItem<HallofFameRecordItem>();
			if (item == null) continue;
			item.gameObject.name = "HallofFameRecord_" + i;
			item.Apply(records[i]);
			item.onClick = OnClickItem;
		}
		unit_ScrollView.Reposition();
	}

	void OnClickItem(HallofFameManager.TYPE type, int subType)
	{
		if (onClick != null)
			onClick(type, subType);
	}
}

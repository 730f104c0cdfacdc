using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily mission screen: one row (MissionDailyItemUI, named MissionDaily_N) a mission of today,
/// the ones to reward first; a row's reward button hands its mission to onReward.
/// </summary>
public class MissionDailyUI : UIBase
{
	[SerializeField] Unit.ScrollViewUI unit_ScrollView;
	[SerializeField] UILabel label_Empty;

	public Action<int> onReward;

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	public void Apply(List<MissionDailyData> missions)
	{
		UIUtil.SetActive(label_Empty, missions.Count == 0);
		if (unit_ScrollView == null) return;

		unit_ScrollView.RemoveAll();
		for (int i = 0; i < missions.Count; ++i)
		{
			MissionDailyItemUI item = unit_ScrollView.AddItem<MissionDailyItemUI>();
			if (item == null) continue;
			item.gameObject.name = "MissionDaily_" + i;
			item.Apply(missions[i], OnReward);
		}
		unit_ScrollView.Reposition();
	}

	void OnReward(int missionUID)
	{
		if (onReward != null)
			onReward(missionUID);
	}
}

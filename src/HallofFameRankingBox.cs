/*
 * Open activates or loads the popup and then fills it. Apply records the type and subtype, sets
 * the title, and rebuilds the scroll list with one row per entry, giving each row its index and
 * the lineup callback. Closing plays the cancel sound and deactivates the popup, and the back
 * action always closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ranking of one hall of fame record kind, weekly or all-time: one row (HallofFameRankingBoxItem)
/// per ranked team, the user's own first. A row's lineup button asks for that user's lineup.
/// </summary>
public class HallofFameRankingBox : UIBase
{
	[SerializeField] UILabel label_Title;
	[SerializeField] Unit.ScrollViewUI unit_ScrollView;

	public HallofFameManager.TYPE type { get; private set; }
	public int subType { get; private set; }

	public static HallofFameRankingBox Open(HallofFameManager.TYPE type, int subType, List<HallofFameRankingData> list, Action<int, byte> onClickLineup)
	{
		HallofFameRankingBox ui = MainUI.ActiveUI<HallofFameRankingBox>(UI.HallofFameRankingBox, new UIResc("Mission/HallofFameRankingBox"));
		if (ui != null)
			ui.Apply(type, subType, list, onClickLineup);
		return ui;
	}

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	void Apply(HallofFameManager.TYPE rankType, int rankSubType, List<HallofFameRankingData> list, Action<int, byte> onClickLineup)
	{
		type = rankType;
		subType = rankSubType;
		// The title picks one of two text entries depending on whether the type is TOTAL, then
		// appends the subtype number.
		UIUtil.SetLabel(label_Title, string.Format("{0} {1}", Manage.Utility.GetString(rankType == HallofFameManager.TYPE.TOTAL ? 954002 : 954003), rankSubType));

		// Without a scroll view, only the title is updated.
		if (unit_ScrollView == null) return;
		unit_ScrollView.RemoveAll();
		if (list != null)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				HallofFameRankingBoxItem item = unit_ScrollView.AddItem<HallofFameRankingBoxItem>();
				if (item == null) continue;
				// Each row receives its position in the list as well as its data.
				item.Refresh(list[i], i);
				item.onClick = onClickLineup;
			}
		}
		// Reposition lays out the new rows; ResetPosition then returns the scroll view to its
		// start.
		unit_ScrollView.Reposition();
		unit_ScrollView.ResetPosition();
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<HallofFameRankingBox>(UI.HallofFameRankingBox);
	}

	public override bool Shuts()
	{
		// The back action always closes the popup and reports it as handled.
		OnClick_Close();
		return true;
	}
}

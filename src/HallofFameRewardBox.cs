/*
 * Opens the reward popup and shows the total as money text. Apply then rebuilds a list with one
 * row per ranking entry. Closing plays the OK sound, and the back action always closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Last week's hall of fame rewards: the total received, and the user's rank in each record kind
/// that earned one (HallofFameRankingBoxRewardItem rows).
/// </summary>
public class HallofFameRewardBox : UIBase
{
	[SerializeField] UILabel label_Total;
	[SerializeField] Unit.ScrollViewUI unit_ScrollView;

	public static HallofFameRewardBox Open(int totalValue, List<HallofFameRankingData> list)
	{
		HallofFameRewardBox ui = MainUI.ActiveUI<HallofFameRewardBox>(UI.HallofFameRewardBox, new UIResc("Mission/HallofFameRewardBox"));
		if (ui != null)
			ui.Apply(totalValue, list);
		return ui;
	}

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	void Apply(int totalValue, List<HallofFameRankingData> list)
	{
		UIUtil.SetLabel(label_Total, Manage.Utility.GetMoneyText(totalValue));

		if (unit_ScrollView == null) return;
		unit_ScrollView.RemoveAll();
		if (list != null)
		{
			foreach (HallofFameRankingData data in list)
			{
				HallofFameRankingBoxRewardItem item = unit_ScrollView.AddItem<HallofFameRankingBoxRewardItem>();
				if (item != null)
					item.Refresh((int)data.count, data.rank, data.rank);
			}
		}
		// Only lays the rows out again; the scroll position is left where it was.
		unit_ScrollView.Reposition();
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		MainUI.InactiveUI<HallofFameRewardBox>(UI.HallofFameRewardBox);
	}

	public override bool Shuts()
	{
		OnClick_Close();
		return true;
	}
}

/*
 * Fills the player pack window. Open activates the window and, if it exists, calls Apply with the
 * pack's item ID and players. Init sets the fixed title and prepares the scroll view once. Apply
 * sets the pack name, rebuilds one SmallCardItem per player and resets the scroll. Close plays the
 * cancel sound and deactivates the window; Shuts does the same.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players a player pack item may give: the pack's name and one small card per player.
/// </summary>
public class PackagePlayerListBoxUI : UIBase
{
	[SerializeField] UILabel label_Title;
	[SerializeField] UILabel label_ItemName;
	[SerializeField] Unit.ScrollViewUI unit_ScrollView;

	public static PackagePlayerListBoxUI Open(int itemID, List<PlayerBase> playerList)
	{
		PackagePlayerListBoxUI ui = MainUI.ActiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI, new UIResc("BoxUI/PackagePlayerListBoxUI"));
		if (ui != null)
			ui.Apply(itemID, playerList);
		return ui;
	}

	public override void Init()
	{
		base.Init();
		// The title comes from the text ID 940306 through UIUtil.SetLabel.
		UIUtil.SetLabel(label_Title, 940306);
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	void Apply(int itemID, List<PlayerBase> playerList)
	{
		ItemTBLData itemData = ItemTBL.GetData(itemID);
		// An item ID missing from ItemTBL leaves the name label empty.
		UIUtil.SetLabel(label_ItemName, itemData != null ? itemData.GetItemName() : string.Empty);

		if (unit_ScrollView == null) return;
		// Cards from an earlier Open are removed first, so the list never mixes two packs.
		unit_ScrollView.RemoveAll();
		// A null player list shows an empty scroll view.
		if (playerList != null)
		{
			foreach (PlayerBase player in playerList)
			{
				SmallCardItem card = unit_ScrollView.AddItem<SmallCardItem>();
				if (card != null)
					card.Apply(player);
			}
		}
		// Reposition lays out the new cards, then ResetPosition scrolls back to the start; both
		// run after all cards are added.
		unit_ScrollView.Reposition();
		unit_ScrollView.ResetPosition();
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI);
	}

	public override bool Shuts()
	{
		OnClick_Close();
		return true;
	}
}

/*
 * Fills the roulette labels from RouletteManager and raises onSpin with the roulette kind when a
 * spin button is clicked. Apply draws both boards and the counts. After a spin, ApplyResult shows
 * the reward and refreshes the counts, but leaves the boards unchanged.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The roulette screen: the gold and cash boards (item and count of each slot), the free spins and
/// tickets left, the last reward, and the spin buttons of each kind.
/// </summary>
public class RouletteSceneUI : UIBase
{
	[SerializeField] UILabel label_GoldBoard;
	[SerializeField] UILabel label_CashBoard;
	[SerializeField] UILabel label_FreeCount;
	[SerializeField] UILabel label_Tickets;
	[SerializeField] UILabel label_Result;

	public Action<Roulette.eType> onSpin;

	public void Apply(RouletteManager mgr)
	{
		UIUtil.SetLabel(label_GoldBoard, BoardText(mgr.GetRouletteData(Roulette.eType.GOLD)));
		UIUtil.SetLabel(label_CashBoard, BoardText(mgr.GetRouletteData(Roulette.eType.CASH)));
		ApplyCount(mgr);
	}

	public void ApplyResult(ItemUnitEx reward, RouletteManager mgr)
	{
		// A null reward clears the result label.
		UIUtil.SetLabel(label_Result, reward != null ? Manage.Utility.GetItemName(reward.itemID, reward.itemCount, true) : string.Empty);
		ApplyCount(mgr);
	}

	void ApplyCount(RouletteManager mgr)
	{
		UIUtil.SetLabel(label_FreeCount, mgr.freeRouletteCount.ToString());
		// Tickets are shown as gold count, then cash count, separated by " / ".
		UIUtil.SetLabel(label_Tickets, string.Format("{0} / {1}", Roulette.App.Utility.GetTicketCount(Roulette.eType.GOLD), Roulette.App.Utility.GetTicketCount(Roulette.eType.CASH)));
	}

	static string BoardText(Roulette.RouletteData data)
	{
		// A missing board shows as empty. Null items are skipped, and item names are joined with a
		// comma.
		if (data == null) return string.Empty;
		StringBuilder sb = new StringBuilder();
		foreach (ItemUnitEx item in data.items)
		{
			if (item == null) continue;
			if (sb.Length > 0) sb.Append(", ");
			sb.Append(Manage.Utility.GetItemName(item.itemID, item.itemCount, true));
		}
		return sb.ToString();
	}

	public void OnClick_SpinGold()
	{
		if (onSpin != null) onSpin(Roulette.eType.GOLD);
	}

	public void OnClick_SpinCash()
	{
		if (onSpin != null) onSpin(Roulette.eType.CASH);
	}
}

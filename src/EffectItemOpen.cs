/*
 * Shows the name of the opened item and one line per item obtained from it. Apply looks up each
 * valid entry in ItemTBL and skips entries that are invalid or unknown. It joins the lines with
 * newlines, so an empty or null obtain list leaves the label empty.
 */
using UnityEngine;

/// <summary>
/// 아이템 상자 개봉 연출 : 연 아이템과 얻은 아이템들.
/// </summary>
public class EffectItemOpen : UIBase
{
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Items;

	public static EffectItemOpen Open(int openItemID, ItemUnits obtainItems)
	{
		EffectItemOpen ui = MainUI.ActiveUI<EffectItemOpen>(UI.EffectItemOpen, new UIResc("Effect/EffectItemOpen"));
		if (ui != null)
			ui.Apply(openItemID, obtainItems);
		return ui;
	}

	void Apply(int openItemID, ItemUnits obtainItems)
	{
		ItemTBLData openItem = ItemTBL.GetData(openItemID);
		UIUtil.SetLabel(label_Name, (openItem != null) ? openItem.GetItemName() : string.Empty);

		System.Text.StringBuilder text = new System.Text.StringBuilder();
		if (obtainItems != null)
		{
			foreach (ItemUnitEx item in obtainItems.items)
			{
				ItemTBLData data = item.isValid ? ItemTBL.GetData(item.itemID) : null;
				if (data == null)
					continue;
				if (text.Length > 0)
					text.Append('\n');
				// 선수 조각은 개수 자리에 그 선수의 ID 를 담는다 (조각 하나에 한 줄)
				PlayerData player = (data.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.PlayerPiece) ? PlayerTBL.GetData(item.itemCount) : null;
				// A piece whose player is found uses "{0} ({2})", so the count argument is left
				// out and the player's name is shown. Any other item shows its count, for example
				// "name x3".
				text.AppendFormat((player != null) ? "{0} ({2})" : "{0} x{1}", data.GetItemName(), item.itemCount, (player != null) ? player.name : null);
			}
		}
		UIUtil.SetLabel(label_Items, text.ToString());
	}

	public override bool Shuts()
	{
		MainUI.InactiveUI<EffectItemOpen>(UI.EffectItemOpen);
		return true;
	}
}

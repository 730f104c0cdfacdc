using System;
using UnityEngine;

/// <summary>
/// One goods of the shop: its item and count, its price, and the buy button.
/// </summary>
public class GoodsItemUI : MonoBehaviour
{
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Price;
	[SerializeField] UIButton button_Buy;

	public GoodsData goods { get; private set; }

	public void Apply(GoodsData data, Action<GoodsData> onBuy)
	{
		goods = data;
		GoodsSlotData slot = (data.slotData.Count > 0) ? data.slotData[0] : null;
		UIUtil.SetLabel(label_Name, Manage.Utility.GetItemName(data.itemUID, (slot != null) ? slot.saleCount : 0, true));
		UIUtil.SetLabel(label_Price, (slot != null) ? Manage.Utility.GetMoneyText(slot.salePrice) : string.Empty);
		if (button_Buy != null)
			EventDelegate.Set(button_Buy.onClick, () => onBuy(goods));
	}
}

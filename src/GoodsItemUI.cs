using System;
using UnityEngine;

/// <summary>
/// One goods of the shop: its item, its sale options (GoodsPriceListUI: a slot each, with the
/// count, the bonus and the price of GoodsPriceUI: currency icon, discount, sold out) and the buy
/// button, which buys the option picked (the first until another slot is picked).
/// </summary>
public class GoodsItemUI : MonoBehaviour
{
	[SerializeField] UILabel label_Name;
	[SerializeField] GoodsPriceListUI priceList;
	[SerializeField] UIButton button_Buy;

	public GoodsData goods { get; private set; }
	public int slotIndex { get; private set; }

	public void Apply(GoodsData data, Action<GoodsData, int> onBuy)
	{
		goods = data;
		slotIndex = 0;
		GoodsSlotData slot = (data.slotData.Count > 0) ? data.slotData[0] : null;
		UIUtil.SetLabel(label_Name, Manage.Utility.GetItemName(data.itemUID, (slot != null) ? slot.saleCount : 0, true));
		if (priceList != null)
		{
			priceList.onClickSlot = OnClickSlot;
			priceList.Setup();
			priceList.Adjust(data);
		}
		if (button_Buy != null)
			EventDelegate.Set(button_Buy.onClick, () => onBuy(goods, slotIndex));
	}

	void OnClickSlot(int slotIdx)
	{
		slotIndex = slotIdx;
	}
}

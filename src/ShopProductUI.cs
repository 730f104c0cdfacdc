/*
 * Opens a window for one shop product and shows the name of the item it sells.
 */
using UnityEngine;

/// <summary>
/// 상점 상품 하나를 크게 보여 주는 창 (결제가 끝나면 닫는다).
/// </summary>
public class ShopProductUI : UIBase
{
	[SerializeField] UILabel label_Name;

	public GoodsData goods { get; private set; }

	public static ShopProductUI Open(GoodsData goods)
	{
		ShopProductUI ui = MainUI.ActiveUI<ShopProductUI>(UI.ShopProductUI, new UIResc("Shop/ShopProductUI"));
		if (ui != null)
			ui.Apply(goods);
		return ui;
	}

	void Apply(GoodsData data)
	{
		goods = data;
		ItemTBLData item = (data != null) ? ItemTBL.GetData(data.itemUID) : null;
		// Shows an empty name when goods is null or its item is not in the item table.
		UIUtil.SetLabel(label_Name, (item != null) ? item.GetItemName() : string.Empty);
	}

	public override bool Shuts()
	{
		// Hides itself and returns true to report the close as handled.
		SetActive(false);
		return true;
	}
}

/*
 * Confirmation box for buying a mission package. Open activates the box, remembers the package and
 * the purchase callback, and shows the item name. OK hands the package's goods to that callback
 * without closing the box, and a shut request closes it.
 */
using System;
using UnityEngine;

/// <summary>
/// 미션 패키지 구매 확인 창 : 확인을 누르면 그 상품으로 구매를 넘긴다.
/// </summary>
public class MissionPackagePurchaseBoxUI : UIBase
{
	[SerializeField] UILabel label_Name;

	MissionPackageData data;
	Action<GoodsData> onPurchase;

	public static MissionPackagePurchaseBoxUI Open(MissionPackageData data, Action<GoodsData> onPurchase)
	{
		MissionPackagePurchaseBoxUI ui = MainUI.ActiveUI<MissionPackagePurchaseBoxUI>(UI.MissionPackagePurchaseBoxUI, new UIResc("BoxUI/MissionPackagePurchaseBoxUI"));
		if (ui != null)
		{
			ui.data = data;
			ui.onPurchase = onPurchase;
			ItemTBLData item = (data != null && data.goods != null) ? ItemTBL.GetData(data.goods.itemUID) : null;
			// A missing package, goods entry or item shows an empty name.
			UIUtil.SetLabel(ui.label_Name, (item != null) ? item.GetItemName() : string.Empty);
		}
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<MissionPackagePurchaseBoxUI>(UI.MissionPackagePurchaseBoxUI);
	}

	public void OnClickOK()
	{
		if (onPurchase != null && data != null)
			onPurchase(data.goods);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}

using UnityEngine;
using Gong.Platform;

/// <summary>
/// Buys a cash (in-app) product: the goods' charge product for this build's store goes to the
/// platform's billing (GPSDK.PurchaseItem), whose answer comes back through GPListener. Only a
/// successful billing counts as bought; a failed or cancelled one tells the user.
/// </summary>
public static class PurchaseManager
{
	public static GoodsData purchasing { get; private set; }
	public static GPConstants.EBillingState lastState { get; private set; }

	/// <summary>
	/// False when a purchase is already waiting for its answer or the goods have no product.
	/// </summary>
	public static bool Purchase(GoodsData goods)
	{
		if (goods == null || purchasing != null) return false;

		NewChargeData chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
		if (chargeData == null || string.IsNullOrEmpty(chargeData.itemID))
		{
			Debug.LogErrorFormat("[PURCHASE] no charge product for goods({0}) charge({1})", goods.goodsID, goods.chargeID);
			return false;
		}

		purchasing = goods;
		lastState = GPConstants.EBillingState.EBILLING_FAILED;
		GPListener.onFinishedBilling -= OnFinishedBilling;
		GPListener.onFinishedBilling += OnFinishedBilling;

		WaitingUI.Active(true);
		GPSDK.PurchaseItem(chargeData.itemID);
		return true;
	}

	static void OnFinishedBilling(string state)
	{
		GPListener.onFinishedBilling -= OnFinishedBilling;
		WaitingUI.Active(false);

		int value;
		lastState = int.TryParse(state, out value) ? (GPConstants.EBillingState)value : GPConstants.EBillingState.EBILLING_FAILED;
		purchasing = null;

		if (lastState != GPConstants.EBillingState.EBILLING_SUCCESSED && lastState != GPConstants.EBillingState.EBILLING_SUCCESSED_RESTORE)
			MessageUI.Active(940301, 2);
	}
}

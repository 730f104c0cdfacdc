/// <summary>
/// Settings of this build that the shop reads: the store whose charge products (ChargeTBL's market
/// column) are sold, from the build's market (iOS sells through the iOS store, every other build
/// through the Android one).
/// </summary>
public static class AppConfig
{
	public static int goodsMarket
	{
		get
		{
			return (int)(BuildConfig.buildMarket == BuildMarket.AppStore ? ChargeMarketType.GPS_IOS : ChargeMarketType.GPS_AOS);
		}
	}
}

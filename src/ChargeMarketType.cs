/// <summary>
/// The store a charge product is sold in (ChargeTBL's market column): the platform's store on
/// Android or on iOS, priced in won there and in dollars elsewhere.
/// </summary>
public enum ChargeMarketType
{
	None = 0,
	GPS_AOS,
	GPS_IOS,
}

/// <summary>
/// Shop kinds ShopPopUp.Open takes (6 is the main shop of the menu).
/// </summary>
public static class SHOP_TYPE
{
	public const int ENCHANT = 3;
	public const int MAIN = 6;
}

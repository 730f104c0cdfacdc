/// <summary>
/// Events after which open screens refresh what they show (RefreshUI.Action).
/// </summary>
public enum RefreshType
{
	Shop_Close = 0,
	Shop_ReqeustList,
	Player_Exp,
	Player_Growth,
	Player_Recharter,
	PlayerEnchant_PlayerPrice,
	Auction_Price,
	Club_Notice,
	Club_NewsFeed,
	Club_ShopRefresh,

	Max
}

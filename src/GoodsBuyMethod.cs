/// <summary>
/// 상품을 사는 재화 (Directly 는 마켓 결제)
/// </summary>
public enum GoodsBuyMethod
{
    None = 0,
    Gold,
    Diamond,
    Mileage,
    ClubGold,
    Directly,
}

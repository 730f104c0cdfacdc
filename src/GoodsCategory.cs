/// <summary>
/// 상점 상품 분류 (일반 상점 탭 다음 특수 상품)
/// </summary>
public enum GoodsCategory
{
    None = 0,
    Gold,
    Cash,
    Item,
    Player,
    Package,
    Club,
    Spacial,
    Monthly,
    ComebackPakage,
    Chain,
}

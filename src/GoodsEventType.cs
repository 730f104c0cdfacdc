/// <summary>
/// 상점 상품의 이벤트 종류 (기간 한정, 개인/전체 수량 한정, 무료 상품)
/// </summary>
public enum GoodsEventType
{
    None = 0,
    Period,
    PersonalCount,
    TotalCount,
    FreeNormal,
    FreeLuxury,
    FreeForce,
}

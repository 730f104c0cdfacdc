/// <summary>
/// 아이템 분류 필터 (ItemTBL 의 itemFilter)
/// </summary>
public enum ITEM_FILTER
{
    None = 0,
    Consume = 1,
    Material = 2,
    Package = 3,
    Equip = 4,
    Piece = 5,
}

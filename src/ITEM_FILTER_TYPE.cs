/// <summary>
/// 아이템 목록 필터 (비트 플래그). Max 는 전부.
/// </summary>
[System.Flags]
public enum ITEM_FILTER_TYPE
{
    Package     = 1 << 0,
    RandomPack  = 1 << 1,
    Equip       = 1 << 2,
    Item        = 1 << 3,
    Max         = Package | RandomPack | Equip | Item,
}

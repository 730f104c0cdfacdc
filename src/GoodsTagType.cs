/// <summary>
/// 상품 태그 색
/// </summary>
public enum GoodsTagType
{
    None = 0,
    Red,
    Orange,
    Yellow,
    Green,
    Blue,
}

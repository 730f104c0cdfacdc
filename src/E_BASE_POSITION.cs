/// <summary>
/// 베이스 번호 (Match.BaseType 과 같은 순서)
/// </summary>
public enum E_BASE_POSITION
{
    BOX = 0,
    FIRST,
    SECOND,
    THIRD,
    HOME,
}

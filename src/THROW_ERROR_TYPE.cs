/// <summary>
/// 송구 실책 종류 : 높게, 좌우로 빗나감, 포구 후 더듬기
/// </summary>
public enum THROW_ERROR_TYPE
{
    none = 0,
    High,
    LeftRight,
    Juggle,
}

/// <summary>
/// 응답 결과 바이트 (0 이면 성공).
/// </summary>
public static class INTERNAL_ERROR
{
    public const byte OK = 0;
}

/// <summary>
/// 응답 결과 바이트 (A_SHOP_CHAIN 등).
/// </summary>
public enum RESULT_CODE : byte
{
    SUCCESS = 0,
    FAILED = 1,
}

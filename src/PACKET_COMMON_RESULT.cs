/// <summary>
/// 공통 응답 결과 바이트.
/// </summary>
public enum PACKET_COMMON_RESULT : byte
{
    prSUCCESS = 0,
    prFAILED = 1,
}

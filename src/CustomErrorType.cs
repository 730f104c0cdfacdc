/// <summary>
/// 응답을 읽으면서 클라이언트가 판정한 오류 (Net.Result 의 client 자리, 1001~).
/// </summary>
public enum CustomErrorType : ushort
{
    CONNECTION_NO_CHAIN_DATA = 1001,
    CONNECTION_END_CHAIN_DATA = 1002,
    HOMERUNMODE_WRONG_PROGRAM_FLOW = 1003,
}

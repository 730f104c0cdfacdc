/// <summary>
/// 시즌 응답을 읽으면서 클라이언트가 판정한 오류 (Net.Result 의 client 자리).
/// </summary>
public enum ERROR_CODE : ushort
{
    ERROR_GENERAL = 1001,
    CLIENT_MISSION_DB_NULL = 1002,
    CLIENT_MATCH_DB_NULL = 1003,
}

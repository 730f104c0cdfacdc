/// <summary>
/// 시즌 경기 응답을 읽다가 멈춘 이유 (Net.Result 의 client 자리).
/// </summary>
public enum ERR_SEASON : ushort
{
    EXIT_INVALID_VALUE = 1011,
    EXIT_NO_DATA = 1012,
}

/// <summary>
/// 시즌 응답 오류의 분류 (Net.Result 의 server 자리). 코드는 ERROR_CODE.
/// </summary>
public enum ERROR_TYPE : ushort
{
    ERROR_SERVER_SET = 0,
}

// 서버 결과 코드 (Result.server).
public enum ERR_CODE
{
    SUCCESS = 0,
}

// A_GAMEACCOUNT_LOGIN 결과 코드 (Result.code 와 switch 로 비교하므로 int 상수).
public static class LOGIN_RESULT_CODE
{
    public const int SUCCESS = 0x00;                    // 로그인 성공
    public const int NEW_TICKET = 0x01;                 // 재접속 (새 ticket)
    public const int AUTH_FAILED = 0x02;                // 인증 실패
    public const int INCORRECT_REQ = 0x03;              // 잘못된 요청
    public const int GAME_VERSION_UPDATE = 0x0c;        // 필수 업데이트
    public const int GAME_MAINTENANCE = 0x0d;           // 점검 중
    public const int GAME_MAINTENANCE_RECOMMAND = 77;   // 성공 + 업데이트 권장
    public const int GAME_UPDATE_RECOMMAND = 78;        // 재접속 성공 + 업데이트 권장
}

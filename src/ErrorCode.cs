// 서버 결과 코드(작은 값)와 클라이언트 판정 코드(1001~)를 함께 쓴다.
public enum ErrorCode
{
    OK = 0,

    // 이벤트 (A_DAILY_UPDATE_COMEBACK)
    EVENT_END = 1,
    EVENT_DAILY_MAX = 2,

    // 클라이언트 판정
    TRAINING_END_SLOT_NOT_FIND = 1001,
    TRAINING_END_PLAYER_NOT_FIND = 1002,
    ROSTER_PURCHASE_ROSTER_ID_MISSING = 1003,
}

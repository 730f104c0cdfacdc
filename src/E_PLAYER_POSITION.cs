/// <summary>
/// 경기장 위의 역할. 수비 1~9 는 기록지 번호(투수 1, 포수 2 ... 우익수 9), 타자 10, 주자 11~13, 심판 14~17.
/// </summary>
public enum E_PLAYER_POSITION
{
    ePP_NONE = 0,

    ePP_P = 1,
    ePP_C,
    ePP_1B,
    ePP_2B,
    ePP_3B,
    ePP_SS,
    ePP_LF,
    ePP_CF,
    ePP_RF,

    ePP_BATTER = 10,
    ePP_RUNNER_1B,
    ePP_RUNNER_2B,
    ePP_RUNNER_3B,

    ePP_JUDGE_H = 14,
    ePP_JUDGE_1B,
    ePP_JUDGE_2B,
    ePP_JUDGE_3B,

    ePP_COACH_1B,
    ePP_COACH_3B,

    ePP_RUNNER_TOTAL,   // 모든 주자

    TOTAL,              // 역할 수 (역할 없음 표시로도 쓴다)
}

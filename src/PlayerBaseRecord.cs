/// <summary>
/// 선수 테이블의 실제 시즌 기록 항목 (타자 기록 다음 투수 기록)
/// </summary>
public enum PlayerBaseRecord
{
    AB = 0,
    HIT,
    HOMERUN,
    RBI,
    SB,
    Runs,
    Balls,
    SO,
    AVG,
    OBP,
    SLG,

    WIN,
    LOSE,
    SAVE,
    HOLD,
    OUT,
    P_Balls,
    ERA,
    WHIP,

    Max
}

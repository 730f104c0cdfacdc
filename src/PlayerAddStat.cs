/// <summary>
/// 선수에게 더해지는 능력치 (훈련, 덱 효과 등). 투수 7종, 타자 7종.
/// 덱 테이블(TeamDeckTBL)은 같은 칸을 한글 항목 이름으로 부른다.
/// </summary>
public enum PlayerAddStat
{
    P_Power = 0,    // 공격력
    P_Spirits,      // 안정감
    P_Stamina,      // 지구력
    P_Speed,        // 구속
    P_Control,      // 제구력
    P_Movement,     // 변화구
    P_Recovery,     // 구원적성

    B_LContact,     // 타격 (좌투수 상대)
    B_Power,        // 파워
    B_Speed,        // 주력
    B_RContact,     // 타격 (우투수 상대)
    B_Defense,      // 수비력
    B_Throw,        // 송구
    B_Eye,          // 선구안

    Max,

    ATTACK = P_Power,
    STABILITY = P_Spirits,
    STAMINA = P_Stamina,
    SPEED = P_Speed,
    CONTROL = P_Control,
    BREAK = P_Movement,
    RELIEF_AFFINITY = P_Recovery,
    BATTING = B_LContact,
    POWER = B_Power,
    RUNNING = B_Speed,
    STEAL = B_RContact,
    FIELDING = B_Defense,
    THROW = B_Throw,
    EYE = B_Eye,
}

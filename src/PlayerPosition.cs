/// <summary>
/// 선수 포지션. 수비 위치는 기록지 번호(투수 1 ... 우익수 9), 지명타자 0, 그 뒤로 투수 보직.
/// </summary>
public enum PlayerPosition
{
    None = -1,
    DH = 0,
    P,
    C,
    FB,
    SB,
    TB,
    SS,
    LF,
    CF,
    RF,
    SP,
    RP,
    CP,
    SUB,
    Max,
}

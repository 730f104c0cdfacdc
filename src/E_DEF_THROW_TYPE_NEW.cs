/// <summary>
/// 수비 송구 모션. 값은 애니메이터 ThrowType 의 모션 번호 (DefenseAI 가 FastThrowMotion 으로 읽는다) :
/// 1xx 보통, 2xx 한 걸음, 3xx 가볍게, 4xx 반 걸음, 5xx 세 걸음, 6xx 토스 (E_DEF_FAST_THROW_TYPE 와 같은 번호),
/// 7xx 돌며 던지기, 9xx 베이스 점프, 10xx 다이빙 (낮은 데서 던진다), 11xx 옆으로 딛기, 12xx 두 걸음.
/// </summary>
public enum E_DEF_THROW_TYPE_NEW
{
    None = 0,
    THROW_NORMAL1 = 101,
    THROW_ONESTEP1 = 201,
    THROW_ONESTEP2 = 202,
    THROW_ONESTEP3 = 203,
    THROW_ONESTEP4 = 204,
    THROW_ONESTEP5 = 205,
    THROW_EASY1 = 301,
    THROW_EASY2 = 302,
    THROW_HALFSTEP1 = 401,
    THROW_HALFSTEP2 = 402,
    THROW_THREESTEP1 = 501,
    THROW_THREESTEP2 = 502,
    THROW_TOSS2 = 602,
    THROW_TOSS3 = 603,
    THROW_TOSS4 = 604,
    THROW_TOSS5 = 605,
    THROW_TOSS6 = 606,
    THROW_TOSS10 = 610,
    THROW_TURN1 = 701,
    THROW_TURN4 = 704,
    THROW_BASEJUMP1 = 901,
    THROW_DIVING1 = 1001,
    THROW_DIVING2 = 1002,
    THROW_SIDESTEP1 = 1101,
    THROW_SIDESTEP2 = 1102,
    THROW_DOUBLESTEP1 = 1201,
}

/// <summary>
/// 빠른 송구 모션. 값은 애니메이터 ThrowType 의 모션 번호 (6xx 토스).
/// </summary>
public enum E_DEF_FAST_THROW_TYPE
{
    Fast_Toss2 = 602,
    Fast_Toss3 = 603,
    Fast_Toss = 604,
    Fast_Toss_Under_Glove = 605,
    Fast_Toss_Under_RFoot = 606,
    Fast_Toss_Under_LFoot = 608,
    Fast_Toss_Turn_Under = 609,
    Toss_Best = 610,
    Fast_Toss_Runner = 611,
    Fast_Th_Fly = 801,
    Fast_Throw_Runner = 802,
}

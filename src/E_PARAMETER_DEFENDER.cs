/// <summary>
/// 수비(투수/포수/야수) 애니메이터 파라미터 이름. TOTAL 은 "없음" 표시.
/// </summary>
public enum E_PARAMETER_DEFENDER
{
    bPitcherThrow = 0,
    bPitcherDefense,
    bCatcherCatch,
    bCatcherCatchCast,
    bCatcherCatchEnd,
    bHit,
    bSituation,

    nPitcherThrowType,
    nCommonType,
    nCommonDetailType,

    tSituationP,
    tSituationC,
    tSituationD,

    TOTAL,
}

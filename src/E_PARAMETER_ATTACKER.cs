/// <summary>
/// 공격(타자/주자) 애니메이터 파라미터 이름. bool, int 다음에 trigger (tTurn 부터 끝까지) 순서.
/// </summary>
public enum E_PARAMETER_ATTACKER
{
    bReady = 0,
    bSwing,
    bBunt,
    bHit,
    bHitCancel,
    bOut,
    bRunner,
    bSteal,
    bStealReady,
    bMoveCast,
    bMoveComplete,
    bTagupCancel,
    bChangeInning,
    bHRDerby,

    nSwingType,
    nHitCancelType,
    nReachType,
    nSituationType,
    nSituationDetailType,

    tTurn,
    tHit,
    tBuntHit,
    tMove,
    tRunCastMove,
    tSituation,
}

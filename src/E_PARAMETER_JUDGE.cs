/// <summary>
/// 심판 애니메이터 파라미터 이름 : 좌타자 여부, 송구 판정 대기, 아웃/세이프, 접전, 투구 판정(콜), 타격/콜 트리거
/// </summary>
public enum E_PARAMETER_JUDGE
{
    bLeft = 0,
    bThrow,
    bOut,
    bCompete,

    nTurnResult,

    tHit,
    tCall,
    tJudge,
}

/// <summary>
/// 주자의 베이스 도달 모션 종류 (nReachType 파라미터 값, 0 은 없음)
/// </summary>
public enum ReachType
{
    none = 0,
    baseIn_normal,
    fullRun_HB,
    sld_bent_leg,
    sld_bent_legHB_1B,
    sld_bent_legHB_3B,
    sld_head_first,
    sld_head_firstHB,
    sld_base_touchHB,
    return_short_base,
    overrun_return1,
    overrun_return2,
    move_stop,
    lead_stand,
    lead_sliding,
    breakRun,
    Base1B_Compete,
    finish_out,
    finish_safe,
    finish_safe_normal,
}

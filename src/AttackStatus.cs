/// <summary>
/// Runner movement states from none at zero through runStop at fourteen, max fifteen.
/// </summary>
public enum AttackStatus
{
    none = 0,
    wait,
    run,
    reach,
    turn,
    steal,
    returnbase,
    moveDugout,
    halfway,
    moveStop,
    leadreturn,
    homebaseEnoughReach,
    runSlowmovePos,
    walkTo1B,
    runStop,
    max
}

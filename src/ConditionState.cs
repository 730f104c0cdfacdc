/// <summary>
/// Condition levels from Worst at zero up to Best at four, Max five.
/// </summary>
public enum ConditionState
{
    Worst = 0,
    Bad,
    Normal,
    Good,
    Best,
    Max
}

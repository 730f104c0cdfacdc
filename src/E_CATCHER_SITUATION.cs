/// <summary>
/// Catcher situations, None at zero through IBB at five, TOTAL six.
/// </summary>
public enum E_CATCHER_SITUATION
{
    None = 0,
    Win,
    Change,
    So,
    Rest,
    IBB,
    TOTAL
}

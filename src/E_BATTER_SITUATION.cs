/// <summary>
/// Batter situations with explicit codes; 7 to 9 are unnamed and TOTAL is 14.
/// </summary>
public enum E_BATTER_SITUATION
{
    None = 0,
    Admission = 1,
    BB = 2,
    HBP = 3,
    HR = 4,
    SO = 5,
    WORKOFF = 6,
    R_HR = 10,
    R_WORKOFF = 11,
    R_CHANGE = 12,
    R_STEAL = 13,
    TOTAL = 14
}

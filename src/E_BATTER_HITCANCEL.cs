/// <summary>
/// Hit cancel kinds None, InPlace and OutPlace, with TOTAL as three.
/// </summary>
public enum E_BATTER_HITCANCEL
{
    None = 0,
    InPlace,
    OutPlace,
    TOTAL
}

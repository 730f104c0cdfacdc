/// <summary>
/// Club occupation buff kinds numbered 0 to 3, with Max as four.
/// </summary>
public enum ClubOccupyBuffType
{
    Batter_All_Stat = 0,
    Pitcher_All_Stat,
    All_Condition,
    Result_Point,
    Max
}

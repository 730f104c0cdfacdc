/// <summary>
/// Club screen states, Main at zero through OccupyMatchResult at seven, Max eight.
/// </summary>
public enum ClubSceneState
{
    Main = 0,
    Search,
    Ranking,
    OccupyMain,
    OccupyField,
    OccupyMatchStart,
    OccupySimul,
    OccupyMatchResult,
    Max
}

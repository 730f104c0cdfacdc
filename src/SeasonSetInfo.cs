/// <summary>
/// Value type holding a season's year, level and team ID; UpdateSeasonLevel returns a new value
/// with only the level changed.
/// </summary>
public struct SeasonSetInfo
{
    public int seasonYear;
    public int seasonLevel;
    public int seasonTeamID;

    public SeasonSetInfo(int year, int level, int teamID)
    {
        seasonYear = year;
        seasonLevel = level;
        seasonTeamID = teamID;
    }
    public static SeasonSetInfo UpdateSeasonLevel(SeasonSetInfo current, int level)
    {
        return new SeasonSetInfo(current.seasonYear, level, current.seasonTeamID);
    }
}

/// <summary>
/// Tracks the user's current season: the year, level and team ID from a SeasonSetInfo, the current
/// series, round and match status, the queued next series and round, and the ranks, post-season
/// flags and counters. Start begins a season and Clear empties it. Next queues the following step
/// while keeping the current one, and Reset sets current and next together. The conversion methods
/// swap between the season's team ID and the user's team ID.
/// </summary>
public class SeasonInfo
{
    public SeasonSetInfo setInfo { get; private set; }
    public int seasonYear { get { return setInfo.seasonYear; } }
    public int seasonLevel { get { return setInfo.seasonLevel; } }
    public int seasonTeamID { get { return setInfo.seasonTeamID; } }

    public int userTeamID { get; private set; }

    public SeasonSeries seriesType { get; private set; }
    public int roundNumber { get; private set; }
    /// <summary>
    /// Zero-based view over roundNumber: setting roundIndex 0 stores roundNumber 1, and roundNumber
    /// 3 reads as index 2.
    /// </summary>
    public int roundIndex
    {
        get { return roundNumber - 1; }
        private set { roundNumber = value + 1; }
    }
    public SeasonMatchStatus matchStatus { get; private set; }

    public SeasonSeries nextSeriesType { get; private set; }
    public int nextRoundIndex { get; private set; }

    public int seriesRank { get; private set; }
    public int pennatRaceRank { get; private set; }

    public int postSeasonCase { get; private set; }

    public bool isHasPostSeason { get; private set; }

    public int hrDerbyIndex { get; private set; }
    public int allStarIndex { get; private set; }

    public int actionPoint { get; private set; }

    /// <summary>
    /// The year must lie strictly between 1800 and 2100, so the zero year left by Clear reads as
    /// invalid.
    /// </summary>
    public bool isValid { get { return (1800 < seasonYear && seasonYear < 2100) ? true : false; } }
    public bool isMatchPlaying { get { return (matchStatus == SeasonMatchStatus.Playing) ? true : false; } }
    public bool isMatchWaiting { get { return (matchStatus == SeasonMatchStatus.Waiting) ? true : false; } }

    /// <summary>
    /// Relies on SeasonSeries ordering: every value not above SeasonEnd counts as pennant race.
    /// </summary>
    public bool isPennantRace { get { return (seriesType <= SeasonSeries.SeasonEnd) ? true : false; } }
    public bool isPennantRaceResult { get { return (seriesType == SeasonSeries.PennantResult) ? true : false; } }
    public bool isSeasonResult { get { return (nextSeriesType == SeasonSeries.SeriesResult) ? true : false; } }

    /// <summary>
    /// Needs a positive level and a seriesType not below None; the zero level left by Clear makes
    /// it false.
    /// </summary>
    public bool isExistSetInfo { get { return ((0 < seasonLevel) && (SeasonSeries.None <= seriesType)) ? true : false; } }

    public void Start(SeasonSetInfo sInfo)
    {
        setInfo = sInfo;
        userTeamID = Season.Utility.userTeamID;

        seriesType = SeasonSeries.None;
        roundIndex = 0;
        matchStatus = SeasonMatchStatus.Waiting;

        nextSeriesType = SeasonSeries.None;
        nextRoundIndex = 0;

        // Start leaves seriesRank, pennatRaceRank and isHasPostSeason as they were, and Clear
        // leaves postSeasonCase as it was.
        postSeasonCase = 1;
        hrDerbyIndex = 0;
        allStarIndex = 0;

        actionPoint = 0;
    }

    /// <summary>
    /// The current seriesType and roundIndex stay unchanged; only the queued values move, and the
    /// match returns to Waiting.
    /// </summary>
    public void Next(SeasonSeries type, int round)
    {
        nextSeriesType = type;
        nextRoundIndex = round;
        matchStatus = SeasonMatchStatus.Waiting;
    }

    public void Reset(SeasonSeries type, int round, SeasonMatchStatus status)
    {
        seriesType = type;
        roundIndex = round;
        matchStatus = status;

        nextSeriesType = type;
        nextRoundIndex = round;
    }

    /// <summary>
    /// Non-positive ranks keep the stored value: Result(0, 3, true) leaves seriesRank alone, sets
    /// pennatRaceRank to 3 and sets isHasPostSeason true.
    /// </summary>
    public void Result(int sRank, int prRank, bool bPostSeason)
    {
        if (0 < sRank)
            seriesRank = sRank;

        if (0 < prRank)
            pennatRaceRank = prRank;

        isHasPostSeason = bPostSeason;
    }
    public void Result(int sRank)
    {
        if (0 < sRank)
            seriesRank = sRank;
    }

    public void SetPSCase(int psCase)
    {
        postSeasonCase = psCase;
    }
    public void SetHRDerby(int hrDerby)
    {
        hrDerbyIndex = hrDerby;
    }
    public void SetAllStar(int allStar)
    {
        allStarIndex = allStar;
    }

    public void SetActionPoint(int actionPoint)
    {
        this.actionPoint = actionPoint;
    }

    public void Clear()
    {
        setInfo = new SeasonSetInfo(0, 0, 0);
        userTeamID = 0;

        // Uses SeasonEnd rather than the None that Start uses, so isPennantRace reads true after
        // Clear.
        seriesType = SeasonSeries.SeasonEnd;
        roundIndex = 0;
        matchStatus = SeasonMatchStatus.Waiting;

        nextSeriesType = SeasonSeries.SeasonEnd;
        nextRoundIndex = 0;

        seriesRank = 0;
        pennatRaceRank = 0;

        isHasPostSeason = false;

        hrDerbyIndex = 0;
        allStarIndex = 0;

        actionPoint = 0;
    }

    public void OnMatchStatus(SeasonMatchStatus staus)
    {
        matchStatus = staus;
    }

    public bool IsUserTeam(int teamID)
    {
        return (teamID == userTeamID) ? true : false;
    }
    public bool IsUserSeasonTeam(int teamID)
    {
        return (teamID == seasonTeamID) ? true : false;
    }

    /// <summary>
    /// With seasonTeamID 5 and userTeamID 12, ConvertToUserTeamID(5) gives 12,
    /// ConvertToSeasonTeamID(12) gives 5, and any other ID such as 7 passes through unchanged.
    /// </summary>
    public int ConvertToUserTeamID(int teamID)
    {
        return (teamID == seasonTeamID) ? userTeamID : teamID;
    }
    public int ConvertToSeasonTeamID(int teamID)
    {
        return (teamID == userTeamID) ? seasonTeamID : teamID;
    }

    /// <summary>
    /// SeasonSetInfo is a struct, so the level changes by replacing setInfo with a new value that
    /// keeps the year and team.
    /// </summary>
    public void UpdateSeasonLevel(int nLevel)
    {
        setInfo = SeasonSetInfo.UpdateSeasonLevel(setInfo, nLevel);
    }
}

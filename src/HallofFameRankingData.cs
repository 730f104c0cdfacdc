/// <summary>
/// 명예의 전당 순위표의 한 줄 (userkey -1 은 내 줄)
/// </summary>
public class HallofFameRankingData
{
    public int valueType;
    public int rank;
    public int team;
    public string Name;
    /// <summary>
    /// Stored as a long; HallofFameRewardBox casts it to int when showing it as a reward amount.
    /// </summary>
    public long count;
    public int Division;
    public int userkey;
    public int nation;

    /// <summary>
    /// Copies each argument into the field of the same name, with no checks.
    /// </summary>
    public HallofFameRankingData(int valueType, int rank, int team, string name, long count, int division, int userkey, int nation)
    {
        this.valueType = valueType;
        this.rank = rank;
        this.team = team;
        this.Name = name;
        this.count = count;
        this.Division = division;
        this.userkey = userkey;
        this.nation = nation;
    }
}

/// <summary>
/// Keeps one cumulative BatterRecord and one PitcherRecord, with player id 0, for a user and team.
/// The Add overloads fold single records, or every record of a TeamRecord, into these two through
/// their Add methods. Reset resets both.
/// </summary>
public class TeamTotalRecord
{
    public int userID             { get; private set; }
    public int teamID             { get; private set; }

    public BatterRecord batterRecords  { get; private set; }

    public PitcherRecord pitcherRecords { get; private set; }

    

    public TeamTotalRecord(int _uID, int _tID)
    {
        userID             = _uID;
        teamID             = _tID;

        batterRecords      = new BatterRecord(_uID, 0, _tID);
        pitcherRecords     = new PitcherRecord(_uID, 0, _tID);
    }

    public void Reset()
    {
        batterRecords.Reset();
        pitcherRecords.Reset();
    }

    public void Add(BatterRecord record)
    {
        batterRecords.Add(record);
    }

    public void Add(PitcherRecord record)
    {
        pitcherRecords.Add(record);
    }

    public void Add(TeamRecord record)
    {
        foreach (var item in record.batterRecords)
            batterRecords.Add(item);

        foreach(var item in record.pitcherRecords)
            pitcherRecords.Add(item);
    }
}

/// <summary>
/// Pairs a game record and a season record for batting and for pitching. The typed GetRecord
/// overloads sum both slots, counting a slot only when it is non-null and its recordType matches.
/// SetRecord(RealRecord) stores into the batter game slot, which the PlayerBaseRecord overload
/// reads only when its type is Real. The derived statistics such as AVG, OPS, ERA and WHIP call
/// RecordCalc with these sums on every read and are never cached. Reset nulls every slot and reals.
/// </summary>
public class TotalRecord : IRecord
{
    public struct RecordSet
    {
        public IRecord gameRecord;
        public IRecord seasonRecord;

        public static RecordSet empty { get { return new RecordSet(); } }

        public void Set(IRecord _gRecord, IRecord _sRecord)
        {
            gameRecord = _gRecord;
            seasonRecord = _sRecord;
        }

        public void Clear()
        {
            gameRecord = null;
            seasonRecord = null;
        }
    }

    public IRecord reals = null;
    public RecordSet batters = RecordSet.empty;
    public RecordSet pitchers = RecordSet.empty;

    #region Interface
    public RecordType recordType { get { return RecordType.Total; } }
    public int uID { get; private set; }
    public int subID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }
    #endregion

    #region IRecord
    public TotalRecord(int _uID, int _pID, int _tID)
    {
        uID = _uID;
        subID = _pID;
        teamID = _tID;
        batters = new RecordSet();
        pitchers = new RecordSet();
    }
    #endregion

    #region Function
    public void Reset()
    {
        batters.Clear();
        pitchers.Clear();
        reals = null;
    }

    public void SetReocrd(BatterRecord _gRecord, BatterRecord _sRecord)
    {
        batters.Set(_gRecord, _sRecord);
    }

    public void SetRecord(PitcherRecord _gRecord, PitcherRecord _sRecord)
    {
        pitchers.Set(_gRecord, _sRecord);
    }
    public void SetRecord(RealRecord _gRecord)
    {
        batters.Set(_gRecord, null);
    }

    public int GetRecord(BatterRecord.Type type)
    {
        int record = 0;

        if (null != batters.gameRecord && RecordType.Batter == batters.gameRecord.recordType)
            record += (batters.gameRecord as BatterRecord).GetRecord(type);

        if (null != batters.seasonRecord && RecordType.Batter == batters.seasonRecord.recordType)
            record += (batters.seasonRecord as BatterRecord).GetRecord(type);

        return record;
    }

    public int GetRecord(PitcherRecord.Type type)
    {
        int record = 0;

        if (null != pitchers.gameRecord && RecordType.Pitcher == pitchers.gameRecord.recordType)
            record += (pitchers.gameRecord as PitcherRecord).GetRecord(type);

        if (null != pitchers.seasonRecord && RecordType.Pitcher == pitchers.seasonRecord.recordType)
            record += (pitchers.seasonRecord as PitcherRecord).GetRecord(type);

        return record;
    }

    public float GetRecord(PlayerBaseRecord type)
    {
        if (null != batters.gameRecord && RecordType.Real == batters.gameRecord.recordType)
            return (batters.gameRecord as RealRecord).GetRecord(type);

        return 0.0f;
    }

    // 타자
    public int          AB          { get { return RecordCalc.AB(GetRecord(BatterRecord.Type.Bat), GetRecord(BatterRecord.Type.SacrificeHit), GetRecord(BatterRecord.Type.Balls), GetRecord(BatterRecord.Type.BallD)); } }
    public int          HIT         { get { return RecordCalc.HIT(GetRecord(BatterRecord.Type.Hit1), GetRecord(BatterRecord.Type.Hit2), GetRecord(BatterRecord.Type.Hit3), GetRecord(BatterRecord.Type.Homerun)); } }
    public int          B_BSD       { get { return RecordCalc.BSD(GetRecord(BatterRecord.Type.Balls), GetRecord(BatterRecord.Type.BallD));} }
    public float        AVG         { get { return RecordCalc.AVG(HIT, AB); } }
    public float        OBP         { get { return RecordCalc.OBP(HIT, AB, GetRecord(BatterRecord.Type.Balls), GetRecord(BatterRecord.Type.BallD), GetRecord(BatterRecord.Type.SacrificeHit)); } }
    public float        SLG         { get { return RecordCalc.SLG(HIT, AB, GetRecord(BatterRecord.Type.Hit2), GetRecord(BatterRecord.Type.Hit3), GetRecord(BatterRecord.Type.Homerun)); } }
    public float        OPS         { get { return RecordCalc.OPS(OBP, SLG); } }

    // 투수
    public string       InningString{ get { return RecordCalc.InningString(GetRecord(PitcherRecord.Type.Outs)); } }
    public float        Inning      { get { return RecordCalc.Inning(GetRecord(PitcherRecord.Type.Outs)); } }
    public ushort       P_BSD       { get { return RecordCalc.BSD(GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.BallD)); }}
    public float        ERA         { get { return RecordCalc.ERA(GetRecord(PitcherRecord.Type.Game), GetRecord(PitcherRecord.Type.PRuns), GetRecord(PitcherRecord.Type.Outs)); } }
    public float        OBA         { get { return RecordCalc.OBA(GetRecord(PitcherRecord.Type.PHit), GetRecord(PitcherRecord.Type.OpponentBat)); } }
    public float        WHIP        { get { return RecordCalc.WHIP(GetRecord(PitcherRecord.Type.Game), GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.PHit), Inning); } }
    #endregion
}

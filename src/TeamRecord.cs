/*
 * Stores the batter, pitcher and, for user teams only, streak records of one team in lists.
 * Entries are addressed by a (uniqueID, playerUID) pair in which zero acts as a wildcard. Each
 * kind has the same set of operations: insert with optional replacement of a match, remove, find,
 * find-or-create, merge or copy into an existing entry or else insert a clone, gather into a
 * caller's list, and expose the list as IRecord values. Team totals are built by summing indexed
 * values over all entries.
 */
using System.Collections.Generic;

public class TeamRecord
{
    public int userID { get; private set; }
    public int teamID { get; private set; }

    public List<BatterRecord> batterRecords { get; private set; }

    public List<PitcherRecord> pitcherRecords { get; private set; }

    public List<StreakRecord> streakRecords { get; private set; }


    // ----------------------------------------------------------------------------
    public TeamRecord(int _uID, int _tID, bool isUser)
    {
        userID = _uID;
        teamID = _tID;

        batterRecords = new List<BatterRecord>();
        pitcherRecords = new List<PitcherRecord>();

        // For a non-user team the streak list is null, and every streak method checks this and
        // returns early or returns null.
        streakRecords = isUser ? new List<StreakRecord>() : null;
    }

    // 첫 시작 상태로 초기화
    public void Reset()
    {
        // Reset keeps the streak list null or non-null as it was; it only empties existing lists.
        batterRecords.Clear();
        pitcherRecords.Clear();

        if (null != streakRecords)
            streakRecords.Clear();
    }


    // 타자 -----------------------------------------------------------
    public void InsertBatterRecord(BatterRecord record, bool overlapCheck = true)
    {
        // The overlap check removes only the first matching entry.
        if (overlapCheck)
            RemoveBatterRecord(record.uniqueID, record.playerUID);

        batterRecords.Add(record);
    }

    public void RemoveBatterRecord(int _uID, int _pID = 0)
    {
        BatterRecord item = FindBatterRecord(_uID, _pID);
        if (null != item)
            batterRecords.Remove(item);
    }

    public BatterRecord FindBatterRecord(int _uID, int _pID = 0)
    {
        // Both ids at zero would match any entry, so this pair is rejected.
        if (0 == _uID && 0 == _pID)
            return null;

        foreach (var item in batterRecords)
        {
            // FindBatterRecord(0, 7) returns the first record with playerUID 7, and
            // FindBatterRecord(3) returns the first record with uniqueID 3.
            if (0 == _uID || item.uniqueID == _uID)
            {
                if (0 == _pID || item.playerUID == _pID)
                    return item;
            }
        }
        return null;
    }

    public BatterRecord MakeBatterRecord(int _uID, int _pID, int _tID)
    {
        BatterRecord item = FindBatterRecord(_uID, _pID);
        if (null == item)
            InsertBatterRecord(item = new BatterRecord(_uID, _pID, _tID), false);

        return item;
    }

    public BatterRecord AddBatterRecord(BatterRecord record)
    {
        // The lookup uses the record's uID and subID. When nothing is found a clone is stored, so
        // the caller's object is not kept. Otherwise the values are added into the existing entry.
        BatterRecord item = FindBatterRecord(record.uID, record.subID);
        if (null == item)
        {
            item = record.Clone();
            InsertBatterRecord(item, false);
        }
        else
            item.Add(record);

        return item;
    }

    public void GatherBatterRecord(ref List<BatterRecord> outRecord, bool clone = false)
    {
        // outRecord must be non-null, and it is appended to without being cleared. With clone
        // false the caller gets the same instances, so changes show up in this team.
        foreach (var item in batterRecords)
            outRecord.Add(!clone ? item : item.Clone());
    }

    public bool GatherBatterLineupRecord(out List<IRecord> records)
    {
        // The list holds the same instances, not copies. The method returns true only when at
        // least one entry exists.
        records = new List<IRecord>(batterRecords.Count);
        foreach (var item in batterRecords)
            records.Add(item);

        return (0 < records.Count);
    }

    public BatterRecord GetTeamBatterRecord()
    {
        // The result is a new record with player id 0 that carries the team's userID and teamID.
        // It sums indices 0 to 14 of every batter.
        var record = new BatterRecord(userID, 0, teamID);
        foreach (var batter in batterRecords)
        {
            for (int i = 0; i < 15; ++i)
                record[i] += batter[i];
        }
        return record;
    }

    // 투수 -----------------------------------------------------------
    public void InsertPitcherRecord(PitcherRecord record, bool overlapCheck = true)
    {
        if (overlapCheck)
            RemovePitcherRecord(record.uniqueID, record.playerUID);

        pitcherRecords.Add(record);
    }

    public void RemovePitcherRecord(int _uID, int _pID = 0)
    {
        PitcherRecord item = FindPitcherRecord(_uID, _pID);
        if (null != item)
            pitcherRecords.Remove(item);
    }

    public PitcherRecord FindPitcherRecord(int _uID, int _pID = 0)
    {
        if (0 == _uID && 0 == _pID)
            return null;

        foreach (var item in pitcherRecords)
        {
            if (0 == _uID || item.uniqueID == _uID)
            {
                if (0 == _pID || item.playerUID == _pID)
                    return item;
            }
        }
        return null;
    }

    public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID)
    {
        PitcherRecord item = FindPitcherRecord(_uID, _pID);
        if (null == item)
            InsertPitcherRecord(item = new PitcherRecord(_uID, _pID, _tID), false);

        return item;
    }

    public PitcherRecord AddPitcherRecord(PitcherRecord record)
    {
        PitcherRecord item = FindPitcherRecord(record.uID, record.subID);
        if (null == item)
        {
            item = record.Clone();
            InsertPitcherRecord(item, false);
        }
        else
            item.Add(record);

        return item;
    }

    public void GatherPitcherRecord(ref List<PitcherRecord> outRecord, bool clone = false)
    {
        foreach (var item in pitcherRecords)
            outRecord.Add(!clone ? item : item.Clone());
    }

    public bool GatherPitcherLineupRecord(out List<IRecord> records)
    {
        records = new List<IRecord>(pitcherRecords.Count);
        foreach (var item in pitcherRecords)
            records.Add(item);

        return (0 < records.Count);
    }

    public PitcherRecord GetTeamPitcherRecord()
    {
        // Same as the batter total, but over indices 0 to 17.
        var record = new PitcherRecord(userID, 0, teamID);
        foreach (var pitcher in pitcherRecords)
        {
            for (var i = 0; i < 18; ++i)
                record[i] += pitcher[i];
        }
        return record;
    }

    public List<int> GatherHoldPitcherIDs()
    {
        List<int> pIDs = new List<int>();
        foreach (var pitcher in pitcherRecords)
        {
            // Collects the playerUID of each pitcher whose Hold value is above zero.
            if (0 < pitcher.GetRecord(PitcherRecord.Type.Hold))
                pIDs.Add(pitcher.playerUID);
        }

        return pIDs;
    }

    public void GatherHoldPitcherIDs(ref List<int> pIDs)
    {
        // The ref overload creates the list when it is null and otherwise appends to it without
        // clearing.
        if (null == pIDs)
            pIDs = new List<int>();

        foreach (var pitcher in pitcherRecords)
        {
            if (0 < pitcher.GetRecord(PitcherRecord.Type.Hold))
                pIDs.Add(pitcher.playerUID);
        }
    }

    // 연승/연패 -----------------------------------------------------------
    public void InsertStreakRecord(StreakRecord record, bool overlapCheck = true)
    {
        if (null == streakRecords)
            return;

        if (overlapCheck)
            RemoveStreakRecord(record.uniqueID, record.playerUID);

        streakRecords.Add(record);
    }

    public void RemoveStreakRecord(int _uID, int _pID = 0)
    {
        if (null == streakRecords)
            return;


        StreakRecord item = FindStreakRecord(_uID, _pID);
        if (null != item)
            streakRecords.Remove(item);
    }

    public StreakRecord FindStreakRecord(int _uID, int _pID = 0)
    {
        if (0 == _uID && 0 == _pID)
            return null;

        if (null == streakRecords)
            return null;

        foreach (var item in streakRecords)
        {
            if (0 == _uID || item.uniqueID == _uID)
            {
                if (0 == _pID || item.playerUID == _pID)
                    return item;
            }
        }
        return null;
    }

    public StreakRecord MakeStreakRecord(int _uID, int _pID, int _tID)
    {
        if (null == streakRecords)
            return null;

        StreakRecord item = FindStreakRecord(_uID, _pID);
        if (null == item)
            InsertStreakRecord(item = new StreakRecord(_uID, _pID, _tID, 1), false);

        return item;
    }

    /// <summary>
    /// Unlike AddBatterRecord and AddPitcherRecord, an existing entry receives record.CopyTo
    /// instead of a sum. isLastValue is passed to both Clone and CopyTo.
    /// </summary>
    public StreakRecord CopyStreakRecord(StreakRecord record, bool isLastValue = false)
    {
        if (null == streakRecords)
            return null;

        StreakRecord item = FindStreakRecord(record.uID, record.subID);
        if (null == item)
        {
            item = record.Clone(isLastValue);
            InsertStreakRecord(item, false);
        }
        else
            record.CopyTo(item, isLastValue);

        return item;
    }

    public void GatherStreakRecord(ref List<StreakRecord> outRecord, bool clone = false)
    {
        if (null == streakRecords)
            return;

        foreach (var item in streakRecords)
            outRecord.Add(!clone ? item : item.Clone(false));
    }

    public bool GatherStreakLineupRecord(out List<IRecord> records)
    {
        if (null == streakRecords)
        {
            // When there is no streak list, records is null and the method returns false, so
            // callers must check the return value before using records.
            records = null;
            return false;
        }

        records = new List<IRecord>(streakRecords.Count);
        foreach (var item in streakRecords)
            records.Add(item);

        return (0 < records.Count);
    }
}

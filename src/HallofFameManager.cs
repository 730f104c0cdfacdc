using System;
using System.Collections.Generic;

/// <summary>
/// 명예의 전당: 기록 종류별 일간/통산 1 위 기록과, 받아 둔 순위표 (주차와 기록 종류별).
/// </summary>
public class HallofFameManager : Singleton<HallofFameManager>
{
    public enum TYPE
    {
        DAILY = 0,
        TOTAL,
        WEEKLY,
    }

    /// <summary>
    /// 기록 종류 (NATIONAL 은 국가 대항 기록)
    /// </summary>
    public enum VALUE_TYPE
    {
        NATIONAL = 0,
    }

    /// <summary>
    /// 기록 종류 하나의 1 위 기록
    /// </summary>
    public class RecordData
    {
        public TYPE type;
        public int UID;
        public long record;
        public int subType;
        public string playerName;
        public int teamID;
    }

    /// <summary>
    /// 이번 주차
    /// </summary>
    public int Weekly;
    public ExpireTimer WekklyRankExpireTime;

    private List<RecordData> records = new List<RecordData>();
    private Dictionary<KeyValuePair<int, int>, List<HallofFameRankingData>> rankings = new Dictionary<KeyValuePair<int, int>, List<HallofFameRankingData>>();

    public List<RecordData> GetData()
    {
        return records;
    }

    /// <summary>
    /// 1 위 기록을 넣는다 (같은 종류/기록 종류는 새 값으로 바꾼다).
    /// </summary>
    public void ApplyData(int type, int UID, long record, int subType, string playerName, int teamID)
    {
        RecordData data = records.Find(x => (int)x.type == type && x.subType == subType);
        if (data == null)
        {
            data = new RecordData();
            data.type = (TYPE)type;
            data.subType = subType;
            records.Add(data);
        }
        data.UID = UID;
        data.record = record;
        data.playerName = playerName;
        data.teamID = teamID;
    }

    /// <summary>
    /// 받은 순위표를 둔다 (통산은 weekly -1).
    /// </summary>
    public void ApplyRankingPlayer(int weekly, int subType, List<HallofFameRankingData> list)
    {
        rankings[new KeyValuePair<int, int>(weekly, subType)] = list;
    }

    /// <summary>
    /// 받아 둔 순위표 (아직 받지 않았으면 null)
    /// </summary>
    public List<HallofFameRankingData> GetWeeklyData(TYPE type, int weekly, int subType)
    {
        int key = (type == TYPE.TOTAL) ? -1 : weekly;
        List<HallofFameRankingData> list;
        return rankings.TryGetValue(new KeyValuePair<int, int>(key, subType), out list) ? list : null;
    }
}

/*
 * Holds one line of a records-room ranking: the record type, the ranking record, its rank, and
 * whether it belongs to the user's team. uniqueID and teamID read through the record and give 0
 * when it is null.
 */
using System;

namespace Season
{
    //. 기록실 한 부문의 순위 한 줄: 어떤 기록으로 몇 위인지, 그 기록의 선수/팀
    public class TopRankerInfo
    {
        public TopRankerInfo(UnitEnum.PlayerRecord _recType, IRecord _record, int _ranking, bool _isUserTeam)
        {
            recType = _recType;
            record = _record;
            ranking = _ranking;
            isUserTeam = _isUserTeam;
        }

        public UnitEnum.PlayerRecord recType { get; private set; }
        public IRecord record { get; private set; }
        public int ranking { get; private set; }
        public bool isUserTeam { get; private set; }

        public int uniqueID { get { return (record != null) ? record.uID : 0; } }
        public int teamID { get { return (record != null) ? record.teamID : 0; } }
    }
}

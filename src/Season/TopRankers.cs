/*
 * Collects the ranked lines for one record type. Callers add records in rank order with their
 * rank, giving several records the same rank for a tie. Sort then moves user-team lines to the
 * front of each tie, and GetFirstRanker or At read the result by position, returning null outside
 * the list.
 */
using System;
using System.Collections.Generic;

namespace Season
{
    //. 기록 한 부문(recType)의 상위 순위자 목록
    public class TopRankers<T> where T : IRecord
    {
        public TopRankers(UnitEnum.PlayerRecord _recType, bool _isRequire, Comparison<T> _comparison)
        {
            recType = _recType;
            isRequire = _isRequire;
            comparison = _comparison;
            rankers = new List<TopRankerInfo>();
        }

        public UnitEnum.PlayerRecord recType { get; private set; }
        // 규정 타석/이닝이 필요한 비율 기록인지
        public bool isRequire { get; private set; }
        public Comparison<T> comparison { get; private set; }
        public List<TopRankerInfo> rankers { get; private set; }

        public void Clear()
        {
            rankers.Clear();
        }

        public void Add(T record, int ranking, int userTeamID)
        {
            // A userTeamID of 0 or below marks no line as the user's.
            bool isUserTeam = (0 < userTeamID && record.teamID == userTeamID);
            rankers.Add(new TopRankerInfo(recType, record, ranking, isUserTeam));
        }

        // 같은 순위 안에서는 유저팀 선수가 앞에 온다 (순서는 그대로 유지)
        public void Sort()
        {
            List<TopRankerInfo> sorted = new List<TopRankerInfo>(rankers.Count);
            int i = 0;
            // Groups are runs of equal ranking, so tied records must be added next to each other.
            // Example: ranks 1, 2, 2, 3 where only the second 2 is from the user team become 1, 2
            // (user), 2, 3.
            while (i < rankers.Count)
            {
                int j = i;
                while (j < rankers.Count && rankers[j].ranking == rankers[i].ranking)
                    ++j;
                for (int k = i; k < j; ++k)
                    if (rankers[k].isUserTeam) sorted.Add(rankers[k]);
                for (int k = i; k < j; ++k)
                    if (!rankers[k].isUserTeam) sorted.Add(rankers[k]);
                i = j;
            }
            // The list is replaced with a new one, not reordered in place.
            rankers = sorted;
        }

        public TopRankerInfo GetFirstRanker()
        {
            return At(0);
        }

        public TopRankerInfo At(int index)
        {
            if (index < 0 || rankers.Count <= index)
                return null;
            return rankers[index];
        }
    }
}

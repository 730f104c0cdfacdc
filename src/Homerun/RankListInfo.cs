/*
 * Holds the user's own rank record and the list of ranked users. Clear empties both before a fresh
 * load. Null users are never added, so readers can iterate users without null checks.
 */
using System.Collections.Generic;

namespace Homerun
{
    /// <summary>
    /// 내 기록과 전체 랭킹 목록
    /// </summary>
    public class RankListInfo
    {
        /// <summary>
        /// Null until SetMyRankInfo is called, and null again after Clear.
        /// </summary>
        public RankRecordInfo myRankInfo { get; private set; }
        public List<UserRankInfo> users { get; private set; }

        public RankListInfo()
        {
            users = new List<UserRankInfo>();
        }

        public void Clear()
        {
            myRankInfo = null;
            users.Clear();
        }

        public void SetMyRankInfo(RankRecordInfo info)
        {
            myRankInfo = info;
        }

        public void AddUserRankInfo(UserRankInfo info)
        {
            if (info != null)
                users.Add(info);
        }
    }
}

using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 클럽 멤버 정보 응답 : 멤버와 주간 기록들 (누적 구조, 마지막이 최근 주).
    /// </summary>
    public class MemberWeeklyInfos
    {
        public int lastWeekNo { get; private set; }
        public Club.User user;
        public List<MemberWeeklyInfo> weeks = new List<MemberWeeklyInfo>();

        public MemberWeeklyInfos(int lastWeekNo)
        {
            this.lastWeekNo = lastWeekNo;
        }

        public void AddData(MemberWeeklyInfo info)
        {
            weeks.Add(info);
        }
    }
}

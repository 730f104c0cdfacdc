using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 클럽 검색/가입 신청/초대 목록 응답 : 받은 초대 수, 보낸 가입 신청 수, 클럽 목록.
    /// </summary>
    public class SearchResultInfo
    {
        public int inviteColunt;
        public int joinSendCount;
        public List<Club.ClubSearch> lstSearch;
    }
}

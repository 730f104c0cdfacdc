using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// 거래소 구매 기록
    /// </summary>
    public class RecruitRecord
    {
        public List<DefaultInfo> lstRecordInfo = new List<DefaultInfo>();
    }
}

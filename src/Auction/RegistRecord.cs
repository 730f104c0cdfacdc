using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// 거래소 등록(판매) 기록
    /// </summary>
    public class RegistRecord
    {
        public List<DefaultRegistInfo> lstRecordInfo = new List<DefaultRegistInfo>();
        public byte btEventSell = 0;    // 타임세일 이벤트 중

        public void Clear()
        {
            lstRecordInfo.Clear();
        }

        /// <summary>
        /// 재등록: 예전 거래번호의 기록을 새 기록으로 바꾼다 (없으면 더한다).
        /// </summary>
        public void Refresh(long oldTradeNo, DefaultRegistInfo info)
        {
            int index = lstRecordInfo.FindIndex(x => x.defInfo.tradeNo == oldTradeNo);
            if (0 <= index)
                lstRecordInfo[index] = info;
            else
                lstRecordInfo.Add(info);
        }

        public DefaultRegistInfo Find(long tradeNo)
        {
            return lstRecordInfo.Find(x => x.defInfo.tradeNo == tradeNo);
        }
    }
}

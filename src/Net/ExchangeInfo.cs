using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 아이템 교환소 정보: 테이블 매물의 교환 횟수와 기간 한정 매물
    /// </summary>
    public class ExchangeInfo
    {
        public List<ExchangeItemInfo> Itemlist = new List<ExchangeItemInfo>();
        public List<ExchangeEventItemInfo> eventItemlist = new List<ExchangeEventItemInfo>();
    }
}

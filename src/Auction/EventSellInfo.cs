namespace Auction
{
    /// <summary>
    /// 타임세일 (유찰 선수를 거래소가 사 준다) 정보
    /// </summary>
    public class EventSellInfo
    {
        public DefaultInfo playerInfo = new DefaultInfo();
        public long priceScout = 0;     // 구매가
        public long priceSell = 0;      // 예약가
        public byte commisionBase = 0;  // 수수료 기본 %
        public byte commisiionPer = 0;  // 수수료 할증 %
        public long priceMax = 0;       // 최대 한계가
        public long priceMin = 0;       // 최소 한계가
    }
}

namespace Auction
{
    /// <summary>
    /// 거래소 등록(판매) 한 건: 등록할 카드의 uID, 매물 정보, 시세 범위, 유저가 정한 가격
    /// </summary>
    public class DefaultRegistInfo
    {
        public int uID = 0;
        public DefaultInfo defInfo = new DefaultInfo();

        public long minPrice = 0;
        public long maxPrice = 0;
        public long avgPrice = 0;
        public long prevPrice = 0;      // 이전 등록가 (재등록)
        public long userPrice = 0;      // 등록창에서 유저가 정한 가격

        public long oldTradeNo = 0;     // 재등록 전 거래번호
        public int expireTime = 0;      // 남은 판매 시간 (초)
        public AuctionRegistState stat = AuctionRegistState.Sale;
        public byte btEventSell = 0;    // 타임세일 대상

        /// <summary>
        /// 등록 가격은 시세 범위 안이어야 한다.
        /// </summary>
        public bool IsValidPrice(long price)
        {
            return minPrice <= price && price <= maxPrice;
        }
    }
}

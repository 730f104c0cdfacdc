namespace Auction
{
    /// <summary>
    /// 타임세일 판매 결과
    /// </summary>
    public class EventSellResult
    {
        public DefaultInfo playerInfo = new DefaultInfo();
        public long rewardGold = 0;
    }
}

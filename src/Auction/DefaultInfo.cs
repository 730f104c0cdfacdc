namespace Auction
{
    /// <summary>
    /// 거래소 매물 한 건: 거래번호, 선수(ID, 강화), 가격, 같은 조건의 매물 수
    /// </summary>
    public class DefaultInfo
    {
        public long tradeNo = 0;
        public int playerID = 0;
        public int enchant = 0;
        public long price = 0;
        public int count = 0;
    }
}

namespace Net
{
    /// <summary>
    /// 아이템 교환소 매물 하나의 교환한 횟수
    /// </summary>
    public class ExchangeItemInfo
    {
        public int nExchangeUID;
        public int nCount;
    }
}

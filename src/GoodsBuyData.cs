namespace Net
{
    /// <summary>
    /// 상품 구매 결과: 산 상품과 슬롯, 구매 후 잔액, 인벤에 들어온 아이템
    /// </summary>
    public class GoodsBuyData
    {
        public int goodsID;
        public int slotIndex;
        public long remainPoint;
        public long remainCash;
        public long remainMileage;
        public long remainClubGold;
        public int itemInvenUID;
        public int itemUID;
        public int itemCount;
        public int expireTime;
    }
}

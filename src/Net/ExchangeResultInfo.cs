namespace Net
{
    /// <summary>
    /// 아이템 교환 결과 : 교환 UID, 교환한 횟수, 받은 아이템, 남은 골드, 쓴 재료 4 칸(아이템 UID, 개수, 인벤 ID).
    /// </summary>
    public class ExchangeResultInfo
    {
        public const int MAX_MATERIAL = 4;

        public int nExchangeUID;
        public int nExchangeCount;
        public int nRewardItemUID;
        public long nRemainGold;

        public int[] nMatItemUID = new int[MAX_MATERIAL];
        public int[] nMatItemCount = new int[MAX_MATERIAL];
        public int[] nMatItemInvenID = new int[MAX_MATERIAL];
    }
}

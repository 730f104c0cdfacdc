namespace Net
{
    /// <summary>
    /// 기간 한정 교환 매물: 순번, 남은 시간(초), 보상 아이템, 최대 교환 수, 골드 비용, 교환한 횟수, 재료 4 칸
    /// </summary>
    public class ExchangeEventItemInfo
    {
        public const int MAX_MATERIAL = 4;

        public int nSeq;
        public int nRemainSecond;
        public int nRewardItem;
        public int nMaxCount;
        public int nCost;
        public int nCount;
        public int[] nMatItemUID = new int[MAX_MATERIAL];
        public int[] nMatItemCount = new int[MAX_MATERIAL];
    }
}

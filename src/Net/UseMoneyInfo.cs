namespace Net
{
    /// <summary>
    /// 재화를 쓴 요청의 결과 : 쓴 골드/캐시/클럽 자금과 남은 값.
    /// </summary>
    public class UseMoneyInfo
    {
        public int useGold;
        public int useCash;
        public int useClubMoney;
        public long remainGold;
        public long remainCash;
        public long remainClubMoney;
    }
}

namespace Net
{
    /// <summary>
    /// 클럽 기부 정보 : 클럽 자금과 경험치, 내 누적/오늘 기부액.
    /// </summary>
    public class ClubDonateInfo
    {
        public long clubMoney;
        public long clubExp;
        public long donateAccPoint;
        public long donateAccCash;
        public int donateDailyPoint;
        public int donateDailyCash;
    }
}

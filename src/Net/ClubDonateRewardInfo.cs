namespace Net
{
    /// <summary>
    /// 클럽 기부 결과 : 쓴 재화와 클럽이 받은 포인트/경험치.
    /// </summary>
    public class ClubDonateRewardInfo
    {
        public int usePoint;
        public int useCash;
        public int rewardClubPoint;
        public int rewardClubExp;
    }
}

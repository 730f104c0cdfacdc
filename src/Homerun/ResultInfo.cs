namespace Homerun
{
    /// <summary>
    /// 한 판의 결과 : 총 포인트, 보상 포인트, 보상 횟수, 차감 횟수
    /// </summary>
    public class ResultInfo
    {
        public int totalPoint;
        public int rewardPoint;
        public int rewardCount;
        public int minusCount;

        public void Refresh(int totalPoint, int rewardPoint, int rewardCount, int minusCount)
        {
            this.totalPoint = totalPoint;
            this.rewardPoint = rewardPoint;
            this.rewardCount = rewardCount;
            this.minusCount = minusCount;
        }
    }
}

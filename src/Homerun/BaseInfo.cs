namespace Homerun
{
    /// <summary>
    /// 홈런 모드 기본 정보 : 주차, 랭킹 리셋까지 남은 시간, 무료 티켓 수
    /// </summary>
    public class BaseInfo
    {
        public int weeklyIndex;
        public ExpireTimer rankRemainTime;
        public int freeTicketCount;
    }
}

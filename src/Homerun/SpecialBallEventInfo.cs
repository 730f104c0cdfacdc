namespace Homerun
{
    /// <summary>
    /// 특수공 이벤트 : 그룹ID (시작 요청에 돌려 보낸다), 설명, 남은 시간
    /// </summary>
    public class SpecialBallEventInfo
    {
        public int specialBallGroupID;
        public string eventDesc = string.Empty;
        public ExpireTimer eventRemainTime;

        public void SetEventDesc(string desc)
        {
            eventDesc = desc ?? string.Empty;
        }

        public void SetEventRemainTime(int seconds)
        {
            eventRemainTime.Active(seconds);
        }
    }
}

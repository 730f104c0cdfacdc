namespace Net
{
    /// <summary>
    /// 업적 진행 알림 : 업적 번호, 진행 횟수, 달성 단계.
    /// </summary>
    public class AchievementCheckInfo
    {
        public int uID;
        public int count;
        public int level;
    }
}

namespace Homerun
{
    /// <summary>
    /// 기록 한 쌍 (홈런 모드 : 홈런 수와 콤보, 주간 보상 : 순위와 포인트)
    /// </summary>
    public class RankRecordInfo
    {
        public int homerun { get; private set; }
        public int combo { get; private set; }

        public RankRecordInfo(int homerun, int combo)
        {
            this.homerun = homerun;
            this.combo = combo;
        }
    }
}

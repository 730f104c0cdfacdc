namespace Season
{
    /// <summary>
    /// 서버가 보낸 포스트시즌 경기 결과 한 줄 : 시리즈, 회차, 두 팀과 점수, 선발 투수.
    /// </summary>
    public class MatchInfoEx
    {
        public SeasonSeries seriesType;
        public int roundNumber;
        public int homeTeamID;
        public int awayTeamID;
        public int homeTeamScore;
        public int awayTeamScore;
        public int homePitcherID;
        public int awayPitcherID;

        /// <summary>
        /// 앞선 시리즈, 앞선 회차 먼저
        /// </summary>
        public static int Compare(MatchInfoEx left, MatchInfoEx right)
        {
            int cmp = ((int)left.seriesType).CompareTo((int)right.seriesType);
            return (cmp != 0) ? cmp : left.roundNumber.CompareTo(right.roundNumber);
        }
    }
}

namespace Match
{
    /// <summary>
    /// 이닝 하나에 낸 점수
    /// </summary>
    public class xInningScore
    {
        public int inning;
        public int score;

        public xInningScore(int inning, int score)
        {
            this.inning = inning;
            this.score = score;
        }
    }
}

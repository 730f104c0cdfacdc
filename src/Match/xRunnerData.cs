namespace Match
{
    /// <summary>
    /// 이어하기 경기의 베이스 주자: 주자 선수와 그 주자를 내보낸 투수 (0 이면 빈 베이스)
    /// </summary>
    public class xRunnerData
    {
        public int pitcherID;
        public int playerID;

        public xRunnerData(int pitcherID, int playerID)
        {
            this.pitcherID = pitcherID;
            this.playerID = playerID;
        }
    }
}

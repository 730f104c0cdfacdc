namespace Net
{
    /// <summary>
    /// 선수 능력치 올리기/초기화 응답 : 서버가 준 훈련 능력치와 남은 훈련 포인트를 카드에 반영한다.
    /// </summary>
    public class PlayerStatResultInfo
    {
        public PlayerBase player { get; private set; }

        public PlayerStatResultInfo(PlayerBase player)
        {
            this.player = player;
        }

        // 훈련 능력치에 더한다.
        public void AddStat(byte type, byte addValue)
        {
            int cur = player.trainingStatus.stats[type];
            player.trainingStatus.Set((PlayerAddStat)type, cur + addValue);
        }

        public void SetStat(byte type, int value)
        {
            player.trainingStatus.Set((PlayerAddStat)type, value);
        }

        public void SetTrainingPoint(int point)
        {
            player.trainingPoint = point;
        }
    }
}

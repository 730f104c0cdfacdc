namespace Synergy
{
    /// <summary>
    /// 시너지에 드는 선수 하나와 그 선수가 지금 라인업에 있는지
    /// </summary>
    public class PlayerInfo
    {
        public int playerID;
        public bool isLineup;

        public PlayerInfo(int playerID)
        {
            this.playerID = playerID;
        }
    }
}

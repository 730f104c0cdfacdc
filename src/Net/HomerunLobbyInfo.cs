namespace Net
{
    /// <summary>
    /// 홈런 모드 로비 정보 : 순위, 점수, 이벤트 여부(1 이면 이벤트).
    /// </summary>
    public class HomerunLobbyInfo
    {
        public int nRank;
        public int nPoint;
        public byte isEvent;

        public ExpireTimer expireTime;
    }
}

namespace Net
{
    /// <summary>
    /// 턴대전 로비 정보 : 활동 포인트, 남은 턴 수, 이벤트 여부(1 이면 이벤트).
    /// </summary>
    public class TurnVersusLobbyInfo
    {
        public int nActivePoint;
        public byte btTurnCount;
        public byte isEvent;

        public ExpireTimer expireTime;
    }
}

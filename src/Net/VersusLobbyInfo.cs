namespace Net
{
    /// <summary>
    /// 대전 로비 정보 : 액션/시뮬 순위와 랭크 포인트, 진행 중인 경기의 모드, 이벤트 여부(1 이면 이벤트).
    /// </summary>
    public class VersusLobbyInfo
    {
        public int actionRanking;
        public int simulRanking;
        public int nActionRankPoint;
        public int nSimulRankPoint;

        public byte btPlaying;          //^ 1 이면 경기 진행 중
        public byte btModeType;         //^ 진행 중인 경기의 Versus.eModeType
        public byte isActionEvent;
        public byte isSimulEvent;

        public ExpireTimer expireTime;

        public bool isPlaying { get { return btPlaying == 1; } }
        public Versus.eModeType modeType { get { return (Versus.eModeType)btModeType; } }
    }
}

namespace Net
{
    /// <summary>
    /// 게임모드 로비 정보 : 대전(액션/시뮬), 홈런, 턴대전 세 블록. 각 블록은 서버가 보낸 만료 시간으로 타이머를 켠다.
    /// </summary>
    public class GameModeLobbyInfo
    {
        public VersusLobbyInfo versusInfo = new VersusLobbyInfo();
        public HomerunLobbyInfo homerunInfo = new HomerunLobbyInfo();
        public TurnVersusLobbyInfo turnVersusInfo = new TurnVersusLobbyInfo();
    }
}

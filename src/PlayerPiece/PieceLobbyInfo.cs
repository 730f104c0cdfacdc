namespace PlayerPiece
{
    /// <summary>
    /// 영입 로비의 조각 정보: 오늘 교환 수, 조각 구매 골드, 하루 최대 조각 수, 이벤트 중인지
    /// </summary>
    public class PieceLobbyInfo
    {
        public int exchangeCount;
        public int buyGold;
        public int todayMaxPiece;
        public int isEvent;

        public PieceLobbyInfo(int exchangeCount, int buyGold, int todayMaxPiece)
        {
            this.exchangeCount = exchangeCount;
            this.buyGold = buyGold;
            this.todayMaxPiece = todayMaxPiece;
            // 오늘 교환할 수 있는 조각이 있으면 조각 교환이 열려 있다.
            this.isEvent = 0 < todayMaxPiece ? 1 : 0;
        }
    }
}

namespace Auction
{
    /// <summary>
    /// 선수영입 로비의 거래소 정보: 판매중 매물 수/최대, 새 은퇴 선수 수, 이벤트
    /// </summary>
    public class LobbyInfo
    {
        public byte btSell = 0;
        public byte btSellMax = 0;
        public ushort usSold = 0;
        public byte btEventPer = 0;     // 수수료 감소 이벤트 %
        public byte btEventSell = 0;    // 판매 할인(타임세일) 이벤트

        public void SetData(LobbyInfo info)
        {
            btSell = info.btSell;
            btSellMax = info.btSellMax;
            usSold = info.usSold;
            btEventPer = info.btEventPer;
            btEventSell = info.btEventSell;
        }

        public bool IsActiveConcessionEvent() { return 0 < btEventPer; }
        public bool IsActiveSellEvent() { return 0 < btEventSell; }
    }
}

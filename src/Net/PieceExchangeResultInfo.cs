namespace Net
{
    /// <summary>
    /// 선수 조각 교환 결과 : 슬롯, 쓴 골드와 남은 골드, 받은 선수(UID, 강화, 가격), 쓴 조각 수.
    /// </summary>
    public class PieceExchangeResultInfo
    {
        public byte slotNo;
        public int useGold;
        public long remainGold;
        public int playerUID;
        public byte btEnchant;
        public long playerPrice;
        public ushort usePiece;
    }
}

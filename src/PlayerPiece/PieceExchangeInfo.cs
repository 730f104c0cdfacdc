namespace PlayerPiece
{
    /// <summary>
    /// 조각 교환 조건: 교환에 필요한 조각 수, 조각 아이템, 가진 조각 수, 남은 충전 횟수
    /// </summary>
    public class PieceExchangeInfo
    {
        public int needPiece;
        public int itemID;
        public int havePiece;
        public int refillCount;

        public PieceExchangeInfo(int needPiece, int itemID, int havePiece, int refillCount)
        {
            this.needPiece = needPiece;
            this.itemID = itemID;
            this.havePiece = havePiece;
            this.refillCount = refillCount;
        }

        /// <summary>
        /// 조각이 모여 교환할 수 있는지
        /// </summary>
        public bool IsExchangeActive { get { return 0 < needPiece && needPiece <= havePiece; } }
    }
}

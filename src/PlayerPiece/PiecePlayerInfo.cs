/*
 * Describes one slot of the piece-exchange list: the player, whether the user owns it, its auction
 * price and its exchange counts. The exchange counts start as a PieceExchangeInfo built from four
 * zeros until SetExchangeInfo replaces them.
 */
namespace PlayerPiece
{
    /// <summary>
    /// 조각 교환 목록의 선수 한 칸
    /// </summary>
    public class PiecePlayerInfo
    {
        public byte slotNo;
        public int playerUID;
        public int enchant;
        public bool isHave;
        public long auctionPrice;
        public PieceExchangeInfo pExcInfo { get; private set; }

        public bool isExchangeActive { get { return pExcInfo.IsExchangeActive; } }

        public PiecePlayerInfo(byte slotNo, int playerUID, int isHave, long price)
        {
            this.slotNo = slotNo;
            this.playerUID = playerUID;
            // Any positive count means the player is owned.
            this.isHave = 0 < isHave;
            this.auctionPrice = price;
            this.pExcInfo = new PieceExchangeInfo(0, 0, 0, 0);
        }

        public void SetExchangeInfo(PieceExchangeInfo info)
        {
            pExcInfo = info;
        }

        /// <summary>
        /// 교환했다: 필요한 조각을 쓰고 선수를 가진 것으로 한다.
        /// </summary>
        public void UpdateExchange()
        {
            pExcInfo.havePiece -= pExcInfo.needPiece;
            // Clamps at zero; for example, 30 held and 50 needed gives -20, which is stored as 0.
            if (pExcInfo.havePiece < 0)
                pExcInfo.havePiece = 0;
            isHave = true;
        }
    }
}

namespace Auction
{
    /// <summary>
    /// 등록한 매물의 상태 (서버가 한 바이트로 보낸다)
    /// </summary>
    public enum AuctionRegistState
    {
        Sale = 0,   // 판매중
        Sold,       // 판매 완료 (대금 수령 전)
        Failed,     // 유찰 (재등록 또는 회수)
        Max
    }
}

namespace PlayerRecruit
{
    /// <summary>
    /// 거래소 화면의 탭: 전체 매물, 관심 선수, 판매 등록
    /// </summary>
    public enum AuctionState
    {
        Main = 0,
        Favorite,
        Regist,
        Max
    }
}

namespace Net
{
    /// <summary>
    /// 트레이드로 고른 선수 : 선수 ID 와 받은 카드의 종합 능력치.
    /// </summary>
    public class TradeSelectInfo
    {
        public int playerID;
        public int overall;
    }
}

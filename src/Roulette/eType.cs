namespace Roulette
{
    /// <summary>
    /// 룰렛 종류 : 골드 룰렛, 캐시 룰렛. 서버가 보내는 타입 바이트와 같은 값.
    /// </summary>
    public enum eType
    {
        GOLD = 0,
        CASH,
        MAX
    }
}

namespace TeamDeck
{
    /// <summary>
    /// 덱 그룹 내 등급. TeamDeckTBL writes it by name; a higher value is a better deck, None means
    /// no grade asked (SearchInfo).
    /// </summary>
    public enum Grade
    {
        None = 0,
        D,
        C,
        B,
        A,
        S,
    }
}

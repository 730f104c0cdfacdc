namespace Match
{
    /// <summary>
    /// 번트 방향
    /// </summary>
    public enum BuntType
    {
        Left = 0,
        Right,
    }
}

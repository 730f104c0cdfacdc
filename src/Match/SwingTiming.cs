namespace Match
{
    /// <summary>
    /// 타이밍 판정
    /// </summary>
    public enum SwingTiming
    {
        VeryFast = 0,
        Fast,
        Normal,
        Slow,
        VerySlow,
    }
}

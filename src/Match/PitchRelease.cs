namespace Match
{
    /// <summary>
    /// 투구 릴리즈 판정
    /// </summary>
    public enum PitchRelease
    {
        Fail = 0,
        Normal,
        Best,
        Power,
        Max,
    }
}

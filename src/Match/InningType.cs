namespace Match
{
    /// <summary>
    /// 초(원정팀 공격) / 말(홈팀 공격)
    /// </summary>
    public enum InningType
    {
        Top = 0,
        Bottom,
        Max,
        None,
    }
}

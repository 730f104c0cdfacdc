namespace Match
{
    /// <summary>
    /// 홈런 더비 진행 상태
    /// </summary>
    public enum HRDerbyStatus
    {
        Waiting = 0,
        Playing,
        Ending,
    }
}

namespace Match
{
    /// <summary>
    /// 네트워크 경기 참가자 상태
    /// </summary>
    public enum MatchPlayerStatus
    {
        Init = 0,
        Ready,
        Loading,
        Wait,
        Play,
        View,
    }
}

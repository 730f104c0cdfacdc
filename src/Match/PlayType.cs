namespace Match
{
    /// <summary>
    /// 경기 진행 방식 : 직접 플레이, 시뮬레이션, 관전
    /// </summary>
    public enum PlayType
    {
        None = 0,
        Play,
        Simul,
        View,
        Watch,
        Default,
    }
}

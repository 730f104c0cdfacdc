namespace Match
{
    /// <summary>
    /// 경기 상수
    /// </summary>
    public enum Const
    {
        TEAM_BATTER_NO = 9,     // 수비수 (타순) 수
    }
}

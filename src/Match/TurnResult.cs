namespace Match
{
    /// <summary>
    /// 한 투구/플레이의 판정 (심판 콜과 화면 표시)
    /// </summary>
    public enum TurnResult
    {
        None = 0,
        Strike,
        Ball,
        StrikeOut,
        BaseOnBalls,
        HitByPitch,
        Out,
        Safe,
        InFieldFly,
        GroundRuleDouble,
        Homerun,
        Grandslam,
        Max,
    }
}

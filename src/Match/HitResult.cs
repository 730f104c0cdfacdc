namespace Match
{
    /// <summary>
    /// 투구 한 개의 결과. Ball/Strike 는 카운트만 늘고, Balls(볼넷)/StrikeOut/HitByPitch 와 인플레이 결과는 타석을 끝낸다.
    /// </summary>
    public enum HitResult
    {
        None = 0,
        Ball,
        Strike,
        Foul,
        Balls,
        StrikeOut,
        HitByPitch,
        GroundBall,
        GroundDouble,
        FlyOut,
        BuntOut,
        Homerun,
    }
}

/// <summary>
/// 타구가 땅에 닿는 순서 (BallPhysics 의 바운드 번호)
/// </summary>
public enum BALL_IMPACT
{
    BALL_IMPACT_BOUND_FIRST = 0,
    BALL_IMPACT_BOUND_SECOND,
    BALL_IMPACT_BOUND_THIRD,
    BALL_IMPACT_BOUND_FOURTH,
    BALL_IMPACT_BOUND_FIFTH,
}

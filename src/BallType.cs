/// <summary>
/// Common aliases PitchBall at zero, so ThrowBall is 1, CatchBall 3 and None 4.
/// </summary>
public enum BallType
{
    PitchBall = 0,
    Common = PitchBall,     // 보통 투구
    ThrowBall,
    HitBall,
    CatchBall,
    None
}

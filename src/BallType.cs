public enum BallType
{
    PitchBall = 0,
    ThrowBall,
    HitBall,
    CatchBall,
    None
}

public enum BALL_CATCH_TYPE
{
    None = 0,
    Hitball,
    ThrowBall,
    BaseStep,
    BaseStep_Tag,
    PitcherThrowBall,
    ThrowBall_Error
}

/// <summary>
/// Kinds of catch or base play, from None at zero to PitcherCovering at nine.
/// </summary>
public enum BALL_CATCH_TYPE
{
    None = 0,
    Hitball,
    ThrowBall,
    BaseStep,
    BaseStep_Tag,
    PitcherThrowBall,
    ThrowBall_Error,
    BASE_RUN_AND_STEP,      // 베이스로 뛰어가 밟는다
    PitcherRunAndTag,       // 투수가 뛰어가 태그
    PitcherCovering,        // 투수 베이스 커버
}

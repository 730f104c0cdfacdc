public enum DefenseValueType
{
    Run = 0,
    Catch,
    Throw,
    Stop,
    Tag,
    Ready,
    SlowDown,
    ErrorCatch,
    OnBaseStepMotion,
    OnCatchMotion,
    RunThrowCatch,
    FensePlayDirect
}

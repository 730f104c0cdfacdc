/*
 * Global alias lets every file name DefenseAI's nested enum as plain DefenseValueType; its values
 * run Run at 0 to FensePlayDirect at 11.
 */
global using DefenseValueType = DefenseAI.DefenseValueType;

public partial class DefenseAI
{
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
}

/// <summary>
/// Camera behaviours, None at zero through BatterLink at four, Max five.
/// </summary>
public enum CameraActionType
{
    None = 0,
    TraceTarget,
    TraceHit,
    TraceHomerun,
    BatterLink,
    Max
}

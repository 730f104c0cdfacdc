/// <summary>
/// Each combination of occupied bases gets one value; BaseFull is 7 and Total 8.
/// </summary>
public enum BaseRunnerState
{
    None = 0,
    Base1B,
    Base2B,
    Base3B,
    Base1B2B,
    Base1B3B,
    Base2B3B,
    BaseFull,
    Total
}

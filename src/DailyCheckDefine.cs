/// <summary>
/// Single named constant held in an enum, valued 28; reading it as a number needs a cast.
/// </summary>
public enum DailyCheckDefine
{
    MAX_CHECK_DAY = 28
}

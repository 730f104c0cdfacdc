/// <summary>
/// Stadium lighting, Day at zero and Night at one.
/// </summary>
public enum DayNightStadiumType
{
    Day = 0,
    Night
}

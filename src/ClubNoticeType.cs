/// <summary>
/// None is -1, so ClubWeeklyMission sits at zero and Max is 1.
/// </summary>
public enum ClubNoticeType
{
    None = -1,
    ClubWeeklyMission = 0,
    Max
}

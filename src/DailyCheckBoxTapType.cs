/// <summary>
/// Daily check tab kinds numbered 0 to 2, with None last at three.
/// </summary>
public enum DailyCheckBoxTapType
{
    DailyCheck = 0,
    NewDailyCheck,
    NewDailyCheckMission,
    None
}

/// <summary>
/// Crowd sound cues starting at 1 with home and away variants interleaved; Away_Def is 12 and Max
/// 13.
/// </summary>
public enum CheerSoundType
{
    Hit_Home = 1,
    Homerun_Home,
    StrikeOut_Home,
    Hit_Away,
    Homerun_Away,
    StrikeOut_Away,
    Home_Bat,
    Away_Bat,
    Home_Bat2,
    Away_Bat2,
    Home_Def,
    Away_Def,
    Max
}

/// <summary>
/// Defensive situations: None, pitcher holding, runner stealing, or ball in play.
/// </summary>
public enum DEFENSE_SITUATION
{
    None = 0,
    Pitcher_Hold,
    Runner_Steal,
    In_Play
}

/// <summary>
/// Club ranks with spaced codes, Manager smallest at 1 and Athlete largest at 30.
/// </summary>
public enum ClubMemberLevel
{
    None = 0,
    Manager = 1,
    HeadCoach = 10,
    Coach = 20,
    Athlete = 30
}

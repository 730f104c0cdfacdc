/// <summary>
/// Three achievement states valued 0 to 2: Reward, then Progress, then Complete.
/// </summary>
public enum AchievementState
{
    Reward = 0,
    Progress,
    Complete
}

/// <summary>
/// Batter is 0 and runners 1 to 3, so Total is 4; negative values mark Destroy and IndexError.
/// </summary>
public enum AttackerIndexState
{
    Destroy = -2,
    IndexError = -1,
    Batter = 0,
    Runner1B,
    Runner2B,
    Runner3B,
    Total
}

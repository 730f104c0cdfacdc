/// <summary>
/// Batter equipment slots, goggle at zero through spike at five, max six.
/// </summary>
public enum BatterEquipType
{
    goggle = 0,
    bat,
    battingglove,
    glove,
    guard,
    spike,
    max
}

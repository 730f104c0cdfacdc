/// <summary>
/// 조이스틱 방향 (8방향, 45도 단위)
/// </summary>
public enum StickDirections
{
    None = 0,
    Right,
    Right_Up,
    Up,
    Left_Up,
    Left,
    Left_Down,
    Down,
    Right_Down,
}

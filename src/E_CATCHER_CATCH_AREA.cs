/// <summary>
/// Catch zones: nine grid cells valued 1 to 9, then eight outer Ex cells 10 to 17 with no center;
/// TOTAL is 18.
/// </summary>
public enum E_CATCHER_CATCH_AREA
{
    None = 0,
    TopLeft,
    Top,
    TopRight,
    Left,
    Center,
    Right,
    BottomLeft,
    Bottom,
    BottomRight,
    ExTopLeft,
    ExTop,
    ExTopRight,
    ExLeft,
    ExRight,
    ExBottomLeft,
    ExBottom,
    ExBottomRight,
    TOTAL
}

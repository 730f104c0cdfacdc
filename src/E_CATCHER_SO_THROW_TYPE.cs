/// <summary>
/// Strikeout throw targets coded 100 to 102, with None at zero.
/// </summary>
public enum E_CATCHER_SO_THROW_TYPE
{
    None = 0,
    TO_1B = 100,
    TO_P = 101,
    TO_3B = 102
}

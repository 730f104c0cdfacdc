/// <summary>
/// Base cover levels, NONE at zero through HARD_TO_BASE at three.
/// </summary>
public enum E_BASE_COVER_LEVEL
{
    NONE = 0,
    WALK_TO_NEAR,
    HARD_TO_NEAR,
    HARD_TO_BASE
}

/// <summary>
/// Shadow categories for animated figures, none at zero, with max closing at five.
/// </summary>
public enum AnimationShadowType
{
    none = 0,
    attacker,
    defenser,
    judge,
    coach,
    max
}

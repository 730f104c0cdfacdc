/// <summary>
/// Causes of stamina loss numbered 0 to 3, with Max as four.
/// </summary>
public enum DecreaseStaminaType
{
    Throw = 0,
    Hit,
    Homerun,
    Hold,
    Max
}

/// <summary>
/// Defender situations: None at zero and Change at one.
/// </summary>
public enum E_DEFENDER_SITUATION
{
    None = 0,
    Change
}

/// <summary>
/// Achievement element sizes Large, Middle and Small valued 0 to 2, Max three.
/// </summary>
public enum ELEMENT_ACHIEVEMENT_TYPE
{
    Large = 0,
    Middle,
    Small,
    Max
}

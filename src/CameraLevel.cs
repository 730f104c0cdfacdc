/// <summary>
/// _All shares value 2 with _02, so the two compare equal and cannot be told apart.
/// </summary>
public enum CameraLevel
{
    _00 = 0,
    _01 = 1,
    _02 = 2,
    _All = 2
}

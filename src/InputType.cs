/// <summary>
/// 조이스틱 입력 종류 (터치 / 마우스)
/// </summary>
public enum InputType
{
    None = 0,
    Input_Touch,
    Input_Mouse,
}

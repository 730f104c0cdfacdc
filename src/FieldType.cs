/// <summary>
/// 원정 / 홈
/// </summary>
public enum FieldType
{
    Away = 0,
    Home,
    Max,
}

/// <summary>
/// 도는 모션 (애니메이터 TurnType)
/// </summary>
public enum TurnType
{
    None = 0,
    LEFT1,
    LEFT2,
    LEFT3,
    RIGHT1,
    RIGHT2,
    RIGHT3,
}

/// <summary>
/// 투수 상황 연출 (IngameDirection 의 motion 이름으로 Parse)
/// </summary>
public enum E_PITCHER_SITUATION
{
    None = 0,
    Win,
    Change,
    Rest,
    TOTAL
}

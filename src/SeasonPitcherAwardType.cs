/// <summary>
/// 시즌 투수 타이틀 부문. 화면은 0 부터 Max 전까지 차례로 돈다 (순서 = 표시 순서).
/// </summary>
public enum SeasonPitcherAwardType
{
    P_Win = 0,
    P_ERA,
    P_PStrikeOut,
    P_Inning,
    P_Hold,
    P_Save,
    P_WHIP,
    Max,
}

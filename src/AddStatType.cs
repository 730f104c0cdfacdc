/// <summary>
/// Stat bonus kinds with explicit, spaced codes: B_ and C_ members use 11 to 16, P_ members 21 to
/// 27, and the all-stat entries 101 and 201.
/// </summary>
public enum AddStatType
{
    None = 0,
    B_Contact = 11,
    B_Power = 12,
    B_BattingEye = 13,
    C_Speed = 14,
    C_Defense = 15,
    C_Throw = 16,
    P_Control = 21,
    P_Movement = 22,
    P_Power = 23,
    P_Speed = 24,
    P_Stamina = 25,
    P_Spirits = 26,
    P_Recovery = 27,
    B_AllStat = 101,
    P_AllStat = 201
}

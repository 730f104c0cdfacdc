/// <summary>
/// Buff item effects numbered 0 to 3, with e_MAX as the count four.
/// </summary>
public enum BuffItemEffectType
{
    Buff_Power = 0,
    Buff_Combo_Add,
    Buff_Combo_Shield,
    Buff_Time,
    e_MAX
}

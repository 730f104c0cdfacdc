/// <summary>
/// Packs up to fifteen record rankings into one 64-bit value, four bits per record type. GetIndex
/// maps each batting type to a bit offset from 0 to 28 and each pitching type to an offset from 32
/// to 56, so bits 60 to 63 are never used. SetRanking clears the four bits at that offset and
/// writes the low four bits of the ranking, which limits a stored ranking to 0 through 15;
/// GetRanking reads them back. Types without an offset are ignored on write and read as 0, the same
/// as an unset ranking. ToString prints the raw value in hex followed by every non-zero ranking.
/// </summary>
public struct PlayerRecRank
{
    /// <summary>
    /// Example: B_AVG ranked 2 and B_HIT ranked 1 give 0x12.
    /// </summary>
    public long value;

    public PlayerRecRank(long value) { this.value = value; }

    /// <summary>
    /// AVG | HIT | Homerun | StealSuccess | RBI | Runs | OBP | SLG | Win | Save | WHIP | Inning | PStrikeOut | ERA | Hold
    /// </summary>
    public void SetRanking(UnitEnum.PlayerRecord recType, int ranking)
    {
        var bitIdx = GetIndex(recType);
        if (bitIdx < 0)
            return;

        // Clearing first lets a smaller ranking overwrite a larger one, e.g. 3 over 12.
        this.value &= ~(0xFL << bitIdx);
        // Only the low four bits are kept, so ranking 17 stores 1 and -1 stores 15.
        this.value |= ((long)(ranking & 0xF) << bitIdx);
    }
    /// <summary>
    /// AVG | HIT | Homerun | StealSuccess | RBI | Runs | OBP | SLG | Win | Save | WHIP | Inning | PStrikeOut | ERA | Hold
    /// </summary>
    public int GetRanking(UnitEnum.PlayerRecord recType)
    {
        var bitIdx = GetIndex(recType);
        if (bitIdx < 0)
            return 0;

        // Example: P_Win sits at offset 32, so 0x0000000300000000 reads 3.
        return (int)((this.value >> bitIdx) & 0xF);
    }
    
    private int GetIndex(UnitEnum.PlayerRecord recType)
    {
        switch (recType)
        {
            case UnitEnum.PlayerRecord.B_AVG:           return 0;
            case UnitEnum.PlayerRecord.B_HIT:           return 4;
            case UnitEnum.PlayerRecord.B_Homerun:       return 8;
            case UnitEnum.PlayerRecord.B_StealSuccess:  return 12;
            case UnitEnum.PlayerRecord.B_RBI:           return 16;
            case UnitEnum.PlayerRecord.B_Runs:          return 20;
            case UnitEnum.PlayerRecord.B_OBP:           return 24;
            case UnitEnum.PlayerRecord.B_SLG:           return 28;
            
            case UnitEnum.PlayerRecord.P_Win:           return 32;
            case UnitEnum.PlayerRecord.P_Save:          return 36;
            case UnitEnum.PlayerRecord.P_WHIP:          return 40;
            case UnitEnum.PlayerRecord.P_Inning:        return 44;
            case UnitEnum.PlayerRecord.P_PStrikeOut:    return 48;
            case UnitEnum.PlayerRecord.P_ERA:           return 52;
            case UnitEnum.PlayerRecord.P_Hold:          return 56;
        }
        // Any type not listed, including None, gives -1, which both SetRanking and GetRanking
        // treat as having no slot.
        return -1;
    }

    public override string ToString()
    {
        // Each entry appended below starts with a comma, so desc begins with one whenever any
        // ranking is set.
        string desc = string.Empty;
        int ranking = 0;
        UnitEnum.PlayerRecord type = UnitEnum.PlayerRecord.None;

        type = UnitEnum.PlayerRecord.B_AVG;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_HIT;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_Homerun;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_StealSuccess;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_RBI;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_Runs;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_OBP;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.B_SLG;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }

        type = UnitEnum.PlayerRecord.P_Win;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.P_Save;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.P_WHIP;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.P_Inning;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.P_PStrikeOut;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.P_ERA;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }
        type = UnitEnum.PlayerRecord.P_Hold;
        ranking = GetRanking(type);
        if (0 < ranking)
        {
            desc += $", {type}({ranking})";
        }

        // With value 0x12 this yields "0x0000000000000012 , B_AVG(2), B_HIT(1)".
        return $"0x{value:X16} {desc}";
    }
}

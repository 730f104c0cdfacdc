/*
 * Holds one bonus stat as a type and an amount. It merges bonuses of the same type and applies the
 * amount to a player in one of two forms: a fixed 14-slot int array, or a StatUnit through its Add
 * method. Both apply paths first require isValid, then switch on statType. In that switch the two
 * AllStat types spread one amount over several batter or pitcher targets. Failures log an error
 * and return false rather than throw.
 */
using UnityEngine;

/// <summary>
/// Values 1 through 13 name single targets; B_AllStat and P_AllStat are declared after Max, so
/// their numeric values are larger than Max.
/// </summary>
public enum AddStatType {
    None,
    B_Contact,
    B_Power,
    B_BattingEye,
    C_Speed,
    C_Defense,
    C_Throw,
    P_Control,
    P_Movement,
    P_Power,
    P_Speed,
    P_Stamina,
    P_Spirits,
    P_Recovery,
    Max,

    B_AllStat,
    P_AllStat
}

/// <summary>
/// 추가능력치 정보
/// </summary>
public class AddStatData {
    public AddStatType statType;
    public int statValue;

    public AddStatData(AddStatType type, int value) {
        statType = type;
        statValue = value;
    }

    /// <summary>
    /// 추가능력치 정보가 유효한건지?
    /// </summary>
    public bool isValid {
        // Valid means a type ordered after None and a strictly positive amount, so zero or
        // negative amounts fail; the AllStat values pass because they sort after None.
        get { return (AddStatType.None < statType && 0 < statValue) ? true : false; }
    }

    /// <summary>
    /// Merges only when this bonus is valid, the other is non-null and both share a type; the other
    /// bonus's own validity is not checked. Example: B_Power 3 plus B_Power 2 leaves this at
    /// B_Power 5 and returns true; B_Power plus C_Speed logs and returns false with both unchanged.
    /// </summary>
    public bool Add(AddStatData addStat) {
        if (isValid == false) {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        if (addStat == null) {
            Debug.LogError("[AddStat] Add is failed");
            return false;
        }

        if (addStat.statType == this.statType) {
            statValue += addStat.statValue;
            return true;
        }

        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }

    /// <summary>
    /// 플레이어에 적용시킨다.
    /// </summary>
    public bool ApplyToPlayer(ref int[] addStat) {
        if (isValid == false) {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        // The array must hold exactly 14 slots and is updated in place. Pitcher stats go to slots
        // 0–6 (stamina 0, recovery 1, spirits 2, control 3, speed 4, movement 5, power 6) and
        // batter stats to 7–13 (contact 7 and 8, power 9, throw 10, speed 11, defense 12, eye 13).
        if (addStat == null || addStat.Length != 14) {
            Debug.LogError("[AddStat] apply is failed");
            return false;
        }

        switch (statType) {
            // Contact raises two slots, so B_Contact 5 adds 5 to both slot 7 and slot 8.
            case AddStatType.B_Contact: { addStat[7] += statValue; addStat[8] += statValue; return true; }
            case AddStatType.B_Power: { addStat[9] += statValue; return true; }
            case AddStatType.B_BattingEye: { addStat[13] += statValue; return true; }
            case AddStatType.C_Speed: { addStat[11] += statValue; return true; }
            case AddStatType.C_Defense: { addStat[12] += statValue; return true; }
            case AddStatType.C_Throw: { addStat[10] += statValue; return true; }
            case AddStatType.P_Control: { addStat[3] += statValue; return true; }
            case AddStatType.P_Movement: { addStat[5] += statValue; return true; }
            case AddStatType.P_Power: { addStat[6] += statValue; return true; }
            case AddStatType.P_Speed: { addStat[4] += statValue; return true; }
            case AddStatType.P_Stamina: { addStat[0] += statValue; return true; }
            case AddStatType.P_Spirits: { addStat[2] += statValue; return true; }
            case AddStatType.P_Recovery: { addStat[1] += statValue; return true; }
            case AddStatType.B_AllStat: {
                    addStat[7] += statValue;
                    addStat[8] += statValue;
                    addStat[9] += statValue;
                    addStat[13] += statValue;
                    addStat[11] += statValue;
                    addStat[12] += statValue;
                    addStat[10] += statValue;
                    return true;
                }
            // Touches slots 1 through 6 only; slot 0, used by P_Stamina, is not part of this
            // group.
            case AddStatType.P_AllStat: {
                    addStat[3] += statValue;
                    addStat[5] += statValue;
                    addStat[6] += statValue;
                    addStat[4] += statValue;
                    addStat[2] += statValue;
                    addStat[1] += statValue;
                    return true;
                }
        }

        // Reached only by a type that no case handles, such as Max, because isValid has already
        // rejected None.
        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }

    /// <summary>
    /// 스탯유닛에 적용시킨다.
    /// </summary>
    /// <param name="stat"></param>
    public bool Apply(StatUnit stat) {
        if (isValid == false) {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        if (stat == null) {
            Debug.LogError("[AddStat] apply is failed");
            return false;
        }

        // Targets follow the same grouping as ApplyToPlayer, with contact going to both left and
        // right contact; StatUnit.Add spreads control, speed, movement and power across every
        // pitch and fires onRefresh on each call.
        switch (statType) {
            case AddStatType.B_Contact: { stat.Add(PlayerAddStat.B_LContact, statValue); stat.Add(PlayerAddStat.B_RContact, statValue); return true; }
            case AddStatType.B_Power: { stat.Add(PlayerAddStat.B_Power, statValue); return true; }
            case AddStatType.B_BattingEye: { stat.Add(PlayerAddStat.B_Eye, statValue); return true; }
            case AddStatType.C_Speed: { stat.Add(PlayerAddStat.B_Speed, statValue); return true; }
            case AddStatType.C_Defense: { stat.Add(PlayerAddStat.B_Defense, statValue); return true; }
            case AddStatType.C_Throw: { stat.Add(PlayerAddStat.B_Throw, statValue); return true; }
            case AddStatType.P_Control: { stat.Add(PlayerAddStat.P_Control, statValue); return true; }
            case AddStatType.P_Movement: { stat.Add(PlayerAddStat.P_Movement, statValue); return true; }
            case AddStatType.P_Power: { stat.Add(PlayerAddStat.P_Power, statValue); return true; }
            case AddStatType.P_Speed: { stat.Add(PlayerAddStat.P_Speed, statValue); return true; }
            case AddStatType.P_Stamina: { stat.Add(PlayerAddStat.P_Stamina, statValue); return true; }
            case AddStatType.P_Spirits: { stat.Add(PlayerAddStat.P_Spirits, statValue); return true; }
            case AddStatType.P_Recovery: { stat.Add(PlayerAddStat.P_Recovery, statValue); return true; }
            case AddStatType.B_AllStat: {
                    stat.Add(PlayerAddStat.B_LContact, statValue);
                    stat.Add(PlayerAddStat.B_RContact, statValue);
                    stat.Add(PlayerAddStat.B_Power, statValue);
                    stat.Add(PlayerAddStat.B_Eye, statValue);
                    stat.Add(PlayerAddStat.B_Speed, statValue);
                    stat.Add(PlayerAddStat.B_Defense, statValue);
                    stat.Add(PlayerAddStat.B_Throw, statValue);
                    return true;
                }
            // As in the array path, P_Stamina is not part of this group.
            case AddStatType.P_AllStat: {
                    stat.Add(PlayerAddStat.P_Control, statValue);
                    stat.Add(PlayerAddStat.P_Movement, statValue);
                    stat.Add(PlayerAddStat.P_Power, statValue);
                    stat.Add(PlayerAddStat.P_Speed, statValue);
                    stat.Add(PlayerAddStat.P_Spirits, statValue);
                    stat.Add(PlayerAddStat.P_Recovery, statValue);
                    return true;
                }
        }

        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }

    public string ToString() {
        // A valid bonus prints as, for example, "[B_Power] +3"; an invalid one prints as a single
        // dash.
        return isValid ? string.Format("[{0}] +{1}", statType.ToString(), statValue) : "-";
    }
}

/*
 * Holds a player's stat values indexed by PlayerAddStat, plus one PlayerPitchStat per pitch type.
 * Control, speed, movement and power are stored per pitch rather than in the flat array. Setting
 * or adding them without a pitch writes every pitch, and reading them without a pitch returns the
 * floor average over valid pitches. Changes fire onRefresh, often several times per call. The
 * default constructor allocates nothing, so units come from Build, which sizes both arrays and
 * seeds each pitch ID.
 */
using System;
using UnityEngine;

/// <summary>
/// 스탯 유닛
/// </summary>
public class StatUnit {
    public int[] stats;
    public PlayerPitchStat[] pitchStats;

    public Action onRefresh;

    public StatUnit() {

    }

    /// <summary>
    /// 값 옮기기
    /// </summary>
    public void CopyTo(StatUnit statUnit) {
        // Copies from the argument into this unit, only over indices that both arrays have, so a
        // shorter or longer source never overruns; pitch IDs are copied along with the values.
        for (int i = 0; i < statUnit.stats.Length; i++) {
            if (i < stats.Length) {
                stats[i] = statUnit.stats[i];
            }
        }

        for (int i = 0; i < statUnit.pitchStats.Length; i++) {
            if (i < pitchStats.Length) {
                pitchStats[i].pitchID = statUnit.pitchStats[i].pitchID;

                for (int j = 0; j < statUnit.pitchStats[i].pitchStat.Length; j++) {
                    if (j < pitchStats[i].pitchStat.Length) {
                        pitchStats[i].pitchStat[j] = statUnit.pitchStats[i].pitchStat[j];
                    }
                }
            }
        }

        OnRefresh();
    }

    /// <summary>
    /// 스탯 초기화
    /// </summary>
    public void Reset() {
        for (int i = 0; i < stats.Length; i++) {
            stats[i] = 0;
        }

        for (int i = 0; i < pitchStats.Length; i++) {
            pitchStats[i].Reset();
        }

        OnRefresh();
    }

    /// <summary>
    /// 스탯 설정
    /// </summary>    
    public void Set(PlayerAddStat type, int value) {
        if (IsPitchingStat(type)) {
            // Pitching stats go to every pitch; their slot in the flat stats array is not written
            // here.
            Set(PitchType.Max, type, value);
        }
        else {
            stats[(int)type] = value;
        }

        OnRefresh();
    }

    /// <summary>
    /// 구종별로 스탯 설정
    /// </summary>
    public void Set(PitchType pitchType, PlayerAddStat type, int value) {
        // PitchType.Max means every pitch from Pitch1 up to Max. Each recursive call fires
        // onRefresh, and this call fires it once more. Types other than the four pitching stats
        // are ignored per pitch.
        if (pitchType == PitchType.Max) {
            for (PitchType i = PitchType.Pitch1; i < PitchType.Max; i++) {
                Set(i, type, value);
            }
        }
        else {
            switch (type) {
                case PlayerAddStat.P_Control:
                    pitchStats[(int)pitchType].control = value;
                    break;

                case PlayerAddStat.P_Speed:
                    pitchStats[(int)pitchType].speed = value;
                    break;

                case PlayerAddStat.P_Movement:
                    pitchStats[(int)pitchType].move = value;
                    break;

                case PlayerAddStat.P_Power:
                    pitchStats[(int)pitchType].power = value;
                    break;
            }
        }

        OnRefresh();
    }

    /// <summary>
    /// 전체 값 설정
    /// </summary>
    public void Set(int value) {
        for (int i = 0; i < (int)PlayerAddStat.Max; i++) {
            Set((PlayerAddStat)i, value);
        }
    }

    /// <summary>
    /// 스탯 증감
    /// </summary>
    public void Add(PlayerAddStat type, int value) {
        // Indices at or past the stats length return with no change and no refresh.
        if (stats.Length <= (int)type) { return; }

        if (IsPitchingStat(type)) {
            Add(PitchType.Max, type, value);
        }
        else {
            stats[(int)type] += value;
        }

        OnRefresh();
    }

    /// <summary>
    /// 구종별로 스탯 증감
    /// </summary>
    public void Add(PitchType pitchType, PlayerAddStat type, int value) {
        if (pitchType == PitchType.Max) {
            for (PitchType i = PitchType.Pitch1; i < PitchType.Max; i++) {
                Add(i, type, value);
            }
        }
        else {
            switch (type) {
                case PlayerAddStat.P_Control:
                    // Adds onto Get's reading, which is 0 for an invalid pitch. Adding 3 to an
                    // invalid pitch that holds control 10 therefore stores 3, not 13.
                    pitchStats[(int)pitchType].control = Get(pitchType, type) + value;
                    break;

                case PlayerAddStat.P_Speed:
                    pitchStats[(int)pitchType].speed = Get(pitchType, type) + value;
                    break;

                case PlayerAddStat.P_Movement:
                    pitchStats[(int)pitchType].move = Get(pitchType, type) + value;
                    break;

                case PlayerAddStat.P_Power:
                    pitchStats[(int)pitchType].power = Get(pitchType, type) + value;
                    break;
            }
        }

        OnRefresh();
    }

    /// <summary>
    /// 전체 스탯 증감
    /// </summary>
    public void Add(int value) {
        for (int i = 0; i < (int)PlayerAddStat.Max; i++) {
            Add((PlayerAddStat)i, value);
        }
    }

    /// <summary>
    /// 스탯 설정값 가져오기
    /// </summary>
    public int Get(PlayerAddStat type) {
        // Out-of-range types give -1; pitching stats are read as the average across valid pitches.
        if (stats.Length <= (int)type) { return -1; }

        return IsPitchingStat(type) ? GetPitchStat(type) : stats[(int)type];
    }

    public int Get(PitchType pitchType) {
        if (pitchStats.Length <= (int)pitchType) { return -1; }

        // An out-of-range pitch gives -1, an invalid pitch 0, and otherwise that pitch's own
        // average.
        return pitchStats[(int)pitchType].isValid ? pitchStats[(int)pitchType].average : 0;
    }

    /// <summary>
    /// 구종별로 스탯 설정값 가져오기
    /// </summary>
    public int Get(PitchType pitchType, PlayerAddStat type) {
        // Returns 0 for an out-of-range or invalid pitch and for any non-pitching type.
        if (pitchStats.Length <= (int)pitchType) { return 0; }
        if (pitchStats[(int)pitchType].isValid == false) { return 0; }

        switch (type) {
            case PlayerAddStat.P_Control: return pitchStats[(int)pitchType].control;
            case PlayerAddStat.P_Speed: return pitchStats[(int)pitchType].speed;
            case PlayerAddStat.P_Movement: return pitchStats[(int)pitchType].move;
            case PlayerAddStat.P_Power: return pitchStats[(int)pitchType].power;
        }

        return 0;
    }

    private bool IsPitchingStat(PlayerAddStat type) {
        switch (type) {
            case PlayerAddStat.P_Control:
            case PlayerAddStat.P_Speed:
            case PlayerAddStat.P_Movement:
            case PlayerAddStat.P_Power:
                return true;
        }

        return false;
    }

    private int GetPitchStat(PlayerAddStat type) {
        int sum = 0;
        int count = 0;

        for (int i = 0; i < pitchStats.Length; i++) {
            if (pitchStats[i].isValid == false) { continue; }

            sum += Get((PitchType)i, type);
            count++;
        }

        // Floor average: valid controls of 50, 61 and 70 give 181 / 3 = 60.33, so 60. A zero sum,
        // including the case of no valid pitches, returns 0 before dividing, which avoids dividing
        // by a zero count. Negative averages floor downward, so -7 / 2 gives -4.
        return (sum == 0) ? 0 : Mathf.FloorToInt((float)sum / (float)count);
    }

    private void OnRefresh() {
        if (onRefresh != null) {
            onRefresh();
        }
    }

    /// <summary>
    /// 생성
    /// </summary>
    public static StatUnit Build(PlayerData playerData) {
        // Returns null for missing data. Otherwise all stats start at 0 and each pitch copies its
        // ID from playerData.pitchStat, which needs at least PitchType.Max entries.
        if (playerData == null) { return null; }

        StatUnit unit = new StatUnit();
        unit.stats = new int[(int)PlayerAddStat.Max];
        unit.pitchStats = new PlayerPitchStat[(int)PitchType.Max];

        for (int i = 0; i < unit.pitchStats.Length; i++) {
            unit.pitchStats[i] = new PlayerPitchStat();
            unit.pitchStats[i].pitchID = playerData.pitchStat[i].pitchID;
        }

        return unit;
    }

    /// <summary>
    /// 생성
    /// </summary>
    public static StatUnit Build(int[] pitchIDs) {
        // Exactly PitchType.Max IDs are required, one per pitch slot; any other count returns
        // null.
        if (pitchIDs == null || pitchIDs.Length <= 0) { return null; }
        if (pitchIDs.Length != (int)PitchType.Max) { return null; }

        StatUnit unit = new StatUnit();
        unit.stats = new int[(int)PlayerAddStat.Max];
        unit.pitchStats = new PlayerPitchStat[(int)PitchType.Max];

        for (int i = 0; i < unit.pitchStats.Length; i++) {
            unit.pitchStats[i] = new PlayerPitchStat();
            unit.pitchStats[i].pitchID = pitchIDs[i];
        }

        return unit;
    }
}

/*
 * Represents one player card. It combines table data (playerData) with enchant, training,
 * recharter and roster state, gear in six slots, and stat bonus units for each StatusCategory. A
 * stat is the base value plus the bonus units whose category bit is set in a Bit32Flag: statusFlag
 * for play and overallFlag for the overall rating. Pitch stats average the player's valid pitch
 * types. Equipping changes a slot and then rebuilds the set list. Clone makes a separate copy of
 * every mutable part.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유저가 가진 선수 카드 한 장 (또는 경기용으로 만든 선수).
/// 테이블의 선수 정보(playerData) 위에 강화, 훈련, 장비, 덱/스킬/버프 능력치와 라인업 위치를 가진다.
/// 능력치는 기본값 + StatusCategory 별 추가값이고, 어떤 추가값을 더할지는 Bit32Flag 로 고른다.
/// </summary>
public class PlayerBase
{
    /// <summary>
    /// 기본 능력치에 더해지는 능력치의 종류 (Bit32Flag 의 비트 인덱스)
    /// </summary>
    public enum StatusCategory
    {
        /// <summary>
        /// Each value is both a bit index in Bit32Flag and an index into categoryStats, so Max sets
        /// the array length.
        /// </summary>
        Training = 0,
        Equip,
        Deck,
        Skill,
        Buff,
        Dynamic,
        Uniform,
        Max
    }

    /// <summary>
    /// 강화 포인트: 서버 값은 백만 단위이고 enchantMaxPoint 가 100% 이다.
    /// </summary>
    public static class Enchant
    {
        /// <summary>
        /// Example: GetPercent(250000) gives 25, and GetPercent(enchantMaxPoint) gives 100.
        /// </summary>
        public const int enchantMaxPoint = 1000000;

        /// <summary>
        /// 이 레벨 이하의 강화는 실패해도 강화 단계가 내려가지 않는다.
        /// </summary>
        public const int safenessEnchant = 5;

        public static float GetPercent(int point)
        {
            return point * 100f / enchantMaxPoint;
        }
    }

    /// <summary>
    /// 어떤 추가 능력치를 쓰는지 (statusFlag: 경기 능력치, overallFlag: 종합 능력치 표시)와
    /// 그 플래그로 계산한 투수/타자 종합 능력치
    /// </summary>
    public class Status
    {
        /// <summary>
        /// Kept so the overall methods can read the owner's stats through GetAverage.
        /// </summary>
        private PlayerBase owner;

        public Bit32Flag statusFlag;
        public Bit32Flag overallFlag;

        public Status(PlayerBase owner)
        {
            this.owner = owner;
            // Both flags start with only Training and Equip active; Add then changes statusFlag
            // alone.
            overallFlag.Active((int)StatusCategory.Training, (int)StatusCategory.Equip);
            statusFlag = overallFlag;
        }

        public void Add(StatusCategory category, bool active)
        {
            if (active)
                statusFlag.Active((int)category);
            else
                statusFlag.Remove((int)category);
        }

        public int GetPitcherOverall(Bit32Flag flag)
        {
            // The average covers every PlayerAddStat from P_Power through P_Recovery, in enum
            // order.
            return owner.GetAverage(flag, PlayerAddStat.P_Power, PlayerAddStat.P_Recovery);
        }

        public int GetBatterOverall(Bit32Flag flag)
        {
            return owner.GetAverage(flag, PlayerAddStat.B_LContact, PlayerAddStat.B_Eye);
        }
    }

    /// <summary>
    /// 선수가 낀 장비 슬롯과 그 장비들로 완성된 세트
    /// </summary>
    public class sEquipment
    {
        public const int slotCount = 6;

        /// <summary>
        /// The constructor fills every slot, so no entry is null; IsEmpty, GetSetCount and
        /// RefreshSet index equips without null checks.
        /// </summary>
        public EquipUnit[] equips = new EquipUnit[slotCount];
        public List<SetEquip> setEquips = new List<SetEquip>();

        public sEquipment()
        {
            for (int i = 0; i < equips.Length; i++)
                equips[i] = new EquipUnit();
        }

        public int count { get { return equips.Length; } }

        public bool IsEmpty(int slot)
        {
            // A slot outside 0..5 counts as empty instead of throwing.
            return slot < 0 || count <= slot || equips[slot].isEquip == false;
        }

        public EquipUnit GetEquipment(int slot)
        {
            return (0 <= slot && slot < count) ? equips[slot] : null;
        }

        public SetEquip GetSetEquip(int setID)
        {
            // Returns the first set with that ID, or null.
            return setEquips.Find(x => x.setID == setID);
        }

        /// <summary>
        /// 그 세트에 속한 장비를 몇 개 끼고 있는지
        /// </summary>
        public int GetSetCount(int setID)
        {
            int setCount = 0;
            for (int i = 0; i < equips.Length; i++)
                if (equips[i].isEquip && equips[i].setID == setID)
                    ++setCount;
            return setCount;
        }

        /// <summary>
        /// 세트 장비를 하나라도 끼고 있는 세트 수
        /// </summary>
        public int GetSetCount()
        {
            return setEquips.Count;
        }

        public sEquipment Clone()
        {
            sEquipment clone = new sEquipment();
            for (int i = 0; i < equips.Length; i++)
                clone.equips[i] = equips[i].Clone();
            // The list is new, so adding to or clearing one side's set list does not change the
            // other.
            clone.setEquips = new List<SetEquip>(setEquips);
            return clone;
        }

        /// <summary>
        /// 끼고 있는 장비로 세트 목록을 다시 만든다.
        /// </summary>
        public void RefreshSet()
        {
            // The list is built again from scratch each time, so it must run after every slot
            // change to keep set bonuses in step with the gear.
            setEquips.Clear();
            for (int i = 0; i < equips.Length; i++)
            {
                // Skips empty slots, gear that is not part of a set, and sets already added, so
                // each set appears once.
                if (!equips[i].isEquip || !equips[i].isSetEquip || GetSetEquip(equips[i].setID) != null)
                    continue;

                EquipSetData setData = equips[i].setData;
                int setCount = GetSetCount(equips[i].setID);
                EquipSetUnit unit = null;
                // Picks the highest tier whose setCount is at most the pieces worn. For tiers 2, 4
                // and 6 with 5 pieces worn, tier 4 is chosen. With 1 piece worn no tier fits, and
                // the set is still added with a null unit.
                foreach (EquipSetUnit data in setData.setDatas)
                    if (data.setCount <= setCount && (unit == null || unit.setCount < data.setCount))
                        unit = data;
                setEquips.Add(new SetEquip(equips[i].setID, unit));
            }
        }
    }

    public PlayerBase(int uniqueID, int playerID)
        : this(uniqueID, PlayerTBL.GetData(playerID))
    {
        // This is set again after the chained constructor, which sets 0 when the table has no
        // entry, so the requested ID is kept.
        this.playerID = playerID;
    }

    public PlayerBase(int uniqueID, PlayerData playerData)
    {
        this.uniqueID = uniqueID;
        this.playerData = playerData;
        this.playerID = playerData != null ? playerData.playerID : 0;

        playerStatus = new Status(this);
        equipment = new sEquipment();
        categoryStats = new StatUnit[(int)StatusCategory.Max];
        for (int i = 0; i < categoryStats.Length; i++)
            categoryStats[i] = NewStatUnit();
        // The table array is copied, so SetPositionStat never changes shared table data; without
        // data, all positions are 0.
        positionStats = (playerData != null) ? (int[])playerData.positionStats.Clone() : new int[(int)PlayerPosition.SUB];

        // A new card starts out of every lineup (position None, index -1), in Normal condition and
        // with full stamina.
        batterPosition = PlayerPosition.None;
        pitcherPosition = PlayerPosition.None;
        batterIndex = -1;
        pitcherIndex = -1;
        condition = ConditionState.Normal;
        staminaRate = 1.0f;
    }

    #region 카드 정보

    public int uniqueID;
    public int playerID;
    public PlayerData playerData { get; private set; }

    /// <summary>
    /// 카드 고유 번호 (uniqueID 와 같다)
    /// </summary>
    public int playerNO { get { return uniqueID; } }

    public string name { get { return playerData != null ? playerData.name : string.Empty; } }
    public int year { get { return playerData != null ? playerData.year : 0; } }
    public int cardKind { get { return playerData != null ? playerData.kind : 0; } }
    public int teamID { get { return playerData != null ? playerData.teamID : 0; } }
    public int teamNo { get { return teamID; } }
    public PlayerPosition mainPosition { get { return playerData != null ? (PlayerPosition)playerData.mainPosition : PlayerPosition.None; } }
    public PlayerHand batterHand { get { return playerData != null ? (PlayerHand)playerData.hand : PlayerHand.RTRH; } }
    public PlayerPitcherHand pitcherHand { get { return playerData != null ? (PlayerPitcherHand)playerData.handPitch : PlayerPitcherHand.R_Over; } }

    public bool isPitcher { get { return IsPitcher(); } }
    public bool IsPitcher() { return playerData != null && playerData.isPitcher; }

    public bool IsLeftThrowHand(bool bThrow = true)
    {
        return Match.Utility.IsLeftHand(bThrow, batterHand);
    }

    /// <summary>
    /// 특수 폼이 있는 선수 (좌타자도 따로 뒤집지 않는 모션)
    /// </summary>
    public bool isSpecialMotion { get { return playerData != null && 0 < playerData.hitParamID; } }

    public int playerEnchant;
    public int playerEnchantPoint;
    /// <summary>
    /// Enchant levels 0 through 5 count as safe.
    /// </summary>
    public bool isEnchantSafeness { get { return playerEnchant <= Enchant.safenessEnchant; } }

    public int playerLevel;
    public int trainingEXP;
    public int trainingPoint;

    public long price;
    public bool isLock;
    public int skillUID;
    public int remainRecharter;
    public long ranking;

    /// <summary>
    /// 재계약 횟수가 가득 찼는지
    /// </summary>
    public const int maxRecharter = 5;
    /// <summary>
    /// True once remainRecharter reaches 5 or more.
    /// </summary>
    public bool isMaxRecharter { get { return maxRecharter <= remainRecharter; } }

    /// <summary>
    /// 대여(재계약 가능) 카드인지
    /// </summary>
    public bool isRentalCard;
    public void SetRentalState(byte recharterAble)
    {
        // Any nonzero byte marks a rental card.
        isRentalCard = 0 < recharterAble;
    }

    public bool isTraining { get; private set; }
    public void SetTrainingState(bool training)
    {
        isTraining = training;
    }

    #endregion

    #region 경기 정보

    public ConditionState condition;

    /// <summary>
    /// 이 경기에서 던진 투구 수
    /// </summary>
    public int pitchCount;
    public float staminaRate;
    /// <summary>
    /// 체력 (0~STAMINA_MAX) : 남은 체력의 비율(staminaRate)을 점수로 본 것. 경기는 투구마다 깎고 이닝 사이에 채운다.
    /// </summary>
    public const float STAMINA_MAX = 100f;
    public float staminaValue
    {
        // For example, staminaRate 0.4 reads as 40.
        get { return staminaRate * STAMINA_MAX; }
        // Values outside 0..100 are clamped first, so setting 150 stores rate 1 and setting -5
        // stores rate 0.
        set { staminaRate = Mathf.Clamp(value, 0f, STAMINA_MAX) / STAMINA_MAX; }
    }
    public int staminaScaling;

    public PlayerPosition batterPosition;
    public PlayerPosition pitcherPosition;
    public int batterIndex;
    public int pitcherIndex;

    private Bit32Flag rosterFlag;

    /// <summary>
    /// 라인업에 넣는다/뺀다 (Roster.ApplyLineup 이 부른다)
    /// </summary>
    public void SetRoster(int rosterNo, bool include)
    {
        if (include)
            rosterFlag.Active(rosterNo);
        else
            rosterFlag.Remove(rosterNo);
    }

    /// <summary>
    /// 로스터(번호를 주지 않으면 아무 로스터)의 라인업에 들어 있는지
    /// </summary>
    public bool IsIncludeToRoster(int rosterNo = 0)
    {
        // Roster number 0 is not a single bit here: it asks the flag's isActive.
        return (rosterNo == 0) ? rosterFlag.isActive : rosterFlag[rosterNo];
    }

    #endregion

    #region 능력치

    public Status playerStatus { get; private set; }
    private StatUnit[] categoryStats;
    private int[] positionStats;

    public StatUnit trainingStatus { get { return categoryStats[(int)StatusCategory.Training]; } }
    public StatUnit skillStatus { get { return categoryStats[(int)StatusCategory.Skill]; } }
    public StatUnit buffStatus { get { return categoryStats[(int)StatusCategory.Buff]; } }
    public StatUnit deckStatus { get { return categoryStats[(int)StatusCategory.Deck]; } }

    StatUnit NewStatUnit()
    {
        // If Build returns null, an empty unit is made with stats for every PlayerAddStat and one
        // pitch entry for every PitchType, so Get never meets a null array.
        StatUnit unit = StatUnit.Build(playerData);
        if (unit == null)
        {
            unit = new StatUnit();
            unit.stats = new int[(int)PlayerAddStat.Max];
            unit.pitchStats = new PlayerPitchStat[(int)PitchType.Max];
            for (int i = 0; i < unit.pitchStats.Length; i++)
                unit.pitchStats[i] = new PlayerPitchStat();
        }
        return unit;
    }

    /// <summary>
    /// 타격 (좌투수 상대와 우투수 상대의 평균)
    /// </summary>
    public int GetContactStat()
    {
        // Integer division truncates; for example, 61 and 64 give 62.
        return (GetStat(PlayerAddStat.B_LContact) + GetStat(PlayerAddStat.B_RContact)) / 2;
    }

    public int GetStat(PlayerAddStat type)
    {
        // Uses the play flags; the overall rating uses overallFlag instead.
        return GetStat(type, playerStatus.statusFlag);
    }

    /// <summary>
    /// 기본 능력치 + flag 로 고른 추가 능력치
    /// </summary>
    public int GetStat(PlayerAddStat type, Bit32Flag flag)
    {
        int value = GetBaseStat(type);
        // Bit i of the flag selects categoryStats[i]. For example, with Training and Equip set,
        // base 50, training +5 and equip +3 give 58.
        for (int i = 0; i < categoryStats.Length; i++)
        {
            if (flag[i])
                value += categoryStats[i].Get(type);
        }
        return value;
    }

    int GetBaseStat(PlayerAddStat type)
    {
        if (playerData == null)
            return 0;

        switch (type)
        {
            case PlayerAddStat.P_Control:
            case PlayerAddStat.P_Speed:
            case PlayerAddStat.P_Movement:
            case PlayerAddStat.P_Power:
                {
                    // 구종 능력치는 가진 구종의 평균
                    int sum = 0, count = 0;
                    // Pitch stats average the valid pitch types only. For example, two valid
                    // pitches with control 60 and 71 give 131 / 2 = 65.
                    for (int i = 0; i < (int)PitchType.Max; i++)
                    {
                        if (!IsValidPitch((PitchType)i)) continue;
                        sum += GetPitchBaseStat((PitchType)i, type);
                        ++count;
                    }
                    // If no pitch type is valid, the flat table stat is used instead, which also
                    // avoids dividing by zero.
                    return (count == 0) ? playerData.stats[(int)type] : sum / count;
                }
        }
        return playerData.stats[(int)type];
    }

    int GetPitchBaseStat(PitchType pitchType, PlayerAddStat type)
    {
        // Callers must check IsValidPitch first, because this reads the table entry directly.
        PlayerPitchStat pitch = playerData.pitchStat[(int)pitchType];
        switch (type)
        {
            case PlayerAddStat.P_Control: return pitch.control;
            case PlayerAddStat.P_Speed: return pitch.speed;
            case PlayerAddStat.P_Movement: return pitch.move;
            case PlayerAddStat.P_Power: return pitch.power;
        }
        return 0;
    }

    int GetAverage(Bit32Flag flag, PlayerAddStat first, PlayerAddStat last)
    {
        int sum = 0;
        for (PlayerAddStat stat = first; stat <= last; stat++)
            sum += GetStat(stat, flag);
        // The divisor is the number of enum values in the range. For example, four stats of 70,
        // 71, 72 and 72 give 285 / 4 = 71 after truncation.
        return sum / ((int)last - (int)first + 1);
    }

    /// <summary>
    /// 종합 능력치 (투수는 투수 능력치, 타자는 타자 능력치의 평균)
    /// </summary>
    public int overall
    {
        // Uses overallFlag, so bonuses switched on only in statusFlag do not change the shown
        // overall.
        get { return isPitcher ? playerStatus.GetPitcherOverall(playerStatus.overallFlag) : playerStatus.GetBatterOverall(playerStatus.overallFlag); }
    }

    #region 구종

    public bool IsValidPitch(PitchType pitchType)
    {
        // Also returns false when the pitch index is past the table's pitch array.
        return playerData != null && (int)pitchType < playerData.pitchStat.Length && playerData.pitchStat[(int)pitchType].isValid;
    }

    public int GetPitchID(PitchType pitchType)
    {
        return IsValidPitch(pitchType) ? playerData.pitchStat[(int)pitchType].pitchID : 0;
    }

    /// <summary>
    /// 구종 하나의 능력치 (기본 + 추가)
    /// </summary>
    public int GetPitchStat(PitchType pitchType, PlayerAddStat type)
    {
        if (!IsValidPitch(pitchType))
            return 0;

        int value = GetPitchBaseStat(pitchType, type);
        for (int i = 0; i < categoryStats.Length; i++)
        {
            // This always uses statusFlag; GetPitchAverage below takes its flag from the caller.
            if (playerStatus.statusFlag[i])
                value += categoryStats[i].Get(pitchType, type);
        }
        return value;
    }

    /// <summary>
    /// 구종 하나의 네 능력치 평균 (flag 로 고른 추가 능력치 포함)
    /// </summary>
    public int GetPitchAverage(PitchType pitchType, Bit32Flag flag)
    {
        if (!IsValidPitch(pitchType))
            return 0;

        int sum = 0;
        PlayerAddStat[] types = { PlayerAddStat.P_Control, PlayerAddStat.P_Speed, PlayerAddStat.P_Movement, PlayerAddStat.P_Power };
        foreach (PlayerAddStat type in types)
        {
            int value = GetPitchBaseStat(pitchType, type);
            for (int i = 0; i < categoryStats.Length; i++)
                if (flag[i])
                    value += categoryStats[i].Get(pitchType, type);
            sum += value;
        }
        // The base and selected bonuses are summed for four stats, then divided by 4 with
        // truncation; an invalid pitch gives 0.
        return sum / types.Length;
    }

    #endregion

    #region 수비 위치

    public int GetPositionStat(PlayerPosition position)
    {
        int index = (int)position;
        // An index outside the array reads as 0.
        return (0 <= index && index < positionStats.Length) ? positionStats[index] : 0;
    }

    public void SetPositionStat(int[] stats)
    {
        if (stats == null)
            return;
        // Only the overlapping length is copied; entries past the input's length keep their old
        // values, and extra input values are ignored.
        for (int i = 0; i < positionStats.Length && i < stats.Length; i++)
            positionStats[i] = stats[i];
    }

    #endregion

    #endregion

    #region 장비

    public sEquipment equipment { get; private set; }

    /// <summary>
    /// 낀 장비 수
    /// </summary>
    public int equipCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < equipment.count; i++)
                if (!equipment.IsEmpty(i)) ++count;
            return count;
        }
    }

    public List<EquipUnit> GetEquipList()
    {
        List<EquipUnit> list = new List<EquipUnit>();
        for (int i = 0; i < equipment.count; i++)
            if (!equipment.IsEmpty(i))
                list.Add(equipment.equips[i]);
        return list;
    }

    /// <summary>
    /// 슬롯에 장비 아이템을 낀다.
    /// </summary>
    public void OnEquip(int slot, int itemID)
    {
        EquipUnit unit = equipment.GetEquipment(slot);
        if (unit == null)
            return;

        PlayerEquipData data;
        // When no equip data is found, the slot is still set with the item ID and 0 as its second
        // argument.
        if (Manage.Utility.GetEquipData(itemID, out data))
            unit.Set(itemID, data);
        else
            unit.Set(itemID, 0);
        // The set list is rebuilt right after the slot changes, so set bonuses follow the new
        // gear.
        equipment.RefreshSet();
    }

    /// <summary>
    /// 그 종류의 장비 자리에 낀다 (같은 종류를 낀 슬롯, 없으면 빈 슬롯)
    /// </summary>
    public void OnEquip(EquipType type, int itemID)
    {
        int slot = FindEquipSlot(type);
        if (slot < 0)
            slot = Array.FindIndex(equipment.equips, x => !x.isEquip);
        OnEquip(slot, itemID);
    }

    public void OnUnEquip(EquipType type)
    {
        int slot = FindEquipSlot(type);
        if (slot < 0)
            return;
        // Set(0, 0) clears the slot; if no slot holds this type, the method has already returned.
        equipment.equips[slot].Set(0, 0);
        equipment.RefreshSet();
    }

    int FindEquipSlot(EquipType type)
    {
        // Returns the first worn slot of that type, or -1.
        return Array.FindIndex(equipment.equips, x => x.isEquip && x.equipData.enum_EquipType == type);
    }

    #endregion

    /// <summary>
    /// 카드 사본 (장비와 추가 능력치까지 따로 가진다)
    /// </summary>
    public PlayerBase Clone()
    {
        // MemberwiseClone copies fields shallowly, so every mutable reference below is replaced;
        // playerData stays shared.
        PlayerBase clone = (PlayerBase)MemberwiseClone();
        // A new Status is needed so that its owner is the clone. Otherwise the clone's overall
        // would read the original's stats.
        clone.playerStatus = new Status(clone);
        clone.playerStatus.statusFlag = playerStatus.statusFlag;
        clone.playerStatus.overallFlag = playerStatus.overallFlag;
        clone.equipment = equipment.Clone();
        clone.categoryStats = new StatUnit[categoryStats.Length];
        for (int i = 0; i < categoryStats.Length; i++)
        {
            // Each category gets its own fresh unit before CopyTo is called with the original's
            // unit, so the two cards never share a StatUnit.
            clone.categoryStats[i] = NewStatUnit();
            clone.categoryStats[i].CopyTo(categoryStats[i]);
        }
        // The position array is copied, so SetPositionStat on one card leaves the other unchanged.
        clone.positionStats = (int[])positionStats.Clone();
        return clone;
    }
}

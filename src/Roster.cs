/*
 * Holds one roster's lineup as two slot lists, batters and pitchers, each sorted by slotNo, along
 * with its team deck IDs and uniform. ApplyLineup is the only path that fills or clears a slot,
 * and it keeps each card's roster flag in step; AdjustLineup swaps a card by uniqueID through it.
 * The query methods call Stamp first, because batting and pitching indexes live on the PlayerBase
 * cards themselves and must reflect this roster before they are read. The overloads that take
 * starter build a lineup without a designated hitter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유저 로스터 하나 (A = defRosterNo, B = maxRosterNo): 타순/투수 슬롯별 선수와 포지션, 팀덱, 유니폼.
/// 슬롯 번호는 서버가 보내는 대로 1 부터이고 (카드의 타순/투수 인덱스는 0 부터), 투수 보직(SP/RP/CP)으로 들어온 선수는 투수 슬롯에 들어간다.
/// </summary>
public class Roster
{
    public const int defRosterNo = 1;
    public const int maxRosterNo = 2;

    /// <summary>
    /// 라인업 한 칸
    /// </summary>
    public class Slot
    {
        public int slotNo;
        public PlayerPosition position;
        public PlayerBase player;
        public bool waiting;
    }

    /// <summary>
    /// 모드별로 고른 로스터 번호를 기억한다 (PlayerPrefs).
    /// </summary>
    public static class Utility
    {
        public static int GetRosterRegister(string key)
        {
            // A stored number outside 1..2, or one whose roster is no longer valid, falls back to
            // the default roster.
            int rosterNo = PlayerPrefs.GetInt(key, defRosterNo);
            // 기억한 로스터가 없어졌으면 기본 로스터
            if (rosterNo < defRosterNo || maxRosterNo < rosterNo || !Singleton<RosterManager>.Inst.IsValidRoster(rosterNo))
                return defRosterNo;
            return rosterNo;
        }
    }

    /// <summary>
    /// 로스터를 하나 더 만들 수 있는지
    /// </summary>
    public static bool IsAddable()
    {
        // For example, a count of 1 allows another roster and a count of 2 does not.
        return Singleton<RosterManager>.Inst.rosterCount < maxRosterNo;
    }

    public Roster(int rosterNo)
    {
        this.rosterNo = rosterNo;
    }

    public int rosterNo { get; private set; }

    public TeamDeck.IDs teamDeckIDs;
    public bool isTeamDeckValid { get { return teamDeckIDs.isValid; } }

    public int uniformItemID { get; private set; }

    private List<Slot> batters = new List<Slot>();
    private List<Slot> pitchers = new List<Slot>();

    public void ApplyTeamDeck(TeamDeck.IDs ids)
    {
        teamDeckIDs = ids;
    }

    public void ApplyTeamUniform(int uniformID)
    {
        uniformItemID = uniformID;
    }

    static bool IsPitcherSlot(PlayerPosition position)
    {
        return position == PlayerPosition.SP || position == PlayerPosition.RP || position == PlayerPosition.CP;
    }

    /// <summary>
    /// 슬롯에 선수를 넣는다. player 가 null 이면 그 슬롯을 비운다.
    /// </summary>
    public void ApplyLineup(int slotNo, PlayerPosition position, PlayerBase player, bool waiting)
    {
        // The position picks the list, so the same slotNo can exist once among batters and once
        // among pitchers.
        List<Slot> slots = IsPitcherSlot(position) ? pitchers : batters;
        Slot slot = slots.Find(x => x.slotNo == slotNo);
        // The old card loses this roster's flag only when it is being replaced by a different card
        // and sits in no other slot here. A player who holds both a batter slot and a pitcher slot
        // keeps the flag.
        if (slot != null && slot.player != null && slot.player != player && !IsInLineup(slot.player, slot))
            slot.player.SetRoster(rosterNo, false);

        if (player == null)
        {
            if (slot != null)
                slots.Remove(slot);
            return;
        }

        if (slot == null)
        {
            slot = new Slot();
            slot.slotNo = slotNo;
            slots.Add(slot);
            // Sorting after each insert keeps list order equal to slot order, so the batters list
            // reads as the batting order.
            slots.Sort((a, b) => a.slotNo.CompareTo(b.slotNo));
        }
        slot.position = position;
        slot.player = player;
        slot.waiting = waiting;
        // The new occupant is flagged last, after any flag was cleared from the old one.
        player.SetRoster(rosterNo, true);
    }

    bool IsInLineup(PlayerBase player, Slot except)
    {
        // Cards are compared by reference, and the slot being changed is excluded.
        return batters.Exists(x => x != except && x.player == player) || pitchers.Exists(x => x != except && x.player == player);
    }

    /// <summary>
    /// 라인업의 선수 카드를 다른 카드로 바꾼다 (강화 재료로 쓰인 카드가 결과 카드로 바뀔 때).
    /// </summary>
    public void AdjustLineup(int uniqueID, PlayerBase player)
    {
        foreach (Slot slot in batters)
            if (slot.player != null && slot.player.uniqueID == uniqueID)
                ApplyLineup(slot.slotNo, slot.position, player, slot.waiting);
        foreach (Slot slot in pitchers.ToArray())
            if (slot.player != null && slot.player.uniqueID == uniqueID)
                ApplyLineup(slot.slotNo, slot.position, player, slot.waiting);
    }

    #region 라인업 조회

    /// <summary>
    /// 카드에 이 로스터의 타순/투수 슬롯과 포지션을 적는다.
    /// </summary>
    void Stamp()
    {
        foreach (Slot slot in batters)
        {
            // Slot numbers start at 1 and card indexes at 0, so slot 3 becomes batterIndex 2.
            slot.player.batterIndex = slot.slotNo - 1;
            slot.player.batterPosition = slot.position;
            // Pitching fields are cleared here, and the pitcher loop below sets them again for a
            // player who also bats.
            slot.player.pitcherIndex = -1;
            slot.player.pitcherPosition = PlayerPosition.None;
        }
        foreach (Slot slot in pitchers)
        {
            slot.player.pitcherIndex = slot.slotNo - 1;
            slot.player.pitcherPosition = slot.position;
            // Batting fields are cleared only for pitchers who hold no batter slot.
            if (!batters.Exists(x => x.player == slot.player))
            {
                slot.player.batterIndex = -1;
                slot.player.batterPosition = PlayerPosition.None;
            }
        }
    }

    public List<PlayerBase> GetLineupBatters()
    {
        Stamp();
        return batters.ConvertAll(x => x.player);
    }

    /// <summary>
    /// 지명타자 없는 경기의 타순: 지명타자 자리에 선발 투수(투수 슬롯 starter)가 들어간다.
    /// </summary>
    public List<PlayerBase> GetLineupBatters(int starter)
    {
        Stamp();
        List<PlayerBase> list = new List<PlayerBase>();
        // starter is a 1-based pitcher slot number. If no pitcher holds that slot, the DH stays in
        // the lineup.
        PlayerBase starterPitcher = GetLineupPitcherByIndex(starter);
        foreach (Slot slot in batters)
        {
            // The starter takes the DH's batting spot as P, and the DH's index becomes -1. For
            // example, a DH in slot 9 with the starter in pitcher slot 1 gives the starter
            // batterIndex 8.
            if (slot.position == PlayerPosition.DH && starterPitcher != null)
            {
                starterPitcher.batterIndex = slot.slotNo - 1;
                starterPitcher.batterPosition = PlayerPosition.P;
                slot.player.batterIndex = -1;
                slot.player.batterPosition = PlayerPosition.None;
                list.Add(starterPitcher);
            }
            else
            {
                list.Add(slot.player);
            }
        }
        return list;
    }

    public List<PlayerBase> GetLineupPitchers()
    {
        Stamp();
        return pitchers.ConvertAll(x => x.player);
    }

    /// <summary>
    /// 라인업의 모든 선수 (타자 다음 투수, 한 사람은 한 번)
    /// </summary>
    public List<PlayerBase> GetLineupPlayers()
    {
        List<PlayerBase> list = GetLineupBatters();
        foreach (PlayerBase pitcher in GetLineupPitchers())
            if (!list.Contains(pitcher))
                list.Add(pitcher);
        return list;
    }

    public List<PlayerBase> GetLineupPlayers(int starter)
    {
        Stamp();
        List<PlayerBase> list = GetLineupBatters(starter);
        foreach (Slot slot in pitchers)
            if (!list.Contains(slot.player))
                list.Add(slot.player);
        // 지명타자는 벤치로 (라인업 밖)
        foreach (Slot slot in batters)
            if (slot.position == PlayerPosition.DH && slot.player.batterIndex < 0 && !list.Contains(slot.player))
                list.Add(slot.player);
        return list;
    }

    public PlayerBase GetLineupBatter(int uniqueID)
    {
        // This looks up the stored slot card directly, without Stamp or a starter.
        Slot slot = batters.Find(x => x.player.uniqueID == uniqueID);
        return slot != null ? slot.player : null;
    }

    public PlayerBase GetLineupBatter(int uniqueID, int starter)
    {
        return GetLineupBatters(starter).Find(x => x.uniqueID == uniqueID);
    }

    public PlayerBase GetLineupPitcher(int uniqueID)
    {
        Slot slot = pitchers.Find(x => x.player.uniqueID == uniqueID);
        return slot != null ? slot.player : null;
    }

    public PlayerBase GetLineupBatterByIndex(int index)
    {
        // index is the 1-based slot number; the starter overload also takes it 1-based and
        // compares it as batterIndex index - 1.
        Slot slot = batters.Find(x => x.slotNo == index);
        return slot != null ? slot.player : null;
    }

    public PlayerBase GetLineupBatterByIndex(int index, int starter)
    {
        return GetLineupBatters(starter).Find(x => x.batterIndex == index - 1);
    }

    public PlayerBase GetLineupPitcherByIndex(int index)
    {
        Slot slot = pitchers.Find(x => x.slotNo == index);
        return slot != null ? slot.player : null;
    }

    #endregion
}

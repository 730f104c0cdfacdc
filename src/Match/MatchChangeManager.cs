/*
 * Keeps a working copy of the lineup while substitutions are chosen, then turns the edits into a
 * list of in/out player pairs. Start copies either four offensive slots (three base runners and
 * the current batter) or nine defensive slots, plus the team's changeable substitutes, into
 * PlayerChangeData entries. Change only rearranges players among these entries. ChangeComplete
 * compares the edited entries with the live lineup, emits ChangeData records and then calls Clear,
 * so a new Start is needed before further edits. IsChanged compares the copy with live lineup
 * data, and IsChangedPlayer reads the IDs collected by substitutions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class MatchChangeManager
    {
        /// <summary>
        /// Set true by Start and false by Clear; IsChanged returns false while it is unset.
        /// </summary>
        public bool    isStart { get; private set; }

        /// <summary>
        /// Offense uses four slots, one per base value from GetOffender; defense uses nine, where
        /// slot i holds the defender at position i + 1.
        /// </summary>
        public PlayerChangeData[] mainPlayers;
        public List<ChangeData> changeDatas = new List<ChangeData>();
        /// <summary>
        /// Filled only on defense, from the team's changeable sub pitchers.
        /// </summary>
        public List<PlayerChangeData> subDefenders = new List<PlayerChangeData>();
        /// <summary>
        /// Holds changeable sub batters on both sides; on defense ChangeComplete also treats these
        /// as slots after the nine fielders.
        /// </summary>
        public List<PlayerChangeData> subOffenders = new List<PlayerChangeData>();
        /// <summary>
        /// IDs of players moved by a substitution; see PlayerChange for how entries are added and
        /// removed.
        /// </summary>
        public List<int> changeIDs = new List<int>();

        GameManager     gameMgr     { get { return Instance.gameMgr; } }
        PlayerManager   playerMgr   { get { return gameMgr.playerMgr; } }
        Team            offenseTeam { get { return gameMgr.attackTeam; } }
        Team            defenseTeam { get { return gameMgr.defenseTeam; } }
        /// <summary>
        /// Chosen by Start; Reset, ChangeComplete, IsChanged and PositionChange all branch on it.
        /// </summary>
        bool            isOffense   { get; set; }

        public void Start(bool isOffense)
        {
            // Start appends to the sub lists without emptying them, so it expects the state Clear
            // leaves behind.
            this.isOffense = isOffense;
            if (isOffense)
            {
                mainPlayers = new PlayerChangeData[4];
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    // The slot index is cast to BaseType; a value GetOffender does not map, or an
                    // empty base, gives a null player, leaving an entry with no lineup data and ID
                    // 0.
                    mainPlayers[i] = new PlayerChangeData(GetOffender((BaseType)i));
                }
                List<Player> lst = offenseTeam.GetChangeableSubBatters();
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        subOffenders.Add(new PlayerChangeData(lst[i]));
                    }
                }
            }
            else
            {
                mainPlayers = new PlayerChangeData[9];
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    // Positions start at 1, so slot 0 reads the first position after the zero
                    // value.
                    mainPlayers[i] = new PlayerChangeData(GetDefender((PlayerPosition)(i + 1)));
                }
                List<Player> lst = defenseTeam.GetChangeableSubBatters();
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        subOffenders.Add(new PlayerChangeData(lst[i]));
                    }
                }
                lst = defenseTeam.GetChangeableSubPitchers();
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        subDefenders.Add(new PlayerChangeData(lst[i]));
                    }
                }
            }
            isStart = true;
            changeIDs.Clear();
        }

        /// <summary>
        /// Refreshes the existing entries in place, so Start must have run for the same side. Set
        /// ignores a null player, so an entry whose source is now empty keeps its previous player.
        /// </summary>
        public void Reset()
        {
            subOffenders.Clear();
            subDefenders.Clear();
            changeIDs.Clear();
            if (isOffense)
            {
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    mainPlayers[i].Set(GetOffender((BaseType)i));
                }
                List<Player> lst = offenseTeam.GetChangeableSubBatters();
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        subOffenders.Add(new PlayerChangeData(lst[i]));
                    }
                }
            }
            else
            {
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    mainPlayers[i].Set(GetDefender((PlayerPosition)(i + 1)));
                }
                List<Player> lst = defenseTeam.GetChangeableSubBatters();
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        subOffenders.Add(new PlayerChangeData(lst[i]));
                    }
                }
                lst = defenseTeam.GetChangeableSubPitchers();
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        subDefenders.Add(new PlayerChangeData(lst[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Ends a session: entries are released, lists emptied and isStart reset, which lets Start
        /// run again.
        /// </summary>
        public void Clear()
        {
            if (mainPlayers != null)
            {
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    mainPlayers[i].Clear();
                    mainPlayers[i] = null;
                }
                mainPlayers = null;
            }
            subDefenders.Clear();
            subOffenders.Clear();
            changeIDs.Clear();
            isStart = false;
        }

        /// <summary>
        /// After this the lists are null, so Start would fail on its first Add; only call it when
        /// the manager is finished.
        /// </summary>
        public void Destroy()
        {
            Clear();
            subDefenders = null;
            subOffenders = null;
            changeIDs = null;
        }

        /// <summary>
        /// The outgoing player must be in a main slot. If the incoming one is also a main slot the
        /// two swap positions; otherwise it must be a substitute, and a full player change is made.
        /// Returns false when either ID is not found or the change is refused.
        /// </summary>
        public bool Change(int inID, int outID)
        {
            PlayerChangeData inData = FindPlayer(inID);
            PlayerChangeData outData = FindPlayer(outID);
            if (outData == null) return false;
            if (inData != null)
            {
                return PositionChange(inData, outData);
            }
            inData = FindSubPlayer(inID);
            if (inData == null) return false;
            return PlayerChange(inData, outData);
        }

        public bool ChangeComplete(out List<ChangeData> changeDatas)
        {
            changeDatas = new List<ChangeData>();
            int[] orgDatas = null;
            if (isOffense)
            {
                // Original IDs come from the live runners and batter, so any slot whose edited
                // player differs yields a pair with the edited player in and the original out.
                orgDatas = new int[4];
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    Player player = GetOffender((BaseType)i);
                    if (player != null) orgDatas[i] = player.playerID;
                }
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    int id = orgDatas[i];
                    Player curPlayer = mainPlayers[i].player;
                    if (curPlayer != null && id != curPlayer.playerID)
                    {
                        changeDatas.Add(new ChangeData(curPlayer.playerID, id));
                    }
                }
            }
            else
            {
                // Edited order: the nine fielder IDs followed by the sub batter entries; a sub
                // entry that received a starter now holds that starter's ID.
                int[] curDatas = new int[mainPlayers.Length + subOffenders.Count];
                for (int i = 0; i < curDatas.Length; i++)
                {
                    if (i < mainPlayers.Length)
                    {
                        curDatas[i] = mainPlayers[i].playerID;
                    }
                    else
                    {
                        int j = i - mainPlayers.Length;
                        if (subOffenders != null && j < subOffenders.Count && subOffenders[j] != null)
                        {
                            curDatas[i] = subOffenders[j].playerID;
                        }
                    }
                }
                List<Player> lst = defenseTeam.GetChangeableSubBatters();
                // Original order is built with the same length and layout from live data, so index
                // i in both arrays refers to the same slot.
                orgDatas = new int[mainPlayers.Length + subOffenders.Count];
                for (int i = 0; i < orgDatas.Length; i++)
                {
                    if (i < mainPlayers.Length)
                    {
                        Player player = GetDefender((PlayerPosition)(i + 1));
                        if (player != null) orgDatas[i] = player.playerID;
                    }
                    else
                    {
                        int j = i - mainPlayers.Length;
                        if (lst != null && j < lst.Count && lst[j] != null)
                        {
                            orgDatas[i] = lst[j].playerID;
                        }
                    }
                }
                // Starts at 1 because slot 0 is compared separately against the defender at
                // PlayerPosition.P below. FindChangedPlayers rewrites orgDatas as it resolves each
                // swap, so slots it has already settled match on later passes and are skipped.
                for (int i = 1; i < orgDatas.Length; i++)
                {
                    if (curDatas[i] == orgDatas[i]) continue;
                    FindChangedPlayers(ref changeDatas, curDatas, orgDatas, i, curDatas[i]);
                }
                // The slot 0 change is inserted first, so it precedes the other pairs in the
                // result.
                Player player1 = GetDefender(PlayerPosition.P);
                Player player2 = mainPlayers[0].player;
                if (player1 != null && player2 != null && player1.playerID != player2.playerID)
                {
                    changeDatas.Insert(0, new ChangeData(player2.playerID, player1.playerID));
                }
            }
            // Clearing here ends the session whether or not any change was found.
            Clear();
            return 0 < changeDatas.Count ? true : false;
        }

        /// <summary>
        /// Follows a chain of moves ending at slot index and records one pair per link, returning
        /// the slot where the original player of index now sits, or -1. For org [P, A, B] and cur
        /// [P, B, A], index 1: A now sits in slot 2, and org[2] is B, the current player, so (in B,
        /// out A) is inserted; org becomes [P, B, A] and 2 is returned. For a three-way rotation
        /// the call recurses once per extra link, each pair inserted at the front.
        /// </summary>
        int FindChangedPlayers(ref List<ChangeData> lstRes, int[] curDatas, int[] orgDatas, int index, int curPlayerID)
        {
            if (curDatas == null || orgDatas == null) return -1;
            for (int i = 0; i < orgDatas.Length; i++)
            {
                if (curDatas[i] != orgDatas[index]) continue;
                if (orgDatas[i] != curPlayerID)
                {
                    int r = FindChangedPlayers(ref lstRes, curDatas, orgDatas, i, curPlayerID);
                    if (r < 0) return -1;
                    if (lstRes != null) lstRes.Insert(0, new ChangeData(orgDatas[r], orgDatas[index]));
                }
                else
                {
                    if (lstRes != null) lstRes.Insert(0, new ChangeData(orgDatas[i], orgDatas[index]));
                }
                // Swapping makes orgDatas match curDatas at index, which keeps the outer loop from
                // reporting the same move again.
                LineupData.Swap<int>(ref orgDatas[i], ref orgDatas[index]);
                return i;
            }
            return -1;
        }

        public bool IsChangedPlayer(int playerID)
        {
            return changeIDs.Contains(playerID);
        }

        /// <summary>
        /// Compares each slot's copied lineup data and player with the live player now in that
        /// position or on that base; empty live slots are skipped.
        /// </summary>
        public bool IsChanged()
        {
            if (!isStart) return false;
            if (isOffense)
            {
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    Player player = GetOffender((BaseType)i);
                    if (player != null && PlayerChangeData.IsChanged(mainPlayers[i], player.lineupData)) return true;
                }
            }
            else
            {
                for (int i = 0; i < mainPlayers.Length; i++)
                {
                    Player player = GetDefender((PlayerPosition)(i+1));
                    if (player != null && PlayerChangeData.IsChanged(mainPlayers[i], player.lineupData)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only defensive slots may trade positions, and an outgoing entry holding a pitcher
        /// position cannot be moved this way.
        /// </summary>
        bool PositionChange(PlayerChangeData inData, PlayerChangeData outData)
        {
            if (isOffense) return false;
            if (mainPlayers == null) return false;
            if (outData.lineupData.pitcher_pos != PlayerPosition.None) return false;
            PlayerChangeData.PositionChange(inData, outData);
            return true;
        }

        /// <summary>
        /// Substitutes S for A: A is added unless already listed, in which case it is removed, then
        /// S is added, so changeIDs becomes [A, S] on a first substitution.
        /// </summary>
        bool PlayerChange(PlayerChangeData inData, PlayerChangeData outData)
        {
            if (mainPlayers == null) return false;
            if (IsChangedPlayer(outData.playerID))
            {
                changeIDs.Remove(outData.playerID);
            }
            else
            {
                changeIDs.Add(outData.playerID);
            }
            changeIDs.Add(inData.playerID);
            PlayerChangeData.PlayerChange(inData, outData);
            return true;
        }

        /// <summary>
        /// Runners come from the player manager by base; the home slot is the offense team's
        /// current batter.
        /// </summary>
        Player GetOffender(BaseType type)
        {
            switch (type)
            {
                case BaseType.Base_1:
                    return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);

                case BaseType.Base_2:
                    return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);

                case BaseType.Base_3:
                    return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                case BaseType.Base_H:
                    return offenseTeam.curBatter;
            }
            return null;
        }

        Player GetDefender(PlayerPosition pos)
        {
            return defenseTeam.defender[pos];
        }

        /// <summary>
        /// Linear search of the main slots. An empty slot reports ID 0, so an ID of 0 matches the
        /// first empty slot.
        /// </summary>
        PlayerChangeData FindPlayer(int playerID)
        {
            for (int i = 0; i < mainPlayers.Length; i++)
            {
                if (mainPlayers[i].playerID == playerID) return mainPlayers[i];
            }
            return null;
        }

        /// <summary>
        /// Walks both sub lists in step up to the longer length; at each index the pitcher list is
        /// checked before the batter list.
        /// </summary>
        PlayerChangeData FindSubPlayer(int playerID)
        {
            int maxCount = Mathf.Max(subDefenders.Count, subOffenders.Count);
            for (int i = 0; i < maxCount; i++)
            {
                if (i < subDefenders.Count && subDefenders[i].playerID == playerID) return subDefenders[i];
                if (i < subOffenders.Count && subOffenders[i].playerID == playerID) return subOffenders[i];
            }
            return null;
        }
    }

    public class ChangeData
    {
        /// <summary>
        /// ChangeComplete passes the edited player as in and the original player as out.
        /// </summary>
        public int inPlayerID { get; private set; }
        public int outPlayerID { get; private set; }
        public ChangeData(int inID, int outID)
        {
            inPlayerID = inID;
            outPlayerID = outID;
        }
    }

    /// <summary>
    /// One editable slot: the player it now holds, a copy of lineup data taken when it was set, and
    /// a flag.
    /// </summary>
    public class PlayerChangeData
    {
        public Player player;
        public LineupData lineupData;
        public bool isChanged;

        /// <summary>
        /// A null player leaves both player and lineupData null, and playerID then reads 0.
        /// </summary>
        public PlayerChangeData(Player player)
        {
            if (player == null) return;
            this.lineupData = new LineupData(null);
            Set(player);
        }

        public int playerID
        {
            get { return player != null ? player.playerID : 0; }
        }

        /// <summary>
        /// Reports the pitcher position when the lineup data says the player is pitching, otherwise
        /// the batting position; None without data.
        /// </summary>
        public PlayerPosition position
        {
            get
            {
                if (lineupData == null) return PlayerPosition.None;
                return lineupData.IsPitcherPosition() ? lineupData.pitcher_pos : lineupData.batter_pos;
            }
        }

        /// <summary>
        /// The player reference is kept and its lineup data is copied into this entry's LineupData
        /// through CopyTo, which receives the field by ref.
        /// </summary>
        public void Set(Player player)
        {
            if (player == null) return;
            this.player = player;
            player.lineupData.CopyTo(ref lineupData);
        }

        public void Clear()
        {
            player = null;
            lineupData = null;
        }

        static void Swap<T>(ref T lhs, ref T rhs)
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        static void Swap<T>(T lhs, T rhs) where T : class
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// True when any tracked lineup field differs, or when the held player is no longer the one
        /// in the live lineup data.
        /// </summary>
        public static bool IsChanged(PlayerChangeData data, LineupData lineupData)
        {
            if (data.lineupData.playerID != lineupData.playerID
                || data.lineupData.batter_idx != lineupData.batter_idx
                || data.lineupData.batter_pos != lineupData.batter_pos
                || data.lineupData.pitcher_idx != lineupData.pitcher_idx
                || data.lineupData.pitcher_pos != lineupData.pitcher_pos)
            {
                return true;
            }
            if (data.player.playerID != lineupData.playerID) return true;
            return false;
        }

        /// <summary>
        /// The player and lineup copy trade places, then batting order indexes are swapped back, so
        /// each slot keeps its own batter_idx while the rest follows the player.
        /// </summary>
        public static void PositionChange(PlayerChangeData inData, PlayerChangeData outData)
        {
            if (inData == null || outData == null) return;
            Swap<Player>(ref inData.player, ref outData.player);
            Swap<LineupData>(ref inData.lineupData, ref outData.lineupData);
            Swap<int>(ref inData.lineupData.batter_idx, ref outData.lineupData.batter_idx);
        }

        public static void PlayerChange(PlayerChangeData inData, PlayerChangeData outData)
        {
            if (inData == null || outData == null) return;
            Swap<Player>(ref inData.player, ref outData.player);
            Swap<LineupData>(inData.lineupData, outData.lineupData);
        }
    }
}

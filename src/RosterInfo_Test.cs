/*
 * Keeps a user's rosters and card inventory. UserRosterList is an ordered list of Roster objects
 * with lookup by roster number, duplicate-checked adds, and a cyclic next-roster search.
 * UserRosterInfo owns one such list plus user identity fields and forwards roster calls to it. It
 * answers lineup queries by first finding the roster and returning null when the roster is
 * missing. UserCardInfo wraps a PlayerBaseList and an inventory count, exposing card lookups and
 * filtered player lists that differ only in the predicate and roster arguments they pass to
 * PlayerBaseList.GetPlayers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region user roster (set)

public class UserRosterList
{
    public List<Roster> rosters { get; private set; }
    public int rosterCount { get { return rosters.Count; } }
    /// <summary>
    /// The indexer goes straight to the List, so an index outside 0 to rosterCount-1 throws.
    /// </summary>
    public Roster this[int index] { get { return rosters[index]; } }

    public UserRosterList(int capacity = 2)
    {
        // Mathf.Max keeps the starting capacity at least 1. A capacity of 0 or below therefore
        // still builds an empty list instead of a negative capacity reaching the List constructor,
        // which would throw.
        rosters = new List<Roster>(Mathf.Max(1, capacity));
    }

    public void Cleanup()
    {
        rosters.Clear();
    }

    public bool IsValidRoster(int rosterNo)
    {
        // True only when FindRoster finds a roster with that number.
        return FindRoster(rosterNo) != null ? true : false;
    }

    public Roster BuildRoster(int rosterNo)
    {
        // Roster numbers are kept unique. If the number already exists, nothing is added: the
        // error is logged, Debug.DebugBreak is called, and the existing roster is returned instead
        // of a new one.
        Roster roster = FindRoster(rosterNo);
        if (roster != null)
        {
            Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", rosterNo);
            Debug.DebugBreak();
            return roster;
        }

        // New rosters are appended, so list order is build order, and NextRoster steps through the
        // list in that order.
        rosters.Add(roster = new Roster(rosterNo));
        Debug.LogFormat("[ROSTER] roster({0}) build is success!", rosterNo);

        return roster;
    }

    public Roster BuildRoster(Roster _roster)
    {
        Roster roster = null;
        // A null argument adds nothing. Otherwise the same duplicate check runs on the given
        // roster's number, and the passed object itself is stored in the list.
        if (_roster != null)
        {
            roster = FindRoster(_roster.rosterNo);
            if (roster != null)
            {
                Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", _roster.rosterNo);
                Debug.DebugBreak();
                return roster;
            }

            rosters.Add(_roster);
            Debug.LogFormat("[ROSTER] roster({0}) build is success!", _roster.rosterNo);
        }

        return roster;
    }

    public Roster FindRoster(int rosterNo)
    {
        // Linear search in list order; the first match wins, and null is returned if none matches.
        for (int i = 0; i < rosters.Count; ++i)
        {
            if (rosters[i].rosterNo == rosterNo)
            {
                return rosters[i];
            }
        }

        return null;
    }

    public Roster NextRoster(int rosterNo, bool isRotation = true)
    {
        // Trace for rosters numbered [3,5,7]. rosterNo 5 stops the loop with index 2, giving
        // roster 7. rosterNo 7 gives index 3; with rotation, 3 % 3 = 0 gives roster 3, and without
        // rotation the result is null. An unknown rosterNo ends the loop at index 3 too, so
        // rotation returns the first roster and no rotation returns null.
        int index = 0;
        for (index = 0; index < rosters.Count; index++)
        {
            if (rosters[index].rosterNo == rosterNo)
            {
                index++;
                break;
            }
        }

        // The count check avoids a modulo by zero. An empty list falls through with index 0, and
        // since 0 < 0 is false, null is returned.
        if (isRotation && 0 < rosters.Count)
        {
            index %= rosters.Count;
        }

        return (index < rosters.Count) ? rosters[index] : null;
    }
}

public class UserRosterInfo
{
    /// <summary>
    /// The single roster list owned by this user; the roster methods below forward to it.
    /// </summary>
    private UserRosterList rosters = new UserRosterList();

    public UserRosterInfo(int _userIndex, int _userDivision, string _userName, int _userTeamNo, int _userNation)
    {
        userIndex = _userIndex;
        userDivision = _userDivision;
        userName = _userName;
        userTeamNo = _userTeamNo;
        userNation = _userNation;
    }

    // member
    public int userIndex { get; private set; }
    public string userName { get; private set; }
    public int userTeamNo { get; private set; }
    public int userNation { get; private set; }
    public int userDivision { get; private set; }
    public int rosterCount { get { return rosters.rosterCount; } }
    /// <summary>
    /// A user counts as valid once at least one roster exists.
    /// </summary>
    public bool isValid { get { return 0 < rosterCount ? true : false; } }
    public Roster this[int index] { get { return rosters[index]; } }

    public bool Initialize()
    {
        // Initialize and Destroy both only empty the roster list, and Initialize always returns
        // true.
        rosters.Cleanup();

        return true;
    }

    public void Destroy()
    {
        rosters.Cleanup();
    }

    public bool IsValidRoster(int rosterNo)
    {
        return rosters.IsValidRoster(rosterNo);
    }

    public Roster BuildRoster(int rosterNo)
    {
        return rosters.BuildRoster(rosterNo);
    }

    public Roster BuildRoster(Roster _roster)
    {
        return rosters.BuildRoster(_roster);
    }

    public Roster FindRoster(int rosterNo)
    {
        return rosters.FindRoster(rosterNo);
    }

    public Roster NextRoster(int rosterNo, bool isRotation = true)
    {
        return rosters.NextRoster(rosterNo, isRotation);
    }

    public PlayerBase GetLineupPitcher(int rosterNo, int uID)
    {
        // Each lineup accessor finds the roster by number first. A null result can therefore mean
        // either a missing roster or whatever the Roster method itself returned.
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupPitcher(uID);
    }

    public PlayerBase GetLineupBatter(int rosterNo, int uID)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatter(uID);
    }

    /// <summary>
    /// The starter argument is passed through unchanged to the Roster overload.
    /// </summary>
    public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatter(uID, starter);
    }

    public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupPitcherByIndex(index);
    }

    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatterByIndex(index);
    }

    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatterByIndex(index, starter);
    }

    public List<PlayerBase> GetLineupPitchers(int rosterNo)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupPitchers();
    }

    public List<PlayerBase> GetLineupBatters(int rosterNo)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatters();
    }

    public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
    {
        var roster = FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatters(starter);
    }

    // Lineup 모두 담기
    public List<PlayerBase> GetLineupPlayer( int rosterNo )
    {
        // The combined list holds all pitchers first, then all batters, each in the order the
        // roster returns them. If either list is null, null is returned rather than a partial
        // list.
        List<PlayerBase> lineup = new List<PlayerBase>();

        List<PlayerBase> pitcher = GetLineupPitchers( rosterNo );
        List<PlayerBase> batter = GetLineupBatters(rosterNo);
        if (pitcher == null || batter == null)
            return null;

        for( int i = 0; i < pitcher.Count; ++i )
        {
            lineup.Add(pitcher[i]);
        }

        for (int i = 0; i < batter.Count; ++i)
        {
            lineup.Add(batter[i]);
        }

        return lineup;
    }

}
#endregion

#region user card (list)
public class UserCardInfo
{
    /// <summary>
    /// The card list is created with a capacity argument of 200. This is separate from invenCount,
    /// which only Initialize, ResetInvenCount and Destroy set.
    /// </summary>
    private PlayerBaseList lstCards = new PlayerBaseList(200);

    public PlayerBaseList cards { get { return lstCards; } }
    public int cardCount { get { return cards.cardCount; } }
    public int invenCount { get; private set; }
    /// <summary>
    /// Valid means an inventory count above zero, so Initialize(0) returns false.
    /// </summary>
    public bool isValid { get { return 0 < invenCount ? true : false; } }

    public bool Initialize(int invenCount = 100)
    {
        // Cards are emptied before the count is set; the default count is 100.
        cards.Cleanup();
        this.invenCount = invenCount;

        return this.isValid;
    }

    public void Destroy()
    {
        cards.Cleanup();
        invenCount = 0;
    }

    public void ResetInvenCount(int count)
    {
        // Only the count changes; existing cards are neither removed nor checked against the new
        // number.
        Debug.LogFormat("[CARD] inven count reset! ({0} > {1})", invenCount, count);
        invenCount = count;
    }

    /// <summary>
    /// Building, removing and looking up cards are forwarded unchanged to PlayerBaseList.
    /// </summary>
    public PlayerBase BuildCard(int uniqueID, int playerID, int enchant)
    {
        return cards.BuildCard(uniqueID, playerID, enchant);
    }

    public PlayerBase RemoveCard(int uniqueID)
    {
        return cards.RemoveCard(uniqueID);
    }

    public PlayerBase FindCard(int uniqueID)
    {
        return cards.FindCard(uniqueID);
    }

    public PlayerBase FindCard2CardID(int playerID)
    {
        return cards.FindCard2CardID(playerID);
    }

    // 전체 
    public List<PlayerBase> GetPlayers()
    {
        // Each list method passes one static predicate from PlayerBaseList to GetPlayers, and the
        // parameterless methods differ only in which predicate they pass.
        return cards.GetPlayers(PlayerBaseList.IsPlayer);
    }

    // 전체 타자
    public List<PlayerBase> GetBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsBatter);
    }

    // 전체 투수
    public List<PlayerBase> GetPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsPitcher);
    }

    // 사용 가능 선수
    public List<PlayerBase> GetUsablePlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsablePlayer);
    }

    // 사용 가능 타자
    public List<PlayerBase> GetUsableBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsableBatter);
    }

    // 사용 가능 투수
    public List<PlayerBase> GetUsablePitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsablePitcher);
    }

    // Roster 안에 있는 선수
    public List<PlayerBase> GetRosterPlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsRosterPlayer);
    }

    // Roster 안에 있는 타자
    public List<PlayerBase> GetRosterBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsRosterBatter);
    }

    // Roster 안에 있는 투수
    public List<PlayerBase> GetRosterPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsRosterPitcher);
    }

    // Roster 밖에 있는 선수
    public List<PlayerBase> GetNonRosterPlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer);
    }

    // Roster 밖에 있는 타자
    public List<PlayerBase> GetNonRosterBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsNonRostetBatter);
    }

    // Roster 밖에 있는 투수
    public List<PlayerBase> GetNonRosterPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher);
    }

    // 특정 Roster에 포함된 선수
    public List<PlayerBase> GetRosterPlayers(int roster)
    {
        // The per-roster overloads pass the roster number plus a flag, using the same IsPlayer,
        // IsBatter and IsPitcher predicates. The flag is true for the three in-roster methods and
        // false for the three not-in-roster ones.
        return cards.GetPlayers(PlayerBaseList.IsPlayer, roster, true);
    }

    // 특정 Roster 안에 있는 타자
    public List<PlayerBase> GetRosterBatters(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsBatter, roster, true);
    }

    // 특정 Roster 안에 있는 투수
    public List<PlayerBase> GetRosterPitchers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPitcher, roster, true);
    }

    // 특정 Roster에 포함되지 않은 선수
    public List<PlayerBase> GetNonRosterPlayers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPlayer, roster, false);
    }

    // 특정 Roster에 포함되지 않은 타자
    public List<PlayerBase> GetNonRosterBatters(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsBatter, roster, false);
    }

    // 특정 Roster에 포함되지 않은 투수
    public List<PlayerBase> GetNonRosterPitchers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPitcher, roster, false);
    }
}
#endregion

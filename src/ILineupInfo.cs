/*
 * Describes a team's lineup for one roster through one read interface with two sources.
 * MatchLineup reads every value live from a match team, while TeamLineupInfo holds its own values,
 * filled in by setter calls. UserLineupInfo collects such lineups for one user and keeps at most
 * one per roster number when lineups are added through AddTeamLineup. GetMyLineupInfo ties these
 * together: it walks a RosterManager, builds a TeamLineupInfo for each non-null roster, places
 * each lineup player into its slot, and adds the result without overwriting.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A team's lineup for one roster as the lineup views read it: roster and team, decks, uniform,
/// and the batter and pitcher slots.
/// </summary>
public interface ILineupInfo
{
    int roster { get; }
    int teamNo { get; }
    string teamName { get; }
    TeamDeck.IDs teamDeckIDs { get; }
    int teamUniformID { get; }

    PlayerBase[] batterLineup { get; }
    PlayerBase[] pitcherLineup { get; }
}

public class MatchLineup : ILineupInfo
{
    /// <summary>
    /// Only the roster number and the team reference are stored. Every other property is read from
    /// teamInfo on each access, so the values follow later changes to that team.
    /// </summary>
    public MatchLineup(int _roster, Match.TeamInfo _teamInfo)
    {
        roster = _roster;
        teamInfo = _teamInfo;
    }

    public int roster { get; private set; }
    public Match.TeamInfo teamInfo { get; private set; }
    public int teamNo { get { return teamInfo.teamNo; } }
    public string teamName { get { return teamInfo.teamName; } }
    public TeamDeck.IDs teamDeckIDs { get { return teamInfo.teamDeckIDs; } }
    public int teamUniformID { get { return teamInfo.teamUniformID; } }

    /// <summary>
    /// Each access calls GetLineupBatters or GetLineupPitchers again rather than returning a stored
    /// array.
    /// </summary>
    public PlayerBase[] batterLineup { get { return teamInfo.GetLineupBatters(); } }
    public PlayerBase[] pitcherLineup { get { return teamInfo.GetLineupPitchers(); } }
}

public class TeamLineupInfo : ILineupInfo
{
    public TeamLineupInfo(int _roster, int _teamNo)
    {
        roster = _roster;
        teamNo = _teamNo;
        // The slot counts are fixed at 15 batter slots and 11 pitcher slots, and SetPlayer rejects
        // any index outside them. Team name, decks and uniform stay at their defaults (null or 0)
        // until their setters are called.
        batterLineup = new PlayerBase[15];
        pitcherLineup = new PlayerBase[11];
    }

    public int roster { get; private set; }                     // 로우스터 넘버
    public int teamNo { get; private set; }                     // 팀넘버
    public string teamName { get; private set; }                // 팀이름
    public TeamDeck.IDs teamDeckIDs { get; private set; }       // 덱 리스트
    public int teamUniformID { get; private set; }              // 유니폼 아이템 아이디

    public PlayerBase[] batterLineup { get; private set; }      // 타자 SLOT
    public PlayerBase[] pitcherLineup { get; private set; }     // 투수 SLOT

    public void SetTeamName(string _teamName)
    {
        teamName = _teamName;
    }

    public void SetTeamDecks(TeamDeck.IDs _tDeckIDs)
    {
        teamDeckIDs = _tDeckIDs;
    }

    public void SetTeamUniform(int _tUniformID)
    {
        teamUniformID = _tUniformID;
    }

    public void SetPlayer(PlayerBase player)
    {
        // The player's own IsPitcher picks both the target array and the index to read. A pitcher
        // goes to pitcherLineup at pitcherIndex, and any other player goes to batterLineup at
        // batterIndex; for example, batterIndex 3 fills batterLineup[3]. A later player with the
        // same index replaces the earlier one.
        PlayerBase[] _ptr = player.IsPitcher() ? pitcherLineup : batterLineup;
        int _index = player.IsPitcher() ? player.pitcherIndex : player.batterIndex;

        if (0 <= _index && _index < _ptr.Length)
        {
            _ptr[_index] = player;
        }
        else
        {
            // An out-of-range index (negative, or at least 15 for batters or 11 for pitchers)
            // leaves both arrays unchanged, logs the player ID and index, and pauses the Unity
            // editor.
            Debug.LogErrorFormat( "player({0}) lineup({1}) error", player.playerID, _index);
            Debug.Break();
        }
    }
}

public class UserLineupInfo
{
    public UserLineupInfo( int _userIndex, string _userName )
    {
        userIndex = _userIndex;
        userName = _userName;
        lineupList = new List<ILineupInfo>();
    }

    public int userIndex { get; private set; }
    public string userName { get; private set; }
    public List<ILineupInfo> lineupList { get; private set; }

    public int lineupCount { get { return lineupList.Count; } }

    /// <summary>
    /// Returns false for a null lineup, or when a lineup with the same roster number exists and
    /// isOverwrite is false. With overwrite, the old entry is removed and the new one is appended
    /// at the end, so the list order changes.
    /// </summary>
    public bool AddTeamLineup(ILineupInfo lineup, bool isOverwrite)
    {
        if (lineup == null)
        {
            return false;
        }

        if (GetTeamLineup(lineup.roster) != null)
        {
            if (!isOverwrite)
            {
                return false;
            }

            RemoveLineup(lineup.roster);
        }

        lineupList.Add(lineup);

        return true;
    }

    public bool RemoveLineup(int roster)
    {
        // Only the first matching entry is removed. Returning right after Remove stops the foreach
        // before it would continue over a modified list.
        foreach (var lineup in lineupList)
        {
            if (lineup.roster == roster)
            {
                lineupList.Remove(lineup);
                return true;
            }
        }

        return false;
    }

    public ILineupInfo GetTeamLineup(int roster)
    {
        // Linear search that returns the first lineup whose roster matches, or null when none
        // does.
        foreach (var lineup in lineupList)
        {
            if (lineup.roster == roster)
            {
                return lineup;
            }
        }

        return null;
    }

    static public UserLineupInfo GetMyLineupInfo(string name, int teamNo, RosterManager rosterMgr)
    {
        // The user index is always 0 for a lineup built here.
        var userLineup = new UserLineupInfo(0, name);

        for (int n = 0; n < rosterMgr.rosterCount; n++)
        {
            var roster = rosterMgr[n];
            if (roster == null)
            {
                continue;
            }

            var lineup = new TeamLineupInfo(roster.rosterNo, teamNo);
            // The uniform item ID is looked up by roster number, then converted to a spec ID
            // before it is stored.
            int uniformItemID = Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(roster.rosterNo);
            lineup.SetTeamName(name);
            lineup.SetTeamDecks(roster.teamDeckIDs);
            lineup.SetTeamUniform(Manage.Utility.GetUniformSpecID(uniformItemID));

            var batters = roster.GetLineupBatters();
            for (int i = 0; i < batters.Count; i++)
            {
                // Players are handed to SetPlayer as Clone() results, and each lands in the slot
                // given by its own batter or pitcher index.
                lineup.SetPlayer(batters[i].Clone());
            }

            var pitchers = roster.GetLineupPitchers();
            for (int i = 0; i < pitchers.Count; i++)
            {
                lineup.SetPlayer(pitchers[i].Clone());
            }

            // Because isOverwrite is false, if two rosters share a roster number, the later one is
            // not added.
            userLineup.AddTeamLineup(lineup, false);
        }

        return userLineup;
    }
}

/*
 * Singleton front over a UserRosterList built with 2. Each lineup query first resolves the roster
 * by number and returns null when none is found; otherwise it forwards to that Roster. Initialize
 * and Destroy both call Cleanup on the same list, so rosters persist until one of them runs.
 * GetLineupPlayer joins the pitcher and batter lineups into one list.
 */
using System.Collections.Generic;

public class RosterManager : Singleton<RosterManager> {
    private UserRosterList rosters = new UserRosterList(2);

    /// <summary>
    /// Comes straight from the roster list; isValid is true once at least one roster is held.
    /// </summary>
    public int rosterCount { get { return rosters.rosterCount; } }
    public bool isValid { get { return 0 < this.rosterCount ? true : false; } }
    /// <summary>
    /// Forwards the index without a range check.
    /// </summary>
    public Roster this[int index] { get { return this.rosters[index]; } }

    public RosterManager() {
    }

    public bool Initialize() {
        // Always returns true.
        this.rosters.Cleanup();
        return true;
    }

    public void Destroy() {
        this.rosters.Cleanup();
    }

    public bool IsValidRoster(int rosterNo) {
        return this.rosters.IsValidRoster(rosterNo);
    }

    public Roster BuildRoster(int rosterNo) {
        return this.rosters.BuildRoster(rosterNo);
    }

    public Roster FindRoster(int rosterNo) {
        return this.rosters.FindRoster(rosterNo);
    }

    /// <summary>
    /// isRotation defaults to true and is passed on unchanged.
    /// </summary>
    public Roster NextRoster(int rosterNo, bool isRotation = true) {
        return this.rosters.NextRoster(rosterNo, isRotation);
    }

    public PlayerBase GetLineupPitcher(int rosterNo, int uID) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupPitcher(uID);
    }

    public PlayerBase GetLineupBatter(int rosterNo, int uID) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatter(uID);
    }

    /// <summary>
    /// The starter value is passed on unchanged to the roster.
    /// </summary>
    public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatter(uID, starter);
    }

    public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupPitcherByIndex(index);
    }

    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatterByIndex(index);
    }

    public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatterByIndex(index, starter);
    }

    public List<PlayerBase> GetLineupPitchers(int rosterNo) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupPitchers();
    }

    public List<PlayerBase> GetLineupBatters(int rosterNo) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatters();
    }

    public List<PlayerBase> GetLineupBatters(int rosterNo, int starter) {
        Roster roster = this.FindRoster(rosterNo);
        return roster == null ? null : roster.GetLineupBatters(starter);
    }

    /// <summary>
    /// Pitchers come first, then batters. A roster number that does not resolve gives null lists,
    /// which the loops below skip, so an empty result is returned.
    /// </summary>
    public List<PlayerBase> GetLineupPlayer(int rosterNo) {
        List<PlayerBase> resultList = new List<PlayerBase>();

        List<PlayerBase> pitcherList = GetLineupPitchers(rosterNo);
        List<PlayerBase> batterList = GetLineupBatters(rosterNo);

        for (int i = 0; pitcherList != null && i < pitcherList.Count; ++i)
        {
            resultList.Add(pitcherList[i]);
        }

        for (int i = 0; batterList != null && i < batterList.Count; ++i)
        {
            resultList.Add(batterList[i]);
        }

        return resultList;
    }
}

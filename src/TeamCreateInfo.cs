/*
 * Collects the players chosen for a new team as entries of player ID, slot index and position.
 * These are kept in separate batter and pitcher lists, which AddBatter and AddPitcher append to
 * without checking slots or duplicates.
 */
using System.Collections.Generic;

public class TeamCreateInfo
{
    public class PlayerInfo
    {
        public PlayerInfo( int pID, int slot, PlayerPosition pos )
        {
            playerID = pID;
            slotIndex = slot;
            position = pos;
        }

        public int playerID { get; private set; }
        public int slotIndex { get; private set; }
        public PlayerPosition position { get; private set; }
    }

    public TeamCreateInfo ( int teamNo, string teamName )
    {
        this.teamNo = teamNo;
        this.teamName = teamName;

        // The starting capacities of 15 and 11 match TeamLineupInfo's batter and pitcher slot
        // counts, but the lists can still grow past them.
        this.batters = new List<PlayerInfo>(15);
        this.pitchers = new List<PlayerInfo>(11);
    }

    public int teamNo { get; private set; }
    public string teamName { get; private set; }

    public List<PlayerInfo> batters { get; private set; }
    public List<PlayerInfo> pitchers { get; private set; }

    public void AddBatter( int pID, int slot, PlayerPosition pos )
    {
        batters.Add( new PlayerInfo( pID, slot, pos ) );
    }
    public void AddPitcher( int pID, int slot, PlayerPosition pos )
    {
        pitchers.Add( new PlayerInfo( pID, slot, pos ) );
    }
}

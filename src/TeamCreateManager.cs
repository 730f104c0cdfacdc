/*
 * Holds team-creation state as a singleton: the chosen team number, nation and name, two selection
 * fields, and the default batter and pitcher cards for that team. CreateCard rebuilds both card
 * lists from the default-player tables, and FindPlayerCard looks up a card by player ID in those
 * lists.
 */
using System.Collections.Generic;

public class TeamCreateManager : Singleton<TeamCreateManager>
{
    public int teamNo = 0;
    public int nation = 0;
    public string teamName = string.Empty;

    /// <summary>
    /// -1 marks an empty selection; ResetPlayer restores both fields to it.
    /// </summary>
    public int BatterPlayer = -1;
    public int PitcherPlayer = -1;

    public List<PlayerBase> BatterList = new List<PlayerBase>();
    public List<PlayerBase> PitcherList = new List<PlayerBase>();

    public void CreateCard()
    {
        BatterList.Clear();
        PitcherList.Clear();

        // Both tables are read with the singleton instance's teamNo, so teamNo must be set before
        // CreateCard is called.
        List<TeamCreatePlayerData> lstData = TeamCreatePlayerDefaultTBL.GetTeamNationData(Singleton<TeamCreateManager>.Inst.teamNo);
        TeamGroupData groupData = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);

        for (int i = 0; i < lstData.Count; ++i)
        {
            PlayerBase player = new PlayerBase(0, lstData[i].playeruID);
            // For these default cards, uniqueID is set equal to playerID.
            player.uniqueID = player.playerID;
            if (true == player.isPitcher)
            {
                // A teamLeague of 1 selects the with-DH columns, and any other value selects the
                // without-DH columns. The table's 1-based batting order becomes a 0-based index,
                // so order 1 becomes index 0.
                player.pitcherIndex = (1 == groupData.teamLeague ? lstData[i].withDHBattingOrder : lstData[i].withoutDHBattingOrder) - 1;
                PitcherList.Add(player);
            }
            else
            {
                player.batterPosition = (PlayerPosition)(1 == groupData.teamLeague ? lstData[i].withDHPosition : lstData[i].withoutDHPosition);
                player.batterIndex = (1 == groupData.teamLeague ? lstData[i].withDHBattingOrder : lstData[i].withoutDHBattingOrder) - 1;
                BatterList.Add(player);
            }
        }
    }

    public void ResetPlayer()
    {
        BatterPlayer = -1;
        PitcherPlayer = -1;
    }

    public PlayerBase FindPlayerCard( int nPlayerID )
    {
        // Batters are searched before pitchers, and the first matching player ID wins; null is
        // returned if neither list has it.
        for( int i = 0; i < BatterList.Count;++i)
        {
            if( nPlayerID == BatterList[i].playerID )
            {
                return BatterList[i];
            }
        }

        for (int i = 0; i < PitcherList.Count; ++i)
        {
            if (nPlayerID == PitcherList[i].playerID)
            {
                return PitcherList[i];
            }
        }

        return null;
    }
}

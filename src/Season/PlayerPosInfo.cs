/*
 * Collects the scored players competing for one position and sorts them with PlayerPoint.Compare,
 * so index 0 holds the leader. A second lookup can swap in a user-team player tied with that
 * leader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Season
{
    public class PlayerPosInfo
    {
        public PlayerPosInfo(PlayerPosition pos)
        {
            position = pos;
            players = new List<PlayerPoint>(16);
        }

        public PlayerPosition position { get; private set; }
        public List<PlayerPoint> players { get; private set; }

        //--------------------------------------------------
        public void AddPlayer(PlayerPoint player) { players.Add(player); }
        public void RankSorting() { players.Sort(PlayerPoint.Compare); }
        public PlayerPoint GetFirstPlayer()
        {
            if (players.Count < 1) { return null; }
            return players[0];
        }

        /// <summary>
        /// When userTeamID is positive and the leader is from another team, scans on until a point
        /// drops below the leader's and takes the first user-team player found. For example, a
        /// leader from team 3 with 80 points followed by user team 5 with 80 returns team 5's
        /// player.
        /// </summary>
        public PlayerPoint GetFirstPlayer(int userTeamID)
        {
            if (players.Count < 1) { return null; }
            PlayerPoint firstPlayer = players[0];
            if (0 < userTeamID && firstPlayer.teamID != userTeamID)
            {
                for (int i=1; i<players.Count; ++i)
                {
                    if (players[i].point < firstPlayer.point) { break; }
                    if (players[i].teamID == userTeamID) { firstPlayer = players[i]; break; }
                }
            }
            return firstPlayer;
        }
    }
}

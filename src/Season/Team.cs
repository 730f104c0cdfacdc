/*
 * Holds each season team's identity, seed number, rank info and two record sets, and keeps the
 * teams in a list that TeamManager searches by team ID, ranking or seed number. A team's state is
 * read-only from outside and changes only through its Set methods. The game count can come
 * straight from a caller or be copied from the rank info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class Team
    {
        #region Enums

        private enum Value
        {
            MaxStarter = 5,
        }
        #endregion

        /// <summary>
        /// The regular record set takes isUser for both of its flags, while recordInfoPS gets false
        /// for both whatever the team. totalRecord and totalResult stay null until their setters
        /// run.
        /// </summary>
        public Team(int tID, int sID, int league, int division, bool isUser)
        {
            isUserTeam = isUser;
            teamID = tID;
            seedNo = 0;

            rankInfo = new TeamRankInfo(tID, sID, league, division);

            recordInfo  = new TeamRecordInfo(tID, isUser, isUser);
            recordInfoPS = new TeamRecordInfo(tID, false, false);

            totalRecord = null;
            totalResult = null;
        }

        public bool isUserTeam { get; private set; }
        public int teamID { get; private set; }
        public int seedNo { get; private set; }

        public TeamRankInfo     rankInfo    { get; private set; }
        public TeamRecordInfo   recordInfo  { get; private set; }
        public TeamRecordInfo   recordInfoPS{ get; private set; }

        public TeamTotalRecord  totalRecord { get; private set; }
        public OtherRecord      totalResult { get; private set; }

        public int              gameCount   { get; private set; }
        /// <summary>
        /// Cycles through five slots: a gameCount of 7 gives 2, and a gameCount of 10 gives 0. A
        /// negative count would give a negative result.
        /// </summary>
        public int              starter     { get { return (gameCount % (int)Value.MaxStarter); } }

        public int              ranking     { get { return rankInfo.ranking; } }
        public int              league      { get { return rankInfo.league; } }
        public int              division    { get { return rankInfo.division; } }

        public void SetSeedNo(int no)
        {
            seedNo = no;
        }

        public void SetGameCount(int count)
        {
            gameCount = count;
        }

        /// <summary>
        /// Copies the count once, so later changes in rankInfo are not picked up until this is
        /// called again.
        /// </summary>
        public void SetGameCountFromRankInfo()
        {
            gameCount = rankInfo.gameCount;
        }

        public void SetTotalSeasonRecord(TeamTotalRecord rec)
        {
            totalRecord = rec;
        }

        public void SetTotalSeasonResult(OtherRecord rec)
        {
            totalResult = rec;
        }
    }

    public class TeamManager
    {
        public TeamManager(int capacity = 0)
        {
            // The list starts with room for at least a full league, so a capacity argument smaller
            // than that has no effect.
            teams = new List<Team>(Mathf.Max((int)Season.Const.MaxLeagueTeam, capacity));
        }
        #region Properties
        public List<Team> teams { get; private set; }
        public int teamCount { get { return teams.Count; } }
        public bool isValid { get { return (0 < teams.Count ? true : false); } }
        #endregion


        public void Clear()
        {
            teams.Clear();
        }

        /// <summary>
        /// Null is ignored, and the same team can be added more than once.
        /// </summary>
        public void AddTeam(Team team)
        {
            if (null == team)
                return;

            teams.Add(team);
        }

        public void RemoveTeam(Team team)
        {
            if (null == team)
                return;

            teams.Remove(team);
        }

        public Team FindTeam(int tID)
        {
            if (null == teams)
                return null;

            foreach (var team in teams)
            {
                if (team.teamID == tID)
                    return team;
            }
            return null;
        }

        public Team FindTeamByRank(int rank)
        {
            if (null == teams)
                return null;

            foreach (var team in teams)
            {
                if (team.rankInfo.ranking == rank)
                    return team;
            }
            return null;
        }

        /// <summary>
        /// Returns the first match in list order. Every team starts with seed 0, so asking for 0
        /// returns the first unseeded team.
        /// </summary>
        public Team FindTeamBySeedNo(int seedNo)
        {
            if (null == teams)
                return null;

            foreach (var team in teams)
            {
                if (team.seedNo == seedNo)
                    return team;
            }
            return null;
        }
    }
}

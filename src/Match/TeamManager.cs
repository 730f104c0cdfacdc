/*
 * Keeps the match's teams in a list and finds them by user code, by field side, or by whether a
 * user plays them. Every lookup returns the first match or null, and the ID properties give 0 when
 * a side has no team.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	public class TeamManager
	{
		public List<TeamInfo> gameTeams { get; private set; }
		public int teamCount { get { return gameTeams.Count; } }
		public TeamInfo awayTeam { get { return GetTeam(FieldType.Away); } }
		public TeamInfo homeTeam { get { return GetTeam(FieldType.Home); } }
		public int awayTeamID { get { return awayTeam != null ? awayTeam.teamID : 0; } }
		public int homeTeamID { get { return homeTeam != null ? homeTeam.teamID : 0; } }

		public TeamManager()
		{
			gameTeams = new List<TeamInfo>(2);
		}

		public bool Initialize()
		{
			gameTeams.Clear();
			return true;
		}

		public void Destroy()
		{ 
			gameTeams.Clear();		
		}

		public void Cleanup()
		{
			gameTeams.Clear();
		}

		/// <summary>
		/// Null is ignored. A team whose user code is already present replaces the old entry, which
		/// keeps user codes unique.
		/// </summary>
		public void AddTeam(TeamInfo team)
		{
			if (team != null)
			{
				RemoveTeam(team.userCode);
				gameTeams.Add(team);
			}
		}

		public void RemoveTeam(int userCode)
		{
			TeamInfo team = GetTeam(userCode);
			if (team == null)
				return;

			gameTeams.Remove(team);
		}

		public TeamInfo GetTeam(int userCode)
		{
			foreach (TeamInfo team in gameTeams)
			{
				if (team.userCode == userCode)
					return team;
			}
			return null;
		}

		public TeamInfo GetTeam(FieldType type)
		{
			foreach (TeamInfo team in gameTeams)
			{
				if (team.fieldType == type)
					return team;
			}
			return null;
		}

		public TeamInfo GetAITeam()
		{
			foreach (TeamInfo team in gameTeams)
			{
				if (team.bPlay == false)
					return team;
			}
			return null;
		}

		public TeamInfo GetUserTeam()
		{
			foreach (TeamInfo team in gameTeams)
			{
				if (team.bPlay == true)
					return team;
			}
			return null;
		}
		
		/// <summary>
		/// False when no team is user-played or when the user team's ID differs.
		/// </summary>
		public bool IsUserTeam(int teamID)
		{
			TeamInfo team = GetUserTeam();
			if (team != null && team.teamID == teamID)
				return true;

			return false;
		}
	}
}

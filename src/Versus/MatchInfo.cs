/*
 * Holds the two sides of a match as away and home MatchTeam records and finds a side by its team
 * id.
 */
namespace Versus
{
	public class MatchTeam
	{
		public int userKey;
		public int userDevision;
		public int teamID;
		public string teamName;
		public int vsRanking;
		public int roster;
		public TeamDeck.IDs teamDeckIDs;
		public int teamUniformID;
		public int starter;
		public PlayerBase pitcher;
		public bool isPlayTeam;
		public int nation;

		/// <summary>
		/// A write-only byte setter that widens into roster.
		/// </summary>
		public byte btRoster	{ set{ roster = value; } }
	}


	public class MatchInfo
	{
		public MatchTeam awayTeam = new MatchTeam();	//^ 원정
		public MatchTeam homeTeam = new MatchTeam();	//^ 홈

		public MatchTeam GetMatchTeam(int teamID)
		{
			if (awayTeam == null || homeTeam == null) {
				return null;
			}

			// Away is checked first, so if both sides carry the same team id the away team is
			// returned. An id that matches neither side gives null.
			if (teamID == awayTeam.teamID) {
				return awayTeam;
			} 
			else if (teamID == homeTeam.teamID) {
				return homeTeam;
			}

			return null;
		}
	}
}

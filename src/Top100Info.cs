using System.Collections.Generic;

/// <summary>
/// The club ranking (top 100) and where the user's own club stands in it.
/// </summary>
public class Top100Info
{
	public List<Club.ClubRank>	lstRank;
	public int					myClubRanking;
}

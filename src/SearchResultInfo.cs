using System.Collections.Generic;

/// <summary>
/// A page of clubs from a club search (or the clubs that invited the user / that the user asked to
/// join), with the user's pending invite and join request counts.
/// </summary>
public class SearchResultInfo
{
	public List<Club.ClubSearch>	lstSearch;
	public int						inviteColunt;
	public int						joinSendCount;
}

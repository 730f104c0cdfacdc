using System.Collections.Generic;

/// <summary>
/// The members of one club, ranked by their accumulated exp.
/// </summary>
public class MemberListInfo
{
	public int					clubKey;
	public List<Club.User>		users;
}

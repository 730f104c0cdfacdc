using System.Collections.Generic;

/// <summary>
/// A club member and the weekly records the server keeps for them, oldest first; lastWeekNo is
/// the most recent week.
/// </summary>
public class MemberWeeklyInfos
{
	public MemberWeeklyInfos(int _lastWeekNo)
	{
		lastWeekNo = _lastWeekNo;
		lstData = new List<MemberWeeklyInfo>();
	}

	public int						lastWeekNo	{ get; private set; }
	public Club.User				user;
	public List<MemberWeeklyInfo>	lstData		{ get; private set; }

	public void AddData(MemberWeeklyInfo info)
	{
		if (info != null)
			lstData.Add(info);
	}
}

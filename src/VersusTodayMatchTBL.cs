using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Versus today's matches: for each season and day, the opponent team of each team.
/// </summary>
public class VersusTodayMatchTBL : ListTBL<VersusTodayMatchTBL, VersusTodayMatchData>
{
	protected override void ReadRow(string[] cols)
	{
		VersusTodayMatchData data = new VersusTodayMatchData();

		int index = 0;
		data.uID			= int.Parse(cols[index++]);
		data.seasonNumber	= int.Parse(cols[index++]);
		data.dayNumber		= int.Parse(cols[index++]);
		data.myTeamNo		= int.Parse(cols[index++]);
		data.vsTeamNo		= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	//------------------------------------------------------------------
	/// <summary>
	/// The team's matches of the season, in day order.
	/// </summary>
	static public List<VersusTodayMatchData> GetDataList(int seasonNumber, int myTeamNo)
	{
		List<VersusTodayMatchData> list = Singleton<VersusTodayMatchTBL>.Inst.lstData.FindAll(d => d.seasonNumber == seasonNumber && d.myTeamNo == myTeamNo);
		list.Sort((a, b) => a.dayNumber.CompareTo(b.dayNumber));
		return list;
	}

	static public VersusTodayMatchData GetData(int seasonNumber, int dayNumber, int myTeamNo)
	{
		return Singleton<VersusTodayMatchTBL>.Inst.lstData.Find(d => d.seasonNumber == seasonNumber && d.dayNumber == dayNumber && d.myTeamNo == myTeamNo);
	}
}

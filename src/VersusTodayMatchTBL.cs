using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Versus today's matches: for each season and day, the opponent team of each team.
/// </summary>
public class VersusTodayMatchTBL : Singleton<VersusTodayMatchTBL>, ITable
{
	List<VersusTodayMatchData>	lstData;

	public VersusTodayMatchTBL()
	{
		lstData = new List<VersusTodayMatchData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "VersusTodayMatchTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusTodayMatchTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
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

		tr.Close();
		return true;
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

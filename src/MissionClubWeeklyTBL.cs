using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 주간 미션 (uID 로 찾는다).
/// </summary>
public class MissionClubWeeklyTBL : Singleton<MissionClubWeeklyTBL>, ITable
{
	Dictionary<int, MissionClubWeeklyData>	dicData;

	public MissionClubWeeklyTBL()
	{
		dicData = new Dictionary<int, MissionClubWeeklyData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "MissionClubWeeklyTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionClubWeeklyTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			MissionClubWeeklyData data = new MissionClubWeeklyData();

			int index = 0;
			data.uID = data.defaultData.uID = int.Parse(cols[index++]);
			data.defaultData.name = int.Parse(cols[index++]);
			data.defaultData.condition = int.Parse(cols[index++]);
			data.defaultData.expUID = int.Parse(cols[index++]);
			data.defaultData.expCount = int.Parse(cols[index++]);
			data.defaultData.rewardUID = int.Parse(cols[index++]);
			data.defaultData.rewardCount = int.Parse(cols[index++]);

			dicData[data.uID] = data;
		}

		tr.Close();
		return true;
	}
	//------------------------------------------------------------------

	static public MissionClubWeeklyData GetData(int uID)
	{
		MissionClubWeeklyData data;
		return Singleton<MissionClubWeeklyTBL>.Inst.dicData.TryGetValue(uID, out data) ? data : null;
	}
}

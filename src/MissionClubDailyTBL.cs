using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 일일 미션 (uID 로 찾는다).
/// </summary>
public class MissionClubDailyTBL : Singleton<MissionClubDailyTBL>, ITable
{
	Dictionary<int, MissionClubData>	dicData;

	public MissionClubDailyTBL()
	{
		dicData = new Dictionary<int, MissionClubData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "MissionClubDailyTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionClubDailyTBL");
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
			MissionClubData data = new MissionClubData();

			int index = 0;
			data.uID = int.Parse(cols[index++]);
			data.name = int.Parse(cols[index++]);
			data.condition = int.Parse(cols[index++]);
			data.expUID = int.Parse(cols[index++]);
			data.expCount = int.Parse(cols[index++]);
			data.rewardUID = int.Parse(cols[index++]);
			data.rewardCount = int.Parse(cols[index++]);

			dicData[data.uID] = data;
		}

		tr.Close();
		return true;
	}
	//------------------------------------------------------------------

	static public MissionClubData GetData(int uID)
	{
		MissionClubData data;
		return Singleton<MissionClubDailyTBL>.Inst.dicData.TryGetValue(uID, out data) ? data : null;
	}
}

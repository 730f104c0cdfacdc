using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/MissionAchievementTBL by their uID (first column): uID, large, middle and small group,
/// then the condition of each of the five tiers.
/// </summary>
public class MissionAchievementTBL : Singleton<MissionAchievementTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;
	Dictionary<int, MissionAchievementData>	dicAchieve = new Dictionary<int, MissionAchievementData>();

	public MissionAchievementTBL()
	{
		dicData = new Dictionary<int, string[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "MissionAchievementTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionAchievementTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		dicAchieve.Clear();
	}

	public static Dictionary<int, MissionAchievementData> GetDataList()
	{
		return Singleton<MissionAchievementTBL>.Inst.dicAchieve;
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			dicData[int.Parse(cols[0])] = cols;

			MissionAchievementData data = new MissionAchievementData();
			int col = 0;
			data.UID = int.Parse(cols[col++]);
			for (int i = 0; i < data.nMission_Group.Length; ++i)
				data.nMission_Group[i] = int.Parse(cols[col++]);
			for (int i = 0; i < data.nMission_Condition.Length; ++i)
				data.nMission_Condition[i] = int.Parse(cols[col++]);
			dicAchieve[data.UID] = data;
		}

		tr.Close();
		return true;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 일일 미션 (TBL/MissionDailyTBL): 미션 uID 와 미션 이름의 문자열 ID.
/// </summary>
public class MissionDailyTBL : Singleton<MissionDailyTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, MissionDailyTBLData>	dicData;

	public MissionDailyTBL()
	{
		dicData = new Dictionary<int, MissionDailyTBLData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "MissionDailyTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionDailyTBL");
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
			int col = 0;
			MissionDailyTBLData data = new MissionDailyTBLData();
			data.uID = int.Parse(cols[col++]);
			data.szMission_Name = int.Parse(cols[col++]);
			dicData[data.uID] = data;
		}

		tr.Close();
		return true;
	}

	static public MissionDailyTBLData GetData(int uID)
	{
		MissionDailyTBLData ret = null;
		if (!Inst.dicData.TryGetValue(uID, out ret))
			Debug.LogErrorFormat("[TBL] {0} : mission({1}) is not exists!", Inst.ToString(), uID);
		return ret;
	}
}

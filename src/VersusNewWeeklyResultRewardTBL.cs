using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/VersusNewWeeklyResultRewardTBL by their uID (first column): the weekly reward of each
/// mode, rank kind and class (or rank).
/// </summary>
public class VersusNewWeeklyResultRewardTBL : Singleton<VersusNewWeeklyResultRewardTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;
	List<VersusNewResultRewardData>	lstData;

	public VersusNewWeeklyResultRewardTBL()
	{
		dicData = new Dictionary<int, string[]>();
		lstData = new List<VersusNewResultRewardData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "VersusNewWeeklyResultRewardTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusNewWeeklyResultRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			dicData[int.Parse(cols[0])] = cols;

			VersusNewResultRewardData data = new VersusNewResultRewardData();
			int index = 0;
			data.uID				= int.Parse(cols[index++]);
			data.modeType			= (Versus.eModeType)int.Parse(cols[index++]);
			data.rankKind			= (Versus.eRankKind)int.Parse(cols[index++]);
			data.classID			= int.Parse(cols[index++]);
			data.rankIcon			= cols[index++];
			data.rewardMoney		= long.Parse(cols[index++]);
			data.rewardItemId1		= int.Parse(cols[index++]);
			data.rewardItemValue1	= int.Parse(cols[index++]);
			data.rewardItemId2		= int.Parse(cols[index++]);
			data.rewardItemValue2	= int.Parse(cols[index++]);
			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public VersusNewResultRewardData GetData(Versus.eModeType modeType, Versus.eRankKind rankKind, int classID)
	{
		foreach (VersusNewResultRewardData data in Singleton<VersusNewWeeklyResultRewardTBL>.Inst.lstData)
		{
			if (data.modeType == modeType && data.rankKind == rankKind && data.classID == classID) return data;
		}
		return null;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/VersusUserGroupPointTBL by their uID (first column): each mode's rank classes with
/// their point range, upgrade/degrade points and icons.
/// </summary>
public class VersusUserGroupPointTBL : Singleton<VersusUserGroupPointTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;
	List<VersusUserGroupPointData>	lstData;

	public VersusUserGroupPointTBL()
	{
		dicData = new Dictionary<int, string[]>();
		lstData = new List<VersusUserGroupPointData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "VersusUserGroupPointTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusUserGroupPointTBL");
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

			VersusUserGroupPointData data = new VersusUserGroupPointData();
			int index = 0;
			data.uID				= int.Parse(cols[index++]);
			data.modeType			= (Versus.eModeType)int.Parse(cols[index++]);
			data.classID			= int.Parse(cols[index++]);
			data.classNameStringID	= int.Parse(cols[index++]);
			data.classIcon			= cols[index++];
			data.classMark_S		= cols[index++];
			data.pointMin			= int.Parse(cols[index++]);
			data.pointMax			= int.Parse(cols[index++]);
			data.UpgradePoint		= int.Parse(cols[index++]);
			data.DegradePoint		= int.Parse(cols[index++]);
			data.isTopRank			= int.Parse(cols[index++]) != 0;
			data.topCutRank			= int.Parse(cols[index++]);
			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	/// <summary>
	/// The class of the mode whose point range holds the point; null when none does.
	/// </summary>
	static public VersusUserGroupPointData GetData(Versus.eModeType modeType, int point)
	{
		foreach (VersusUserGroupPointData data in Singleton<VersusUserGroupPointTBL>.Inst.lstData)
		{
			if (data.modeType == modeType && data.IsInRange(point)) return data;
		}
		return null;
	}

	static public VersusUserGroupPointData GetDataByClassID(Versus.eModeType modeType, int classID)
	{
		foreach (VersusUserGroupPointData data in Singleton<VersusUserGroupPointTBL>.Inst.lstData)
		{
			if (data.modeType == modeType && data.classID == classID) return data;
		}
		return null;
	}
}

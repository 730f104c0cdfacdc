using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/VersusUserGroupPointTBL by their uID (first column): each mode's rank classes with
/// their point range, upgrade/degrade points and icons.
/// </summary>
public class VersusUserGroupPointTBL : CellTBL<VersusUserGroupPointTBL>
{
	List<VersusUserGroupPointData>	lstData = new List<VersusUserGroupPointData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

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

	//------------------------------------------------------------------
	/// <summary>
	/// The class of the mode whose point range holds the point; null when none does.
	/// </summary>
	static public VersusUserGroupPointData GetData(Versus.eModeType modeType, int point)
	{
		return Singleton<VersusUserGroupPointTBL>.Inst.lstData.Find(data => data.modeType == modeType && data.IsInRange(point));
	}

	static public VersusUserGroupPointData GetDataByClassID(Versus.eModeType modeType, int classID)
	{
		return Singleton<VersusUserGroupPointTBL>.Inst.lstData.Find(data => data.modeType == modeType && data.classID == classID);
	}
}

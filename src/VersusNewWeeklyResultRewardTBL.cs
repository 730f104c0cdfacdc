/*
 * Loads reward rows into a list in file order and looks one up by mode, rank kind and class. The
 * uID is parsed but plays no part in the lookup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/VersusNewWeeklyResultRewardTBL by their uID (first column): the weekly reward of each
/// mode, rank kind and class (or rank).
/// </summary>
public class VersusNewWeeklyResultRewardTBL : CellTBL<VersusNewWeeklyResultRewardTBL>
{
	List<VersusNewResultRewardData>	lstData = new List<VersusNewResultRewardData>();

	public override void Destroy()
	{
		base.Destroy();
		// Clearing the list along with the base table keeps rows from a previous load out of later
		// lookups.
		lstData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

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
		// Rows with the same key are all kept; GetData returns the first in file order, or null
		// when none match.
		lstData.Add(data);
	}

	//------------------------------------------------------------------
	static public VersusNewResultRewardData GetData(Versus.eModeType modeType, Versus.eRankKind rankKind, int classID)
	{
		return Singleton<VersusNewWeeklyResultRewardTBL>.Inst.lstData.Find(data => data.modeType == modeType && data.rankKind == rankKind && data.classID == classID);
	}
}

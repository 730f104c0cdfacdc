/*
 * Parses each row into five integer columns and appends it to lstData, so GetList returns rows in
 * file order with no sorting or range check.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club occupy rank rewards: one row a rank range, in table order.
/// </summary>
public class ClubOccupyRankRewardTBL : ListTBL<ClubOccupyRankRewardTBL, ClubOccupyRankRewardData>
{
	public int length	{ get { return lstData.Count; } }

	protected override void ReadRow(string[] cols)
	{
		ClubOccupyRankRewardData data = new ClubOccupyRankRewardData();

		int index = 0;
		// int.Parse throws on a non-numeric cell, and a row with fewer than five columns throws
		// before anything is added.
		data.uID				= int.Parse(cols[index++]);
		data.rankMin			= int.Parse(cols[index++]);
		data.rankMax			= int.Parse(cols[index++]);
		data.rewardItemID		= int.Parse(cols[index++]);
		data.rewardItemCount	= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	//------------------------------------------------------------------
	static public List<ClubOccupyRankRewardData> GetList()
	{
		return Singleton<ClubOccupyRankRewardTBL>.Inst.lstData;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club occupy rank rewards: one row a rank range, in table order.
/// </summary>
public class ClubOccupyRankRewardTBL : Singleton<ClubOccupyRankRewardTBL>, ITable
{
	List<ClubOccupyRankRewardData>	lstData;

	public int length	{ get { return lstData.Count; } }

	public ClubOccupyRankRewardTBL()
	{
		lstData = new List<ClubOccupyRankRewardData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ClubOccupyRankRewardTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyRankRewardTBL");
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
			ClubOccupyRankRewardData data = new ClubOccupyRankRewardData();

			int index = 0;
			data.uID				= int.Parse(cols[index++]);
			data.rankMin			= int.Parse(cols[index++]);
			data.rankMax			= int.Parse(cols[index++]);
			data.rewardItemID		= int.Parse(cols[index++]);
			data.rewardItemCount	= int.Parse(cols[index++]);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public List<ClubOccupyRankRewardData> GetList()
	{
		return Singleton<ClubOccupyRankRewardTBL>.Inst.lstData;
	}
}

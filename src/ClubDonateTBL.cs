/*
 * Loads donation options into a list. Each has a uID, a unit, a description id and two reward
 * id/value pairs, and the list is searched by uID. GetMoneyList gathers every row that shares a
 * uID, while GetMoneyData returns only the first. Both scan the list from the start on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubDonateData
{
	public int		uID;
	public int		unit;
	public int		unitDesc;
	public int		rewardID1;
	public int		rewardValue1;
	public int		rewardID2;
	public int		rewardValue2;

	public ClubDonateData()
	{
	}
}

public class ClubDonateTBL : Singleton<ClubDonateTBL>, ITable
{
	List<ClubDonateData>	lstData;

	public ClubDonateTBL()
	{
		lstData = new List<ClubDonateData>();
	}
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubDonateTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubDonateTBL"); 
	}

	public void Destroy()
	{
		lstData.Clear();
	}
	
	
	/// <summary>
	/// Rows are kept in read order and are not keyed, so a uID may repeat.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;			

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			ClubDonateData data = new ClubDonateData();

			int index = 0;
			data.uID					= int.Parse(cols[index++]);
			data.unit					= int.Parse(cols[index++]);
			data.unitDesc				= int.Parse(cols[index++]);
			data.rewardID1				= int.Parse(cols[index++]);
			data.rewardValue1			= int.Parse(cols[index++]);
			data.rewardID2				= int.Parse(cols[index++]);
			data.rewardValue2			= int.Parse(cols[index++]);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}
	//------------------------------------------------------------------

	static public List<ClubDonateData> GetMoneyList(int uID)
	{
		List<ClubDonateData> lst = new List<ClubDonateData>();
		for( int i = 0; i < Singleton<ClubDonateTBL>.Inst.lstData.Count; ++i )
		{
			ClubDonateData data = Singleton<ClubDonateTBL>.Inst.lstData[i];
			if( data == null ) continue;

			if(data.uID == uID)
			{
				lst.Add(data);
			}
		}
		
		return lst;
	}

	/// <summary>
	/// goodsID is compared against uID, and the first match in read order is returned, or null if
	/// there is none.
	/// </summary>
	static public ClubDonateData GetMoneyData(int goodsID)
	{
		for( int i = 0; i < Singleton<ClubDonateTBL>.Inst.lstData.Count; ++i )
		{
			ClubDonateData data = Singleton<ClubDonateTBL>.Inst.lstData[i];
			if( data == null ) continue;

			if(data.uID == goodsID)
			{
				return data;
			}
		}
		return null;
	}

}

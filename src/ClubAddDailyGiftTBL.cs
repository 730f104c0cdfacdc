/*
 * Loads reward rows for club member counts into a list and looks them up by personCount.
 * Initialize fills the list and Destroy clears it. Both static accessors read the list held by
 * Singleton<ClubAddDailyGiftTBL>.Inst.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubAddDailyGiftData
{
	public int		personCount;
	public int		rewardItem;
	public int		rewardItemCount;

	public ClubAddDailyGiftData()
	{
	}
}

public class ClubAddDailyGiftTBL : Singleton<ClubAddDailyGiftTBL>, ITable
{
	List<ClubAddDailyGiftData>	lstData;

	public ClubAddDailyGiftTBL()
	{
		lstData = new List<ClubAddDailyGiftData>();
	}

	public string ToString()
	{
		return string.Format("{0}{1}", "ClubAddDailyGiftTBL", lstData.Count);
	}


	public bool Initialize()
	{
		return LoadData("TBL", "ClubAddDailyGiftTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Each row needs three integer columns, in the order personCount, rewardItem, rewardItemCount.
	/// A parse failure throws out of the loop.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;			

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			ClubAddDailyGiftData data = new ClubAddDailyGiftData();

			int index = 0;
			data.personCount		= System.Int32.Parse(cols[index++]);
			data.rewardItem			= int.Parse(cols[index++]);
			data.rewardItemCount	= int.Parse(cols[index++]);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}	

	//------------------------------------------------------------------
	static public ClubAddDailyGiftData GetGiftData(int personCount)
	{
		foreach( ClubAddDailyGiftData addData in Singleton<ClubAddDailyGiftTBL>.Inst.lstData )
		{
			if(addData.personCount == personCount)
			{
				return addData;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	static public List<ClubAddDailyGiftData> GetGiftDataList()
	{
		return Singleton<ClubAddDailyGiftTBL>.Inst.lstData;
	}
}

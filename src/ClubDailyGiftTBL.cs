/*
 * Loads daily club attendance rewards, one row per month and day, and looks a reward up by that
 * pair. Rows are kept in read order in a list; Initialize fills it and Destroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubDailyGiftData
{
	public int		month;				// 월
	public int		day;				// 일
	public int		expUID;				// 주는 경험치UID
	public int		expCount;			// 주는 경험치
	public int		rewardItem;			// 출석체크 아이템
	public int		rewardItemCount;	// 출석체크 아이템 개수

	public ClubDailyGiftData()
	{
	}
}

public class ClubDailyGiftTBL : Singleton<ClubDailyGiftTBL>, ITable
{
	List<ClubDailyGiftData>	lstData;

	public ClubDailyGiftTBL()
	{
		lstData = new List<ClubDailyGiftData>();
	}
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubDailyGiftTBL", lstData.Count);
	}
	

	public bool Initialize()
	{
		return LoadData("TBL", "ClubDailyGiftTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}
	
	
	/// <summary>
	/// Each row needs six integer columns: month, day, exp uid, exp amount, reward item and reward
	/// item count. A non-numeric cell throws.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;			

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			ClubDailyGiftData data = new ClubDailyGiftData();

			int index = 0;
			data.month				= int.Parse(cols[index++]);
			data.day				= int.Parse(cols[index++]);
			data.expUID				= int.Parse(cols[index++]);
			data.expCount			= int.Parse(cols[index++]);
			data.rewardItem			= int.Parse(cols[index++]);
			data.rewardItemCount	= int.Parse(cols[index++]);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public ClubDailyGiftData GetReward(int month, int day)
	{
		foreach( ClubDailyGiftData dailyGift in Singleton<ClubDailyGiftTBL>.Inst.lstData )
		{
			if( month == dailyGift.month && day == dailyGift.day )
			{
				return dailyGift;	
			}
		}

		Debug.LogErrorFormat("NOT Found Data : ClubDailyTBL (month : {0} / day : {1})", month, day);
		return null;
	}

}

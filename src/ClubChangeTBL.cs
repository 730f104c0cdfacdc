/*
 * Loads ClubChangeTBL rows, each a uID with gold and dia amounts, into a list and finds one by
 * uID. Initialize fills the list and Destroy empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubChangeData
{
	public int		uID;
	public float	GoldCount;	
	public float	DiaCount;	

	public ClubChangeData()
	{
	}
}

public class ClubChangeTBL : Singleton<ClubChangeTBL>, ITable
{
	List<ClubChangeData>	lstData;

	public ClubChangeTBL()
	{
		lstData = new List<ClubChangeData>();
	}
	public string ToString()
	{
		return string.Format("{0}{1}", "ClubChangeTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubChangeTBL"); 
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
			ClubChangeData data = new ClubChangeData();

			int index = 0;
			data.uID		= int.Parse(cols[index++]);
			// Invariant culture makes "1.5" parse as one and a half on every device, whatever the
			// locale's decimal separator.
			data.GoldCount	= float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.DiaCount	= float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	//------------------------------------------------------------------
	static public ClubChangeData GetChangeData(int uID)
	{
		foreach( ClubChangeData money in Singleton<ClubChangeTBL>.Inst.lstData )
		{
			if(money.uID == uID)
			{
				return money;
			}
		}
		
		return null;
	}

}

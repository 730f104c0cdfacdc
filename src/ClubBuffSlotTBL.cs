/*
 * Loads buff slot expansion rows keyed by slotCount and records the largest slotCount seen.
 * GetData matches its argument against slotCount, so callers pass a slot count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClubBuffSlotData
{
	public int slotCount;
	public int extendCount;
	public int point;
	public int cash;
	public int clubGold;

	public ClubBuffSlotData()
	{}
}

public class ClubBuffSlotTBL : Singleton<ClubBuffSlotTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}
	/// <summary>
	/// Reset to zero at the start of each load, then raised to the largest slotCount read. For
	/// example, rows 1, 3, 2 leave it at 3.
	/// </summary>
	public int maxSlotcount
	{
		get; private set;
	}

	Dictionary<int, ClubBuffSlotData>	dicData;

	public ClubBuffSlotTBL()
	{
		dicData = new Dictionary<int, ClubBuffSlotData>();
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubBuffSlotTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubBuffSlotTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		maxSlotcount = 0;
		string[] cols;

		while(tr.ReadLine(out cols))
		{
			ClubBuffSlotData data = new ClubBuffSlotData();

			int index = 0;
			data.slotCount		= int.Parse(cols[index++]);
			data.extendCount	= int.Parse(cols[index++]);
			data.point			= int.Parse(cols[index++]);
			data.cash			= int.Parse(cols[index++]);
			data.clubGold		= int.Parse(cols[index++]);
			
			if (maxSlotcount < data.slotCount) maxSlotcount = data.slotCount;

			// slotCount is the key, so two rows with the same slotCount make Add throw.
			dicData.Add(data.slotCount, data); 
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public ClubBuffSlotData GetData(int uID)
	{
		ClubBuffSlotData val = null;
		if(!Singleton<ClubBuffSlotTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubBuffSlotTBL ({0})", uID);
			return null;
		}
		return val;
	}
}

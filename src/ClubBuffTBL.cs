/*
 * Loads club buff definitions keyed by uID, tracks the highest needLevel, and supports lookup by
 * uID or by needLevel. Each row carries a remaining time in seconds, which remainTimer turns into
 * a TimeSpan.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClubBuffData
{
	public int				uID;
	public int				itemUID;
	public ClubBuffType		buffType;
	public int				buffEffType;
	public int				buffValue;
	public int				buffLevel;
	public int				needLevel;
	public int				remainTime;
	public int				orderNo;
	public int				scene;
	public int				subScene;

	/// <summary>
	/// remainTime is read as seconds: 90 gives 00:01:30, while 0 or a negative value gives a zero
	/// TimeSpan.
	/// </summary>
	public TimeSpan remainTimer { get { return (0 < remainTime) ? new TimeSpan(0, 0, remainTime) : new TimeSpan(); } }
}

public class ClubBuffTBL : Singleton<ClubBuffTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, ClubBuffData>	dicData;
	/// <summary>
	/// Holds the highest needLevel read. It starts at the int default of 0 and is reset neither by
	/// Destroy nor at the start of LoadData, so it only grows across loads.
	/// </summary>
	public int maxLevel;

	public ClubBuffTBL()
	{
		dicData = new Dictionary<int, ClubBuffData>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "ClubBuffTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubBuffTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;
		

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			ClubBuffData data = new ClubBuffData();

			int index = 0;
			data.uID			= int.Parse(cols[index++]);
			data.itemUID		= int.Parse(cols[index++]);
			// The third column is cast straight to ClubBuffType with no range check, so an
			// undefined number still loads.
			data.buffType		= (ClubBuffType)int.Parse(cols[index++]);
			data.buffEffType	= int.Parse(cols[index++]);
			data.buffValue		= int.Parse(cols[index++]);
			data.buffLevel		= int.Parse(cols[index++]);
			data.needLevel		= int.Parse(cols[index++]);
			data.remainTime		= int.Parse(cols[index++]);
			data.orderNo		= int.Parse(cols[index++]);
			data.scene			= int.Parse(cols[index++]);
			data.subScene		= int.Parse(cols[index++]);

			if(maxLevel < data.needLevel)
				maxLevel = data.needLevel;

			dicData.Add(data.uID, data); 
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	
	static public ClubBuffData GetData(int uID)
	{
		ClubBuffData val = null;
		if(!Singleton<ClubBuffTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubBuffTBL ({0})", uID);
			return null;
		}
		return val;
	}

	/// <summary>
	/// Collects every buff whose needLevel equals level exactly, in dictionary enumeration order.
	/// Returns null, not an empty list, when none match, so callers must check for null.
	/// </summary>
	static public List<ClubBuffData> GetLevelBuff(int level)
	{
		List<ClubBuffData> list = new List<ClubBuffData>();

		foreach (KeyValuePair<int, ClubBuffData> pair in Singleton<ClubBuffTBL>.Inst.dicData)
		{
			if (pair.Value.needLevel == level)
			{
				list.Add(pair.Value);
			}
		}

		return (list != null && 0 < list.Count) ? list : null;
	}
}

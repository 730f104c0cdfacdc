/*
 * Loads AppMoveTBL rows into a list of AppMoveData and makes that list available through a static
 * accessor. Initialize must run before GetList returns any rows. Destroy empties the list but
 * keeps the same object, so a later Initialize refills it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppMoveData
{
	public int		uid;
	public int		linkType;
	public int		linkSubType;
	public int		sceneType;	
	public int		sceneSubType;	
	public byte		moveType;
}

public class AppMoveTBL : Singleton<AppMoveTBL>, ITable
{
	List<AppMoveData> lstData = new List<AppMoveData>();

	public string ToString()
	{
		return string.Format("{0}({1})", "AppMoveTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AppMoveTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Returns false only when Open fails. A row with too few columns or a non-numeric cell throws
	/// out of the loop, and the rows read before it stay in the list.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;			

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			AppMoveData data = new AppMoveData();

			int index = 0;
			data.uid 			= int.Parse(cols[index++]);
			data.linkType 		= int.Parse(cols[index++]);
			data.linkSubType 	= int.Parse(cols[index++]);
			data.sceneType		= int.Parse(cols[index++]);
			data.sceneSubType	= int.Parse(cols[index++]);
			// moveType goes through byte.Parse, so a value outside 0 to 255 throws
			// OverflowException.
			data.moveType		= byte.Parse(cols[index++]);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// Scans linearly and returns the first row whose uid matches, so any later duplicates are
	/// never reached. Returns null when nothing matches.
	/// </summary>
	AppMoveData TryGetData(int uid)
	{
		for(int i=0; i<lstData.Count; ++i)
		{
			if(uid == lstData[i].uid)
				return lstData[i];
		}
		return null;
	}

	/// <summary>
	/// Returns the table's own list, not a copy, so any change a caller makes to it changes the
	/// table.
	/// </summary>
	static public List<AppMoveData> GetList()
	{
		if(Singleton<AppMoveTBL>.Inst.lstData == null) return null;
		return Singleton<AppMoveTBL>.Inst.lstData;
	}
}

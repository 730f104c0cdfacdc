/*
 * Loads emblem design rows, each a uID and a resource name, into a dictionary keyed by uID for
 * lookup. Initialize must run before GetData finds anything; Destroy clears the dictionary for a
 * reload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EmblemDesignData
{
	public int		uID;
	public string	rescName;

	public EmblemDesignData()
	{}
}

public class ClubEmblemDesignTBL : Singleton<ClubEmblemDesignTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, EmblemDesignData>	dicData;

	public ClubEmblemDesignTBL()
	{
		dicData = new Dictionary<int, EmblemDesignData>();
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubEmblemDesignTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemDesignTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Reads a uID and a text rescName per row. A repeated uID throws from Dictionary.Add and stops
	/// the load.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			EmblemDesignData data = new EmblemDesignData();

			int index	= 0;
			data.uID				= int.Parse(cols[index++]);
			data.rescName			= cols[index++];

			dicData.Add(data.uID, data); 
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	
	static public EmblemDesignData GetData(int uID)
	{
		EmblemDesignData val = null;
		if(!Singleton<ClubEmblemDesignTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemDesignTBL ({0})", uID);
			return null;
		}
		return val;
	}
}

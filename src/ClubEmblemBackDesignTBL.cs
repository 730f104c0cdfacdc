/*
 * Loads emblem background design rows, each a uID and a resource name, into a dictionary keyed by
 * uID. GetData reads Singleton<ClubEmblemBackDesignTBL>.Inst, so Initialize must run first.
 * Destroy clears the entries ahead of a reload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EmblemBackDesignData
{
	public int		uID;
	public string	rescName;

	public EmblemBackDesignData()
	{}
}

public class ClubEmblemBackDesignTBL : Singleton<ClubEmblemBackDesignTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, EmblemBackDesignData>	dicData;

	public ClubEmblemBackDesignTBL()
	{
		dicData = new Dictionary<int, EmblemBackDesignData>();
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubEmblemBackDesignTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemBackDesignTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Each row has two columns. rescName is taken as text, and a repeated uID makes Add throw.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			EmblemBackDesignData data = new EmblemBackDesignData();

			int index	= 0;
			data.uID				= int.Parse(cols[index++]);
			data.rescName			= cols[index++];

			dicData.Add(data.uID, data); 
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	
	static public EmblemBackDesignData GetData(int uID)
	{
		EmblemBackDesignData val = null;
		if(!Singleton<ClubEmblemBackDesignTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemBackDesignTBL ({0})", uID);
			return null;
		}
		return val;
	}
}

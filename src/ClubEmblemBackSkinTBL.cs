/*
 * Loads emblem background skin rows, pairing a uID with a resource name, into a dictionary keyed
 * by uID. Lookups go through the shared Inst, so they find nothing until Initialize has run, and
 * nothing again after Destroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EmblemBackSkinData
{
	public int		uID;
	public string	rescName;

	public EmblemBackSkinData()
	{}
}

public class ClubEmblemBackSkinTBL : Singleton<ClubEmblemBackSkinTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, EmblemBackSkinData>	dicData;

	public ClubEmblemBackSkinTBL()
	{
		dicData = new Dictionary<int, EmblemBackSkinData>();
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubEmblemBackSkinTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemBackSkinTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Reads two columns per row and keeps rescName as raw text. A uID seen twice makes
	/// Dictionary.Add throw.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			EmblemBackSkinData data = new EmblemBackSkinData();

			int index	= 0;
			data.uID				= int.Parse(cols[index++]);
			data.rescName			= cols[index++];

			dicData.Add(data.uID, data); 
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	
	static public EmblemBackSkinData GetData(int uID)
	{
		EmblemBackSkinData val = null;
		if(!Singleton<ClubEmblemBackSkinTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemBackSkinTBL ({0})", uID);
			return null;
		}
		return val;
	}
}

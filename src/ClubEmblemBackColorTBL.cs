/*
 * Loads emblem background colours keyed by uID, each tied to an iconID, and looks them up by uID
 * or gathers all the colours for one icon. Each colour is built from three float columns, with
 * alpha fixed at 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class EmblemBackColorData
{
	public int		uID;
	public int		iconID;
	/// <summary>
	/// Starts as white, but LoadData replaces it for every loaded row.
	/// </summary>
	public Color	color = Color.white;

	public EmblemBackColorData()
	{}
}

public class ClubEmblemBackColorTBL : Singleton<ClubEmblemBackColorTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, EmblemBackColorData>	dicData;

	public ClubEmblemBackColorTBL()
	{
		dicData = new Dictionary<int, EmblemBackColorData>();
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubEmblemBackColorTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemBackColorTBL");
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
			EmblemBackColorData data = new EmblemBackColorData();

			int index	= 0;
			data.uID		= int.Parse(cols[index++]);
			data.iconID		= int.Parse(cols[index++]);
			// new Color() is all zeros, so alpha is set explicitly below; otherwise the colour
			// would be fully transparent.
			data.color		= new Color();
			// Invariant culture makes "0.5" parse the same on every device locale. Channel values
			// are stored exactly as read, with no scaling.
			data.color.r	= float.Parse(cols[index++], CultureInfo.InvariantCulture);
			data.color.g	= float.Parse(cols[index++], CultureInfo.InvariantCulture);
			data.color.b	= float.Parse(cols[index++], CultureInfo.InvariantCulture);
			data.color.a	= 1f;

			dicData.Add(data.uID, data); 
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	
	static public EmblemBackColorData GetData(int uID)
	{
		EmblemBackColorData val = null;
		if(!Singleton<ClubEmblemBackColorTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubEmblemBackColorTBL ({0})", uID);
			return null;
		}
		return val;
	}

	/// <summary>
	/// Scans every entry and collects those whose iconID matches. Returns null instead of an empty
	/// list when none do.
	/// </summary>
	static public List<EmblemBackColorData> GetList(int iconID)
	{
		List<EmblemBackColorData> val = new List<EmblemBackColorData>();

		foreach (KeyValuePair<int, EmblemBackColorData> pair in Singleton<ClubEmblemBackColorTBL>.Inst.dicData)
		{
			if (pair.Value.iconID == iconID)
			{
				val.Add(pair.Value);
			}
		}

		return val.Count <= 0 ? null : val;
	}
}

/*
 * Loads club authority rows keyed by uID, each holding one flag per ClubAuthority value. Rows can
 * be looked up by uID, by position, or by a single permission. IsAuthority goes through GetData,
 * so a missing uID logs an error and yields false.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ClubAuthData
{
	public int		uID;
	public int		nameID;
	public string	iconName;
	public int		limitCount;
	public bool[]	authority;

	public ClubAuthData()
	{}
}

public class ClubAuthorityTBL : Singleton<ClubAuthorityTBL>, ITable
{
	/// <summary>
	/// Number of loaded rows; zero before Initialize.
	/// </summary>
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, ClubAuthData>	dicData;

	public ClubAuthorityTBL()
	{
		dicData = new Dictionary<int, ClubAuthData>();
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubAuthorityTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubAuthorityTBL");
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
			ClubAuthData data = new ClubAuthData();

			int index = 0;
			data.uID			= int.Parse(cols[index++]);
			data.nameID			= int.Parse(cols[index++]);
			data.iconName		= cols[index++];
			data.limitCount		= int.Parse(cols[index++]);

			// The flag array has ClubAuthority.Max slots, so each row needs that many columns
			// after the four fixed ones. Adding an enum value therefore needs a matching column.
			data.authority = new bool[(int)ClubAuthority.Max];
			for(int i = 0; i < data.authority.Length; ++i)
			{
				// Any value above zero counts as granted: "1" or "2" give true, while "0" or "-1"
				// give false.
				data.authority[i] = 0 < int.Parse(cols[index++]) ? true : false;
			}

			dicData.Add(data.uID, data); 
		}

		tr.Close();
		return true;
	}
	

	//------------------------------------------------------------------
	static public ClubAuthData GetData(int uID)
	{
		ClubAuthData val = null;
		if(!Singleton<ClubAuthorityTBL>.Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: ClubAuthorityTBL ({0})", uID);
			return null;
		}
		return val;
	}

	/// <summary>
	/// Builds a fresh key list on every call, ordered as the dictionary enumerates its keys. An idx
	/// outside 0 to length-1 throws.
	/// </summary>
	static public int GetKey(int idx)
	{
		return Singleton<ClubAuthorityTBL>.Inst.dicData.Keys.ToList()[idx];
	}

	static public bool IsAuthority(int uID, ClubAuthority authority)
	{
		ClubAuthData data = GetData(uID);

		if (data != null)
		{
			return data.authority[(int)authority];
		}
		return false;
	}
	
}

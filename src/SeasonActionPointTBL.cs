using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 행동 포인트 한 줄: 행동 설명 문자열과 그 행동이 주는 포인트.
/// </summary>
public class SeasonActionPointData
{
	public int uID;
	public int actionStringID;
	public int actionPoint;

	public SeasonActionPointData()
	{}
}

public class SeasonActionPointTBL : Singleton<SeasonActionPointTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, SeasonActionPointData>	dicData;

	public SeasonActionPointTBL()
	{
		dicData = new Dictionary<int, SeasonActionPointData>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "SeasonActionPointTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonActionPointTBL");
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
			SeasonActionPointData data = new SeasonActionPointData();

			int index = 0;
			data.uID	= int.Parse(cols[index++]);
			data.actionStringID	= int.Parse(cols[index++]);
			data.actionPoint	= int.Parse(cols[index++]);

			dicData.Add(data.uID, data);
		}

		tr.Close();
		return true;
	}

	// 표의 행동 전체, uID 순.
	static public List<SeasonActionPointData> GetDataList()
	{
		List<SeasonActionPointData> lst = new List<SeasonActionPointData>(Singleton<SeasonActionPointTBL>.Inst.dicData.Values);
		lst.Sort((l, r) => l.uID.CompareTo(r.uID));
		return lst;
	}

	//------------------------------------------------------------------
	static public SeasonActionPointData GetData(int key)
	{
		SeasonActionPointData val = null;
		if(!Singleton<SeasonActionPointTBL>.Inst.dicData.TryGetValue(key, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonActionPointTBL ({0})", key);
			return null;
		}
		return val;
	}
}

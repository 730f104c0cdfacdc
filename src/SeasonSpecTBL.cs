using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 난이도별 설정: 시즌 연도와 참가 팀 목록.
/// </summary>
public class SeasonSpecData
{
	public int level;
	public int year;
	public List<int> teams = new List<int>();

	public SeasonSpecData()
	{}
}

public class SeasonSpecTBL : Singleton<SeasonSpecTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, SeasonSpecData>	dicData;

	public SeasonSpecTBL()
	{
		dicData = new Dictionary<int, SeasonSpecData>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "SeasonSpecTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonSpecTBL");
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
			SeasonSpecData data = new SeasonSpecData();

			int index = 0;
			data.level	= int.Parse(cols[index++]);
			data.year	= int.Parse(cols[index++]);
			while (index < cols.Length)
			{
				int v = int.Parse(cols[index++]);
				if (0 < v) data.teams.Add(v);
			}

			dicData.Add(data.level, data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public SeasonSpecData GetData(int key)
	{
		SeasonSpecData val = null;
		if(!Singleton<SeasonSpecTBL>.Inst.dicData.TryGetValue(key, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonSpecTBL ({0})", key);
			return null;
		}
		return val;
	}
}

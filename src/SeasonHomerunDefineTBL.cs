using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 홈런더비 설정 값의 이름.
/// </summary>
public enum SeasonHomerunDefine
{
	PitcherUID = 0,			// 더비에 공을 던지는 배팅볼 투수
	AI_HitChance,			// AI 타자의 한 라운드 타격 기회
	AI_HitChance_Rematch,	// 동점 재경기의 타격 기회
	PlayTime,				// 유저 라운드 제한 시간(초)
	Max
}

/// <summary>
/// 시즌 홈런더비 설정 테이블: 이름별 값.
/// </summary>
public class SeasonHomerunDefineTBL : Singleton<SeasonHomerunDefineTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<SeasonHomerunDefine, int> dicData;

	public SeasonHomerunDefineTBL()
	{
		dicData = new Dictionary<SeasonHomerunDefine, int>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "SeasonHomerunDefineTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunDefineTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if (!tr.Open(_path, file)) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			SeasonHomerunDefine key = (SeasonHomerunDefine)Enum.Parse(typeof(SeasonHomerunDefine), cols[0]);
			dicData[key] = int.Parse(cols[1]);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public int GetData(SeasonHomerunDefine key)
	{
		int val = 0;
		if (!Singleton<SeasonHomerunDefineTBL>.Inst.dicData.TryGetValue(key, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SeasonHomerunDefineTBL ({0})", key);
			return 0;
		}
		return val;
	}
}

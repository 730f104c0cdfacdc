using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 홈런 모드 특수구 한 종류: 이름(화면 문구)과 종류(1,2 점수 / 3 시간 / 4 버프).
/// </summary>
public class HomerunSpecialBallData
{
	public int ballID;
	public int specialBallKind;
	public string specialBallName;
}

public class HomerunSpecialBallTBL : Singleton<HomerunSpecialBallTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, HomerunSpecialBallData> dicData;

	public HomerunSpecialBallTBL()
	{
		dicData = new Dictionary<int, HomerunSpecialBallData>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "HomerunSpecialBallTBL", dicData.Count);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if (!tr.Open("TBL", "HomerunSpecialBallTBL")) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			HomerunSpecialBallData data = new HomerunSpecialBallData();
			data.ballID = int.Parse(cols[0]);
			data.specialBallKind = int.Parse(cols[1]);
			data.specialBallName = cols[2];
			dicData[data.ballID] = data;
		}

		tr.Close();
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	//------------------------------------------------------------------
	static public HomerunSpecialBallData GetData(int ballID)
	{
		HomerunSpecialBallData val = null;
		if (!Singleton<HomerunSpecialBallTBL>.Inst.dicData.TryGetValue(ballID, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: HomerunSpecialBallTBL ({0})", ballID);
			return null;
		}
		return val;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구장 목록 (TBL/StadiumTBL) : uID, name, regionName, resource, szInitial, home, isDome, isUsed[, HRFirePath, HRFlashPath]
/// </summary>
public class StadiumTBL : DicTBL<StadiumTBL, int, StadiumData>
{
	protected override void ReadRow(string[] data)
	{
		StadiumData info = new StadiumData();
		int iter = 0;
		info.uID		= int.Parse(data[iter++]);
		info.name		= data[iter++];
		info.regionName	= data[iter++];
		info.resource	= data[iter++];
		info.szInitial	= data[iter++];
		info.home		= int.Parse(data[iter++]);
		info.isDome		= int.Parse(data[iter++]) == 1;
		info.isUsed		= int.Parse(data[iter++]) == 1;
		// 홈런 효과 경로 두 칸은 없어도 된다.
		if (iter < data.Length) info.HRFirePath	= data[iter++];
		if (iter < data.Length) info.HRFlashPath	= data[iter++];
		dicData[info.uID] = info;
	}

	static public StadiumData GetData(int nStadiumID)
	{
		StadiumData ret = null;
		if (!Inst.dicData.TryGetValue(nStadiumID, out ret))
			Debug.LogErrorFormat("[TBL] {0} : stadium({1}) is not exists!", Inst.ToString(), nStadiumID);
		return ret;
	}

	static public Dictionary<int, StadiumData> GetDicData()
	{
		return Inst.dicData;
	}

	/// <summary>
	/// 사용 중인 구장 ID (새 리스트)
	/// </summary>
	static public List<int> GetUsableStadiumIDs()
	{
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, StadiumData> pair in Inst.dicData)
			if (pair.Value.isUsed) list.Add(pair.Key);
		return list;
	}
}

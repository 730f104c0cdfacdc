/*
 * Builds ScaleData presets from table rows. ReadRow buffers each row's raw columns under its uID.
 * Loaded then turns each group into parallel arrays of bone names, positions and scales, stores
 * the result under the uID, and empties the buffer. GetData looks a preset up by uID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 체형 프리셋 테이블 : 한 줄이 프리셋(uID) 의 뼈 하나 (이름, 위치 xyz, 크기 xyz). 선수 파츠의 ScaleUID 로 찾는다.
/// </summary>
public class ScaleDataTBL : DicTBL<ScaleDataTBL, int, ScaleData>
{
	Dictionary<int, List<string[]>> rows = new Dictionary<int, List<string[]>>();	// 읽는 동안 프리셋별 줄

	protected override void ReadRow(string[] cols)
	{
		// A uID that is not an integer makes int.Parse throw and stops the load.
		int uID = int.Parse(cols[0]);
		List<string[]> list;
		if(!rows.TryGetValue(uID, out list))
		{
			list = new List<string[]>();
			rows.Add(uID, list);
		}
		list.Add(cols);
	}

	protected override void Loaded()
	{
		foreach(KeyValuePair<int, List<string[]>> pair in rows)
		{
			int count = pair.Value.Count;
			ScaleData data = new ScaleData();
			data.szFile		= pair.Key.ToString();
			data.szName		= new string[count];
			data.localPos	= new Vector3[count];
			data.localScale	= new Vector3[count];
			data.fValue		= new float[count, 6];
			// bSolo is allocated with every entry false and is not filled here.
			data.bSolo		= new bool[count];

			for(int i = 0; i < count; ++i)
			{
				string[] c = pair.Value[i];
				data.szName[i] = c[1];
				for(int k = 0; k < 6; ++k)
					data.fValue[i, k] = float.Parse(c[2 + k], System.Globalization.CultureInfo.InvariantCulture);
				data.localPos[i]	= new Vector3(data.fValue[i, 0], data.fValue[i, 1], data.fValue[i, 2]);
				data.localScale[i]	= new Vector3(data.fValue[i, 3], data.fValue[i, 4], data.fValue[i, 5]);
			}

			// Assigning by key overwrites any entry already stored under the same uID.
			dicData[pair.Key] = data;
		}
		rows.Clear();
	}

	static public ScaleData GetData(int uID)
	{
		return Find(uID);
	}
}

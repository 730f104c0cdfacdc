using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 주자 오버런 경로. 한 줄에 출발 베이스, 구간 도착 베이스, 곡선 값 (각도, 시작 거리, 제어점 거리, 제어점 x y z, 전체 길이).
/// </summary>
public class OverrunPathTBL : DicTBL<OverrunPathTBL, int, OverrunPathData>
{
	static int Key(int nStartBase, int nEndBase)
	{
		return nStartBase * 10 + nEndBase;
	}

	protected override void ReadRow(string[] cols)
	{
		System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
		OverrunPathData data = new OverrunPathData();
		data.nStartBase = int.Parse(cols[0]);
		data.nEndBase = int.Parse(cols[1]);
		data.fMidAngle = float.Parse(cols[2], ci);
		data.fStartDist = float.Parse(cols[3], ci);
		data.fMidDist = float.Parse(cols[4], ci);
		data.vMidPos = new Vector3(float.Parse(cols[5], ci), float.Parse(cols[6], ci), float.Parse(cols[7], ci));
		data.fTotalDist = float.Parse(cols[8], ci);

		dicData[Key(data.nStartBase, data.nEndBase)] = data;
	}

	/// <summary>
	/// 없는 구간은 null
	/// </summary>
	static public OverrunPathData GetData(int nStartBase, int nEndBase)
	{
		OverrunPathData data;
		if (Singleton<OverrunPathTBL>.Inst.dicData.TryGetValue(Key(nStartBase, nEndBase), out data))
			return data;
		return null;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 주자 오버런 경로. 한 줄에 출발 베이스, 구간 도착 베이스, 곡선 값 (각도, 시작 거리, 제어점 거리, 제어점 x y z, 전체 길이).
/// </summary>
public class OverrunPathTBL : Singleton<OverrunPathTBL>, ITable
{
	Dictionary<int, OverrunPathData> dicData;

	public OverrunPathTBL()
	{
		dicData = new Dictionary<int, OverrunPathData>();
	}

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "OverrunPathTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "OverrunPathTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static int Key(int nStartBase, int nEndBase)
	{
		return nStartBase * 10 + nEndBase;
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if (!tr.Open(_path, file)) return false;

		System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
		string[] cols;
		while (tr.ReadLine(out cols))
		{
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

		tr.Close();
		return true;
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

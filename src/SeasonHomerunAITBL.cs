using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 홈런더비 AI 한 난이도: 타격 능력치 구간(min~max)마다 한 번의 타격이 홈런이 될 확률(%).
/// </summary>
public class SeasonHomerunAIData
{
	public struct Random
	{
		public float min;
		public float max;
		public int value;
	}

	public int level;
	public List<Random> randoms = new List<Random>();
}

public class SeasonHomerunAITBL : DicTBL<SeasonHomerunAITBL, int, SeasonHomerunAIData>
{
	// level, 그 뒤로 (min, max, 확률) 묶음
	protected override void ReadRow(string[] cols)
	{
		SeasonHomerunAIData data = new SeasonHomerunAIData();
		int index = 0;
		data.level = int.Parse(cols[index++]);
		while (index + 2 < cols.Length)
		{
			SeasonHomerunAIData.Random r;
			r.min = float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);
			r.max = float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);
			r.value = int.Parse(cols[index++]);
			data.randoms.Add(r);
		}
		dicData[data.level] = data;
	}

	//------------------------------------------------------------------
	static public SeasonHomerunAIData GetData(int level)
	{
		return Find(level, true);
	}
}

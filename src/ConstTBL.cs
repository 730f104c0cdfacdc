using System;
using UnityEngine;

/// <summary>
/// Constants by name: each row names a KEY (first column) and gives its values in the columns
/// after it. Value reads the column of the level (0 unless SetLevel is called; a level beyond
/// the last column reads the last one), 0 where the row is missing.
/// </summary>
public abstract class ConstTBL<TBL, KEY> : DicTBL<TBL, KEY, float[]>
	where TBL : ConstTBL<TBL, KEY>, new()
	where KEY : struct
{
	protected int level;

	protected override void ReadRow(string[] cols)
	{
		KEY type;
		if (!Enum.TryParse(cols[0], out type))
		{
			Debug.LogErrorFormat("[TBL] {0} unknown type : {1}", fileName, cols[0]);
			return;
		}

		float[] values = new float[cols.Length - 1];
		for (int i = 0; i < values.Length; ++i)
			values[i] = float.Parse(cols[i + 1], System.Globalization.CultureInfo.InvariantCulture);
		dicData[type] = values;
	}

	/// <summary>
	/// isLog : 없는 항목을 로그로 남긴다
	/// </summary>
	static protected float Value(KEY type, bool isLog = false)
	{
		TBL tbl = Singleton<TBL>.Inst;
		float[] values;
		if (!tbl.dicData.TryGetValue(type, out values) || values.Length == 0)
		{
			if (isLog)
				Debug.LogErrorFormat("NOT Found Data :: {0} ({1})", tbl.fileName, type);
			return 0f;
		}
		return values[Mathf.Clamp(tbl.level, 0, values.Length - 1)];
	}
}

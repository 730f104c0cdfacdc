using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One float for each GlobalConstType, for each difficulty. The data file names the row's type in its first
/// column, then gives one value column per level from Child on; a level beyond the last column
/// reads the last one. SetLevel picks the column that GetValue reads.
/// </summary>
public class GlobalConstTBL : Singleton<GlobalConstTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<GlobalConstType, float[]>	dicData;
	GlobalConstLevel						level = GlobalConstLevel.Normal;

	public GlobalConstTBL()
	{
		dicData = new Dictionary<GlobalConstType, float[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "GlobalConstTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GlobalConstTBL");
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
			GlobalConstType type;
			if (!Enum.TryParse(cols[0], out type))
			{
				Debug.LogErrorFormat("[TBL] GlobalConstTBL unknown type : {0}", cols[0]);
				continue;
			}

			float[] values = new float[cols.Length - 1];
			for (int i = 0; i < values.Length; ++i)
				values[i] = float.Parse(cols[i + 1], System.Globalization.CultureInfo.InvariantCulture);

			dicData[type] = values;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public void SetLevel(GlobalConstLevel _level)
	{
		Singleton<GlobalConstTBL>.Inst.level = _level;
	}

	static public float GetValue(GlobalConstType type)
	{
		float[] values;
		if (!Singleton<GlobalConstTBL>.Inst.dicData.TryGetValue(type, out values) || values.Length == 0)
		{
			Debug.LogErrorFormat("NOT Found Data :: GlobalConstTBL ({0})", type);
			return 0f;
		}

		int index = Mathf.Clamp((int)Singleton<GlobalConstTBL>.Inst.level, 0, values.Length - 1);
		return values[index];
	}
}

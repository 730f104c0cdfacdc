using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One float for each GameRuleData, for each difficulty. The data file names the row's type in its first
/// column, then gives one value column per level from Child on; a level beyond the last column
/// reads the last one. SetLevel picks the column that GetData reads.
/// </summary>
public class GameRuleTBL : Singleton<GameRuleTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<GameRuleData, float[]>	dicData;
	GameRuleLevel						level = GameRuleLevel.Normal;

	public GameRuleTBL()
	{
		dicData = new Dictionary<GameRuleData, float[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "GameRuleTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GameRuleTBL");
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
			GameRuleData type;
			if (!Enum.TryParse(cols[0], out type))
			{
				Debug.LogErrorFormat("[TBL] GameRuleTBL unknown type : {0}", cols[0]);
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

	static public void SetLevel(GameRuleLevel _level)
	{
		Singleton<GameRuleTBL>.Inst.level = _level;
	}

	static public float GetData(GameRuleData type)
	{
		float[] values;
		if (!Singleton<GameRuleTBL>.Inst.dicData.TryGetValue(type, out values) || values.Length == 0)
		{
			Debug.LogErrorFormat("NOT Found Data :: GameRuleTBL ({0})", type);
			return 0f;
		}

		int index = Mathf.Clamp((int)Singleton<GameRuleTBL>.Inst.level, 0, values.Length - 1);
		return values[index];
	}
}

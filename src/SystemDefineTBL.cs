using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// App-wide settings by name (Type) and value; SystemDefine reads them.
/// </summary>
public class SystemDefineTBL : Singleton<SystemDefineTBL>, ITable
{
	public enum Type
	{
		NetworkLatencyTime,
		SeasonAutoResultDelay,
	}

	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<Type, float>	dicData;

	public SystemDefineTBL()
	{
		dicData = new Dictionary<Type, float>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "SystemDefineTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SystemDefineTBL");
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
			Type type;
			if (!Enum.TryParse(cols[0], out type))
			{
				Debug.LogErrorFormat("[TBL] SystemDefineTBL unknown type : {0}", cols[0]);
				continue;
			}
			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public float GetValue(Type type)
	{
		float val = 0f;
		if(!Singleton<SystemDefineTBL>.Inst.dicData.TryGetValue(type, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: SystemDefineTBL ({0})", type);
			return 0f;
		}
		return val;
	}
}

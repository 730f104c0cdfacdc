using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The out-of-position penalty values (TBL/PlayerDefinePositionPenaltyTBL: Type name, Value).
/// </summary>
public class PlayerDefinePositionPenaltyTBL : Singleton<PlayerDefinePositionPenaltyTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<PositionPenaltyType, int>	dicData;

	public PlayerDefinePositionPenaltyTBL()
	{
		dicData = new Dictionary<PositionPenaltyType, int>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "PlayerDefinePositionPenaltyTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePositionPenaltyTBL");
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
			PositionPenaltyType type;
			if (Enum.TryParse(cols[0], out type))
				dicData[type] = int.Parse(cols[1]);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// The value of a row; -1 when the table has none.
	/// </summary>
	static public int GetData(PositionPenaltyType type)
	{
		int val;
		return Singleton<PlayerDefinePositionPenaltyTBL>.Inst.dicData.TryGetValue(type, out val) ? val : -1;
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The out-of-position penalty values (TBL/PlayerDefinePositionPenaltyTBL: Type name, Value).
/// </summary>
public class PlayerDefinePositionPenaltyTBL : DicTBL<PlayerDefinePositionPenaltyTBL, PositionPenaltyType, int>
{
	protected override void ReadRow(string[] cols)
	{
		PositionPenaltyType type;
		if (Enum.TryParse(cols[0], out type))
			dicData[type] = int.Parse(cols[1]);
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

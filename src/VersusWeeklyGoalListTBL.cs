using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weekly versus goals: the kind of record, the value to reach and, for goals that count
/// players, how many players must reach it.
/// </summary>
public class VersusWeeklyGoalListTBL : ListTBL<VersusWeeklyGoalListTBL, VersusWeeklyGoalData>
{
	protected override void ReadRow(string[] cols)
	{
		VersusWeeklyGoalData data = new VersusWeeklyGoalData();

		int index = 0;
		data.uID			= int.Parse(cols[index++]);
		data.goalType		= (Versus.GoalType)int.Parse(cols[index++]);
		int value			= int.Parse(cols[index++]);
		int count			= int.Parse(cols[index++]);
		data.goalTerms		= new VersusWeeklyGoalData.Terms(value, count);
		data.descStringID	= int.Parse(cols[index++]);

		lstData.Add(data);
	}
	//------------------------------------------------------------------

	static public VersusWeeklyGoalData GetData(int uID)
	{
		List<VersusWeeklyGoalData> lst = Singleton<VersusWeeklyGoalListTBL>.Inst.lstData;
		for (int i = 0; i < lst.Count; ++i)
		{
			if (lst[i].uID == uID)
				return lst[i];
		}
		return null;
	}

	/// <summary>
	/// count different goals picked at random (all of them when the table has fewer).
	/// </summary>
	static public List<VersusWeeklyGoalData> GetRandomGoals(int count)
	{
		List<VersusWeeklyGoalData> pool = new List<VersusWeeklyGoalData>(Singleton<VersusWeeklyGoalListTBL>.Inst.lstData);
		List<VersusWeeklyGoalData> result = new List<VersusWeeklyGoalData>(count);
		while (result.Count < count && 0 < pool.Count)
		{
			int pick = Random.Range(0, pool.Count);
			result.Add(pool[pick]);
			pool.RemoveAt(pick);
		}
		return result;
	}
}

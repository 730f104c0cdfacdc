using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/MissionAchievementTBL by their uID (first column): uID, large, middle and small group,
/// then the condition of each of the five tiers.
/// </summary>
public class MissionAchievementTBL : CellTBL<MissionAchievementTBL>
{
	Dictionary<int, MissionAchievementData>	dicAchieve = new Dictionary<int, MissionAchievementData>();

	public override void Destroy()
	{
		base.Destroy();
		dicAchieve.Clear();
	}

	public static Dictionary<int, MissionAchievementData> GetDataList()
	{
		return Singleton<MissionAchievementTBL>.Inst.dicAchieve;
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

		MissionAchievementData data = new MissionAchievementData();
		int col = 0;
		data.UID = int.Parse(cols[col++]);
		for (int i = 0; i < data.nMission_Group.Length; ++i)
			data.nMission_Group[i] = int.Parse(cols[col++]);
		for (int i = 0; i < data.nMission_Condition.Length; ++i)
			data.nMission_Condition[i] = int.Parse(cols[col++]);
		dicAchieve[data.UID] = data;
	}
}

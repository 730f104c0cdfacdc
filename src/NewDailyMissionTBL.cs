using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/NewDailyMissionTBL by their uID (first column): uID, term, userCase, stage, condition,
/// name string, text string, reward item, reward count, link type, link sub type. A stage is found
/// by its term, user case and stage number.
/// </summary>
public class NewDailyMissionTBL : CellTBL<NewDailyMissionTBL>
{
	List<NewDailyMissionTBLData>	lstData = new List<NewDailyMissionTBLData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	public NewDailyMissionTBLData GetData(int term, int userCase, int stage)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			NewDailyMissionTBLData data = lstData[i];
			if (data.nTerm == term && data.nUserCase == userCase && data.nMission_Stage == stage)
				return data;
		}
		return null;
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

		NewDailyMissionTBLData data = new NewDailyMissionTBLData();
		int col = 0;
		data.uID = int.Parse(cols[col++]);
		data.nTerm = int.Parse(cols[col++]);
		data.nUserCase = int.Parse(cols[col++]);
		data.nMission_Stage = int.Parse(cols[col++]);
		data.nMission_Condition = int.Parse(cols[col++]);
		data.szMission_Name = int.Parse(cols[col++]);
		data.szMission_Text = int.Parse(cols[col++]);
		data.nReward_Item = int.Parse(cols[col++]);
		data.nReward_Count = int.Parse(cols[col++]);
		data.link_Type = int.Parse(cols[col++]);
		data.link_SubType = int.Parse(cols[col++]);
		lstData.Add(data);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/ShopDirectListTBL by their uID (first column): uID, package goods ID, step, mission
/// string, condition, reward item and reward count. A step is found by its package and step number.
/// </summary>
public class ShopDirectListTBL : CellTBL<ShopDirectListTBL>
{
	List<ShopDirectListData>	lstData = new List<ShopDirectListData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	public ShopDirectListData GetMissionListData(int packageUID, byte step)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].packageUID == packageUID && lstData[i].missionStep == step)
				return lstData[i];
		}
		return null;
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

		ShopDirectListData data = new ShopDirectListData();
		int col = 0;
		data.uID = int.Parse(cols[col++]);
		data.packageUID = int.Parse(cols[col++]);
		data.missionStep = byte.Parse(cols[col++]);
		data.missionString = int.Parse(cols[col++]);
		data.missionCondition = int.Parse(cols[col++]);
		data.missionRewardItemID = int.Parse(cols[col++]);
		data.missionRewardItemCount = int.Parse(cols[col++]);
		lstData.Add(data);
	}
}

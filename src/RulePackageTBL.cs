using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 팩 아이템 하나에서 나올 수 있는 선수 (선수 ID, 강화).
/// </summary>
public class RulePackageData
{
	public int	uID;
	public int	itemID;
	public int	playerID;
	public int	enchant;
}

/// <summary>
/// The players each player pack item may give, by the pack's item ID, in table order.
/// </summary>
public class RulePackageTBL : GroupTBL<RulePackageTBL, int, RulePackageData>
{
	protected override void ReadRow(string[] cols)
	{
		RulePackageData data = new RulePackageData();

		int index = 0;
		data.uID		= int.Parse(cols[index++]);
		data.itemID		= int.Parse(cols[index++]);
		data.playerID	= int.Parse(cols[index++]);
		data.enchant	= int.Parse(cols[index++]);

		AddData(data.itemID, data);
	}

	//------------------------------------------------------------------

	static public List<RulePackageData> GetData(int itemID)
	{
		return Find(itemID);
	}
}

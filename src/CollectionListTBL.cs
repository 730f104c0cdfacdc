using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 컬렉션에 들어가는 카드 한 장 (선수 ID 와 강화).
/// </summary>
public class CollectionListData
{
	public int	uID;
	public int	CollectionUID;
	public int	PlayerID;
	public int	Enchant;
}

/// <summary>
/// The cards of each collection (CollectionListData), by the collection's uID, in table order.
/// </summary>
public class CollectionListTBL : GroupTBL<CollectionListTBL, int, CollectionListData>
{
	protected override void ReadRow(string[] cols)
	{
		CollectionListData data = new CollectionListData();

		int index = 0;
		data.uID			= int.Parse(cols[index++]);
		data.CollectionUID	= int.Parse(cols[index++]);
		data.PlayerID		= int.Parse(cols[index++]);
		data.Enchant		= int.Parse(cols[index++]);

		AddData(data.CollectionUID, data);
	}

	//------------------------------------------------------------------

	static public List<CollectionListData> GetData(int collectionUID)
	{
		return Find(collectionUID);
	}
}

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
public class CollectionListTBL : Singleton<CollectionListTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, List<CollectionListData>>	dicData;

	public CollectionListTBL()
	{
		dicData = new Dictionary<int, List<CollectionListData>>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "CollectionListTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CollectionListTBL");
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
			CollectionListData data = new CollectionListData();

			int index = 0;
			data.uID			= int.Parse(cols[index++]);
			data.CollectionUID	= int.Parse(cols[index++]);
			data.PlayerID		= int.Parse(cols[index++]);
			data.Enchant		= int.Parse(cols[index++]);

			List<CollectionListData> list;
			if (!dicData.TryGetValue(data.CollectionUID, out list))
			{
				list = new List<CollectionListData>();
				dicData[data.CollectionUID] = list;
			}
			list.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public List<CollectionListData> GetData(int collectionUID)
	{
		List<CollectionListData> val = null;
		Singleton<CollectionListTBL>.Inst.dicData.TryGetValue(collectionUID, out val);
		return val;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 아이템 교환소의 상시 매물: 받는 아이템, 최대 교환 수(0 은 제한 없음), 골드 비용, 재료 4 칸(아이템 ID, 개수; 0 은 빈 칸)
/// </summary>
public class ItemExchangeTBLData
{
	public const int MAX_MATERIAL = 4;

	public int		nUID				= 0;
	public int		nExchangeItemUID	= 0;
	public int		nExchangeMaxCount	= 0;
	public int		nPrice				= 0;
	public int[]	nMaterialItemUID	= new int[MAX_MATERIAL];
	public int[]	nMaterialItemValue	= new int[MAX_MATERIAL];
}

public class ItemExchangeTBL : Singleton<ItemExchangeTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, ItemExchangeTBLData>	dicData;

	public ItemExchangeTBL()
	{
		dicData = new Dictionary<int, ItemExchangeTBLData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ItemExchangeTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ItemExchangeTBL");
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
			ItemExchangeTBLData data = new ItemExchangeTBLData();
			int index = 0;
			data.nUID				= int.Parse(cols[index++]);
			data.nExchangeItemUID	= int.Parse(cols[index++]);
			data.nExchangeMaxCount	= int.Parse(cols[index++]);
			data.nPrice				= int.Parse(cols[index++]);
			for (int i = 0; i < ItemExchangeTBLData.MAX_MATERIAL; i++)
			{
				data.nMaterialItemUID[i]	= int.Parse(cols[index++]);
				data.nMaterialItemValue[i]	= int.Parse(cols[index++]);
			}
			dicData[data.nUID] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public Dictionary<int, ItemExchangeTBLData> GetData()
	{
		return Singleton<ItemExchangeTBL>.Inst.dicData;
	}
}

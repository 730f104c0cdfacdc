/*
 * Reads the exchange-shop rows into a dictionary keyed by nUID; GetData returns that same
 * dictionary.
 */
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

public class ItemExchangeTBL : DicTBL<ItemExchangeTBL, int, ItemExchangeTBLData>
{
	protected override void ReadRow(string[] cols)
	{
		ItemExchangeTBLData data = new ItemExchangeTBLData();
		int index = 0;
		data.nUID				= int.Parse(cols[index++]);
		data.nExchangeItemUID	= int.Parse(cols[index++]);
		data.nExchangeMaxCount	= int.Parse(cols[index++]);
		data.nPrice				= int.Parse(cols[index++]);
		// Columns alternate per slot, ID then count: slot 0 reads cols[4] and cols[5], slot 3
		// reads cols[10] and cols[11], so a row needs 12 columns.
		for (int i = 0; i < ItemExchangeTBLData.MAX_MATERIAL; i++)
		{
			data.nMaterialItemUID[i]	= int.Parse(cols[index++]);
			data.nMaterialItemValue[i]	= int.Parse(cols[index++]);
		}
		// A repeated nUID overwrites the earlier row rather than throwing.
		dicData[data.nUID] = data;
	}

	//------------------------------------------------------------------

	static public Dictionary<int, ItemExchangeTBLData> GetData()
	{
		// Callers get the live dictionary, not a copy.
		return Singleton<ItemExchangeTBL>.Inst.dicData;
	}
}

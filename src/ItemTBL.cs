using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item of the game by uID (ItemTBLData). Columns: uID, name and description string IDs,
/// icon, filter, effect category and value, property, grade, then the top and the bottom option
/// badge (image, type, value each).
/// </summary>
public class ItemTBL : DicTBL<ItemTBL, int, ItemTBLData>
{
	List<ItemTBLData>				lstData = new List<ItemTBLData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		ItemTBLData data = new ItemTBLData();

		int index = 0;
		data.uID				= int.Parse(cols[index++]);
		data.itemName			= int.Parse(cols[index++]);
		data.itemDesc			= int.Parse(cols[index++]);
		data.itemIcon			= int.Parse(cols[index++]);
		data.itemFilter			= int.Parse(cols[index++]);
		data.itemEffectCategory	= int.Parse(cols[index++]);
		data.itemEffectValue	= int.Parse(cols[index++]);
		data.itemProperty		= int.Parse(cols[index++]);
		data.grade				= int.Parse(cols[index++]);
		data.optionTop.image	= cols[index++];
		data.optionTop.type		= cols[index++];
		data.optionTop.value	= cols[index++];
		data.optionBottom.image	= cols[index++];
		data.optionBottom.type	= cols[index++];
		data.optionBottom.value	= cols[index++];

		dicData.Add(data.uID, data);
		lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public ItemTBLData GetData(int uID)
	{
		return Find(uID, true);
	}

	/// <summary>
	/// The first item (in file order) of the category; null when there is none.
	/// </summary>
	static public ItemTBLData GetDataByCategory(ITEM_EFFECT_CATEGORY category)
	{
		return Singleton<ItemTBL>.Inst.lstData.Find(d => d.effectCategory == category);
	}

	/// <summary>
	/// Every item of the category in file order; empty when there is none.
	/// </summary>
	static public List<ItemTBLData> GetDataListByCategory(ITEM_EFFECT_CATEGORY category)
	{
		return Singleton<ItemTBL>.Inst.lstData.FindAll(d => d.effectCategory == category);
	}
}

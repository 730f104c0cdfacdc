/*
 * Builds a fixed row of three price slots from a pooled prefab and fills them from a GoodsData.
 * Awake creates the pool and the list, Setup rebuilds the slots, and Adjust applies each non-null
 * slot data to the slot with the matching index. Cleanup drops both the pool and the list, and
 * Setup and Adjust use them without checks, so both need the objects Awake created.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsPriceListUI : MonoBehaviour
{
	GameObjectPool				goPool_Slot;
	List<Element_PriceSlot>		slotList;

	[SerializeField] UIGrid		grid;
	[SerializeField] GameObject	prefab;

	public dgOnUIEventArg1		onClickSlot;

	void Awake()
	{
		if (null == goPool_Slot)
		{
			goPool_Slot = GameObjectPool.MakeComponent(this.gameObject, this.prefab, 3, 1);
		}

		if (slotList == null)
		{
			slotList = new List<Element_PriceSlot>();
		}
	}

	public void Cleanup()
	{
		goPool_Slot = null;

		if (slotList != null)
		{
			slotList.Clear();
		}

		slotList = null;
	} 

	public void Setup()
	{
		goPool_Slot.Remove(this.grid.gameObject);
		slotList.Clear();

		SetupSlot(0);
		SetupSlot(1);
		SetupSlot(2);

		grid.repositionNow = true;
	}

	GameObject SetupSlot(int slotIdx)
	{
		GameObject goElement = goPool_Slot.AddChild(this.grid.gameObject);
		if (null == goElement)
			return null;

		Element_PriceSlot prcBuy = goElement.GetComponent<Element_PriceSlot>();
		if (null == prcBuy)
			return null;

		// The delegate is copied into each slot here, so onClickSlot must be set before Setup;
		// reassigning it later does not reach slots that are already built.
		prcBuy.onClickSlot = this.onClickSlot;
		prcBuy.Setup(slotIdx);

		slotList.Add(prcBuy);

		return goElement;
	}

	public void Adjust(GoodsData goodsData)
	{
		// Slot data at index 3 or above finds no slot and is skipped; the slot at index 0 is the
		// one passed as selected.
		for (int i = 0; i < goodsData.slotData.Count; ++i)
		{
			if (goodsData.slotData[i] == null)
				continue;

			foreach (Element_PriceSlot prcSlot in slotList)
			{
				if (prcSlot.slotIdx == i)
				{
					prcSlot.Apply(goodsData, goodsData.slotData[i], CheckDayLimitItem(goodsData), i == 0 ? true : false);
					break;
				}
			}
		}
	}

	bool CheckDayLimitItem(GoodsData goods)
	{
		// itemProperty 2 marks a day-limit item; a missing table row is logged and treated as not
		// day-limited.
		ItemTBLData goods_itemTBL = ItemTBL.GetData(goods.itemUID);
		if (goods_itemTBL == null)
		{
			Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
			return false;
		}

		return goods_itemTBL.itemProperty == 2;
	}
}

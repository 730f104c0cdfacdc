/*
 * One inventory row. Apply keeps the record and the click callback and draws the icon, OnClick
 * hands the stored record back, and CheckSelect shows the highlight only for a record equal to its
 * own.
 */
using System;
using UnityEngine;
using Unit;

/// <summary>
/// Inventory list item.
/// </summary>
public class InventoryListItem : UIDragScrollView {

	[UnityEngine.SerializeField] private ItemUnitUI itemUI;
	[UnityEngine.SerializeField] private UnityEngine.GameObject select;

	public Action<ItemData> ClickAciton;
	ItemData data;

	public void Apply(ItemData _data, Action<ItemData> action)
	{
		data = _data;
		// Stored before the table check, so a row whose item has no table row still answers
		// clicks.
		ClickAciton = action;

		ItemTBLData tblData = ItemTBL.GetData(data.nItemID);
		if(tblData == null)
		{
			Debug.LogError("아이템이 없습니다." + data.nItemID);
			return;
		}

		if(null != itemUI)
		{
			itemUI.SetViewer( new ItemUnitUI.Viewer(true, true) );
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64), false);
			itemUI.Apply( new ItemUnit(_data.nItemID, _data.nStackCount) , true);
		}
	}

	public void OnClick()
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		ClickAciton (data);
	}

	public void CheckSelect(ItemData _data)
	{
		select.SetActive (data == _data ? true : false);
	}
}

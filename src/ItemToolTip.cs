using UnityEngine;

/// <summary>
/// The tooltip that item icons show while pressed: the item's name and description in a speech
/// bubble over the icon. One bubble is shared by every icon; Hide puts it away.
/// </summary>
public class ItemToolTip : Singleton<ItemToolTip>, Unit.ItemUnitUI.ToolTip
{
	ToolTip tip;

	public bool isShow { get { return tip != null && tip.gameObject.activeSelf; } }
	public string text { get; private set; }

	public void Show(ItemUnit item, GameObject go, float showTime = float.MaxValue)
	{
		ItemTBLData data = ItemTBL.GetData(item.itemID);
		if (data == null || go == null) return;

		if (tip == null)
		{
			GameObject goPrefab = new UIResc("Common/ItemToolTip").GetObject();
			if (goPrefab == null) return;
			tip = Object.Instantiate(goPrefab).GetComponent<ToolTip>();
			if (tip == null) return;
		}

		GameObjectUtil.AttachObject(go, tip.gameObject);
		text = string.Format("{0}\n{1}", data.GetItemName(), Manage.Utility.GetString(data.itemDesc));
		tip.SetString(text);
		UIUtil.SetActive(tip.gameObject, true);
	}

	public void Hide()
	{
		if (tip != null)
			UIUtil.SetActive(tip.gameObject, false);
	}
}

using UnityEngine;

/// <summary>
/// 아이템 칸을 누르고 있는 동안 뜨는 아이템 설명(이름과 개수). 정해진 시간이 지나거나 Hide 하면 닫힌다.
/// </summary>
public class ItemToolTip : Singleton<ItemToolTip>, Unit.ItemUnitUI.ToolTip
{
	GameObject goToolTip;
	ToolTip uiToolTip;
	float hideTime;

	public ItemUnit item { get; private set; }
	public bool isShow { get { return null != goToolTip && goToolTip.activeSelf && Time.unscaledTime < hideTime; } }

	public void Show(ItemUnit item, GameObject go, float showTime = 3.402823E+38f)
	{
		this.item = item;
		if (null == goToolTip)
		{
			goToolTip = new GameObject("ItemToolTip");
			uiToolTip = goToolTip.AddComponent<ToolTip>();
		}

		if (null != go)
		{
			goToolTip.transform.parent = go.transform.parent;
			goToolTip.transform.position = go.transform.position;
		}

		ItemTBLData data = (0 < item.itemID) ? ItemTBL.GetData(item.itemID) : null;
		string name = (null != data) ? Manage.Utility.GetString(data.itemName) : item.itemID.ToString();
		uiToolTip.SetString((1 < item.itemCount) ? string.Format("{0} x{1}", name, item.itemCount) : name);

		hideTime = (float.MaxValue - Time.unscaledTime < showTime) ? float.MaxValue : Time.unscaledTime + showTime;
		goToolTip.SetActive(true);
	}

	public void Hide()
	{
		item = new ItemUnit();
		if (null != goToolTip)
			goToolTip.SetActive(false);
	}
}

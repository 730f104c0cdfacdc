using UnityEngine;
using System;

/// <summary>
/// One entry of a club drop-down menu (join condition, access ...): shows its name, marks the
/// selected one and hands its data to onAction when clicked.
/// </summary>
public class ClubMenuListItemUI : UIBase
{
	public interface IMenuItemData
	{
		string name { get; }
	}

	public class BaseMenuData : IMenuItemData
	{
		public BaseMenuData(int _type, string _name)
		{
			type = _type;
			name = _name;
		}

		public int		type { get; private set; }
		public string	name { get; private set; }
	}

	[SerializeField] UILabel	label_Name;
	[SerializeField] GameObject	go_Select;
	[SerializeField] UIButton	btn_Item;

	public IMenuItemData			data		{ get; private set; }
	public bool						isSelect	{ get; private set; }
	public Action<IMenuItemData>	onAction	{ get; set; }

	// The menu makes its items from the prefab and hands them their data only: each wires its
	// own button.
	void Awake()
	{
		if (btn_Item != null)
			EventDelegate.Set(btn_Item.onClick, OnClick);
	}

	public void Apply(IMenuItemData _data)
	{
		data = _data;
		UIUtil.SetLabel(label_Name, (data != null) ? data.name : string.Empty);
	}

	public void SetSelect(bool select)
	{
		isSelect = select;
		UIUtil.SetActive(go_Select, select);
	}

	public void OnClick()
	{
		if (onAction != null)
			onAction(data);
	}
}

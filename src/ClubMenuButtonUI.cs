using UnityEngine;
using System;

/// <summary>
/// A club screen's menu button: its caption and what a click does come from the data it is given
/// (on the search screen: open club creation, or go to the user's club house).
/// </summary>
public class ClubMenuButtonUI : UIBase
{
	public interface IData
	{
		int		stringID	{ get; }
		Action	onClick		{ get; }
	}

	public class SearchScene : IData
	{
		public SearchScene(int _stringID, Action _onClick)
		{
			stringID = _stringID;
			onClick = _onClick;
		}

		public int		stringID	{ get; private set; }
		public Action	onClick		{ get; private set; }
	}

	[SerializeField] UIButton	button_Menu;
	[SerializeField] UILabel	label_Menu;

	IData data;

	public override void Init()
	{
		if (button_Menu != null)
			EventDelegate.Set(button_Menu.onClick, OnClick);
		base.Init();
	}

	public void Apply(IData _data)
	{
		data = _data;
		UIUtil.SetLabel(label_Menu, (data != null) ? data.stringID : 0);
	}

	public void OnClick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (data != null && data.onClick != null)
			data.onClick();
	}
}

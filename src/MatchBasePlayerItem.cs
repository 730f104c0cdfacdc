using System;
using UnityEngine;
using Match;

/// <summary>
/// 베이스 위의 주자 하나 : 주자가 있으면 보이고, 누르면 (공격 쪽은 도루 켜기/끄기를 바꾸고) 그 주자의
/// 자리를 onClickItem 으로 넘긴다 (도루 또는 견제).
/// </summary>
public class MatchBasePlayerItem : UIBase
{
	[SerializeField] private UIButton button_Base;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UISprite sprite_Steal;

	public Action<E_PLAYER_POSITION> onClickItem;

	public Player player { get; private set; }
	public E_PLAYER_POSITION position { get; private set; }
	public bool isToggle { get; private set; }

	void Awake()
	{
		if (button_Base != null)
			EventDelegate.Add(button_Base.onClick, OnClick);
	}

	public void Apply(Player runner)
	{
		player = runner;
		isToggle = false;
		SetActive(runner != null);
		if (runner == null)
			return;

		position = runner.playerRole;
		UIUtil.SetLabel(label_Name, runner.playerBase.name);
		UIUtil.SetActive(sprite_Steal, false);
	}

	public void OnClick()
	{
		if (player == null)
			return;

		isToggle = !isToggle;
		UIUtil.SetActive(sprite_Steal, isToggle);

		if (onClickItem != null)
			onClickItem(position);
	}
}

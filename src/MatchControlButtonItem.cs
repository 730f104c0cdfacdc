using System;
using UnityEngine;
using Match;

/// <summary>
/// 경기 컨트롤 버튼 하나 (스윙, 번트, 투구...) : 누름/뗌/클릭을 화면이 건 함수로 넘기고,
/// 상태가 바뀔 때마다 onActive 가 이 버튼을 켤지 정한다.
/// </summary>
public class MatchControlButtonItem : UIBase
{
	#region Inspector Variable
	[SerializeField] UIButton button_Control;
	[SerializeField] UILabel label_Text;
	[SerializeField] UISprite sprite_Button;
	#endregion

	#region Property
	public Action onPress { get; set; }
	public Action onRelease { get; set; }
	public Action onClick { get; set; }
	public Action<MatchControlButtonItem, StateType> onActive { get; set; }

	public bool isPressed { get; private set; }
	#endregion

	void Awake()
	{
		// 버튼 한 번 클릭은 누르고 떼고 클릭한 것과 같다.
		if (button_Control != null)
			EventDelegate.Add(button_Control.onClick, OnClickButton);
	}

	#region Function
	public void SetLabel(int stringID)
	{
		if (label_Text != null)
			UIUtil.SetLabel(label_Text, Manage.Utility.GetString(stringID));
	}

	public void SetSprite(string spriteName)
	{
		if (sprite_Button != null)
			UIUtil.SetSprite(sprite_Button, spriteName);
	}

	/// <summary>
	/// 버튼을 누를 수 있게 / 없게 (보이는 것은 그대로)
	/// </summary>
	public void SetEnable(bool enable)
	{
		if (button_Control != null)
			button_Control.isEnabled = enable;
	}

	private void OnClickButton()
	{
		OnPress(true);
		OnPress(false);
		OnClick();
	}

	// NGUI 메시지
	void OnPress(bool pressed)
	{
		if (isPressed == pressed)
			return;

		isPressed = pressed;
		if (pressed)
		{
			if (onPress != null) onPress();
		}
		else
		{
			if (onRelease != null) onRelease();
		}
	}

	void OnClick()
	{
		if (onClick != null) onClick();
	}
	#endregion

	#region IGameStateUI
	public void OnEnter(StateType state)
	{
		if (onActive != null)
			onActive(this, state);
		// 꺼진 버튼은 눌린 채로 남지 않는다 (켜진 채로 상태가 바뀌면 누름이 이어진다 : 투구 모션에서 누른 번트).
		if (!gameObject.activeSelf)
			isPressed = false;
	}

	public void OnUpdate(StateType state)
	{
	}

	public void OnExit(StateType state)
	{
	}
	#endregion
}

using System;
using UnityEngine;
using Match;

/// <summary>
/// 경기 조이스틱 : 입력 영역(widget_Area) 안에서 시작한 터치를 Joystick_N 으로 읽어 화면이 건 함수로 넘기고,
/// 스틱 그림(sprite_Stick)을 중심에서 움직인다. isReleaseReset 이면 손을 뗄 때 스틱이 중심으로 돌아간다.
/// </summary>
public class MatchJoystickUI : UIBase, IGameStateUI
{
	[SerializeField] private UIWidget widget_Area;
	[SerializeField] private UISprite sprite_Stick;
	[SerializeField] private float stickRadius = 60f;

	public Action<Joystick_N.Result> onBeginEvent;
	public Action<Joystick_N.Result> onMoveEvent;
	public Action<Joystick_N.Result> onEndEvent;

	public bool isReleaseReset { get; set; }
	public bool isEnable { get { return joystick.options.isAvailable; } }
	public bool isDraging { get { return joystick.caches.isDragStart; } }

	private Joystick_N joystick = new Joystick_N();

	public override void Init()
	{
		base.Init();

		joystick.onBegin = OnBegin;
		joystick.onMove = OnMove;
		joystick.onEnd = OnEnd;
	}

	public override void Clear()
	{
		joystick.Clear();
		base.Clear();
	}

	/// <summary>
	/// 입력 영역과 중심을 위젯의 화면 위치로 다시 잡는다.
	/// </summary>
	public void Reposition()
	{
		Vector2 center = (widget_Area != null) ? GameUtil.NGUIWorldToScreen(widget_Area.transform.position) : Vector2.zero;
		float w = (widget_Area != null) ? widget_Area.width : stickRadius * 2f;
		float h = (widget_Area != null) ? widget_Area.height : stickRadius * 2f;
		Rect area = new Rect(center.x - w * 0.5f, center.y - h * 0.5f, w, h);

		joystick.Init(area);
		joystick.OnRePotiion(area, center);
	}

	// 매 프레임 (화면의 Update 에서)
	public void Refresh()
	{
		if (!isActive)
			return;
		joystick.OnUpdate();
	}

	public void SetEnable(bool enable)
	{
		joystick.options.isAvailable = enable;
		if (!enable)
			joystick.caches.Reset();
	}

	public void MoveStick(Vector3 delta)
	{
		if (sprite_Stick == null)
			return;
		Vector3 pos = delta;
		if (pos.magnitude > stickRadius)
			pos = pos.normalized * stickRadius;
		sprite_Stick.transform.localPosition = pos;
	}

	private void OnBegin(Joystick_N.Result result)
	{
		if (onBeginEvent != null) onBeginEvent(result);
	}

	private void OnMove(Joystick_N.Result result)
	{
		if (onMoveEvent != null) onMoveEvent(result);
	}

	private void OnEnd(Joystick_N.Result result)
	{
		if (onEndEvent != null) onEndEvent(result);
		if (isReleaseReset)
		{
			MoveStick(Vector3.zero);
			joystick.ResetData();
		}
	}

	#region IGameStateUI
	public void OnEnter(StateType state)
	{
		// 새 상태에서는 스틱이 중심에서 시작한다 (투구 단계마다 화면 위치를 다시 잡는다).
		joystick.caches.Reset();
		MoveStick(Vector3.zero);
		if (state == StateType.PitchAndSteal && isActive)
			Reposition();
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
	#endregion
}

/*
 * Throw-target buttons for the defending side. Each button passes its base to the game interface's
 * OnThrow. On every state entry the panel shows only during Hit, Control and ThrowEnd, and only
 * when the defense team is user-controlled with auto throwing off.
 */
using UnityEngine;
using Match;

/// <summary>
/// 송구 컨트롤 : 타구를 잡은 뒤 던질 곳 (1루, 2루, 3루, 홈, 중계) 버튼. 직접 수비하고 자동 송구가 꺼져 있을 때
/// 타구 처리 동안 보인다.
/// </summary>
public class MatchThrowControlUI : UIBase, IGameStateUI
{
	[SerializeField] private UIButton button_Base1;
	[SerializeField] private UIButton button_Base2;
	[SerializeField] private UIButton button_Base3;
	[SerializeField] private UIButton button_BaseH;
	[SerializeField] private UIButton button_Relay;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	void Awake()
	{
		if (button_Base1 != null) EventDelegate.Add(button_Base1.onClick, () => OnThrow(BaseType.Base_1));
		if (button_Base2 != null) EventDelegate.Add(button_Base2.onClick, () => OnThrow(BaseType.Base_2));
		if (button_Base3 != null) EventDelegate.Add(button_Base3.onClick, () => OnThrow(BaseType.Base_3));
		if (button_BaseH != null) EventDelegate.Add(button_BaseH.onClick, () => OnThrow(BaseType.Base_H));
		// The relay button passes BaseType.Max as its target value.
		if (button_Relay != null) EventDelegate.Add(button_Relay.onClick, () => OnThrow(BaseType.Max));
	}

	public void OnThrow(BaseType baseType)
	{
		gameMgr.gameInterface.OnThrow(baseType);
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		// Every other state hides the panel, whatever the defense settings are.
		bool active = false;
		switch (state)
		{
			case StateType.Hit:
			case StateType.Control:
			case StateType.ThrowEnd:
				active = gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.autoDefThrow;
				break;
		}
		SetActive(active);
	}
}

/*
 * Shows a countdown only during PitcherAdmission. On entry and on every update it passes
 * gameInfo.hrModeStartTime, clamped to at least 0, to the timer item.
 */
using UnityEngine;
using Match;

public class GameHRModeStartUI : UIBase, IGameStateUI
{
	[SerializeField] private ControlTimerUI item_TimerUI;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	
	public void Refresh()
	{
		if (item_TimerUI != null)
			item_TimerUI.Apply(Mathf.Max(0f, gameMgr.gameInfo.hrModeStartTime));
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;

		Refresh();
	}

	public void OnUpdate(StateType state)
	{
		// This refresh runs on every update whether or not the UI is visible.
		Refresh();
	}

	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.PitcherAdmission:
			bActive = true;
			break;
		}
		SetActive(bActive);
	}
}

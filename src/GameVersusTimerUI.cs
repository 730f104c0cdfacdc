/*
 * Countdown for manual network games. It is visible only in PlayerStatusView and PitchAndSteal,
 * refreshes every update with the matching remaining time clamped at zero, and hides itself once
 * the pitch starts.
 */
using UnityEngine;

public class GameVersusTimerUI : UIBase, Match.IGameStateUI
{
	#region VARIABLE
	[SerializeField]	ControlTimerUI item_TimerUI		= null;
	#endregion VARIABLE

	Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}
	
	#region FUNC
	public void Refresh()
	{
		float time = 0f;

		if (gameMgr.GetGameState() == Match.StateType.PlayerStatusView)
		{
			time = Mathf.Max(0, gameMgr.gameInfo.playerStatusTime);		// 투수상태.
		}
		else
		{
			time = Mathf.Max(0, gameMgr.gameInfo.pitchAndStealTime);
		}
		item_TimerUI.Apply(time);

		// Only a visible timer can hide itself here. Once hidden, it stays hidden until OnEnter
		// checks the state again.
		if (isActive)
		{
			SetActive(!gameMgr.gameInfo.isPitchStart);
		}
	}
	#endregion FUNC

	#region PROTOCOL
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (!isActive)
		{
			return;
		}

		Refresh();
	}

	public void OnUpdate(Match.StateType state)
	{
		Refresh();
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;
		switch (state)
		{
		case Match.StateType.PlayerStatusView:		// 투수 정보보기.
		case Match.StateType.PitchAndSteal:			// 피치 & 스틸 (커맨드 버튼) 명령 입력창
			isActive = (gameMgr.isNetworkGame && gameMgr.isManualGame) ? true : false;
			break;
		}
		SetActive(isActive);
	}
	#endregion PROTOCOL
}

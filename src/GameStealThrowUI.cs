using UnityEngine;
using Match;

/// <summary>
/// 도루 저지 송구 : 주자가 도루하면 (투구 중) 앞선 주자의 베이스로 던지는 버튼이 뜬다.
/// </summary>
public class GameStealThrowUI : UIBase, IGameStateUI
{
	[SerializeField] private UIButton button_Throw;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	void Awake()
	{
		if (button_Throw != null)
			EventDelegate.Add(button_Throw.onClick, OnStealThrow);
	}

	public void OnStealThrow()
	{
		SetActive(false);
		gameMgr.gameInterface.OnStealThrow();
	}

	public void OnEnter(StateType state)
	{
		SetActive(false);
	}

	public void OnUpdate(StateType state)
	{
		// 공이 포수에게 가는 동안 도루가 있으면 보인다.
		bool active = (state == StateType.Throw) && gameMgr.gameInfo.isSteal && gameMgr.defenseTeam.isControl;
		if (active != isActive)
			SetActive(active);
	}

	public void OnExit(StateType state) { }
}

using UnityEngine;
using Match;

/// <summary>
/// 견제 횟수 : 네트워크 경기에서 남은 견제 기회를 투구 단계 동안 보여 준다.
/// </summary>
public class GameHoldMessageUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_HoldCount;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void OnEnter(StateType state)
	{
		bool active = (state == StateType.PitchAndSteal || state == StateType.Hold) && gameMgr.isNetworkGame;
		SetActive(active);
		if (active)
			UIUtil.SetLabel(label_HoldCount, gameMgr.gameInfo.holdCount.ToString());
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
}

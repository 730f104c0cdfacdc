using Match;

/// <summary>
/// 홈런 모드 경기 중(투구부터 턴 끝까지)에만 보이는 화면들(타이머, 버닝, 과녁, 버프)의 공통 부분.
/// </summary>
public abstract class GameHRModeStateUI : UIBase, IGameStateUI
{
	protected GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public abstract void OnEnter(StateType state);
	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
		case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.HomeRun:
		case StateType.TurnEnd:
			bActive = gameMgr.isHomerunMode;
			break;
		}
		SetActive(bActive);
	}
}

using UnityEngine;
using Match;

/// <summary>
/// 홈런 모드 남은 시간(초). 투구하는 동안 보인다.
/// </summary>
public class GameHRTimerUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_Time;
	[SerializeField] private UISlider slider_Time;

	private float maxTime = 0f;
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	public override void Init()
	{
		base.Init();
		SetActive(false);
	}

	public void Apply()
	{
		float remain = (hrPlayer != null) ? hrPlayer.remainTime : 0f;
		if (maxTime < remain)
			maxTime = remain;
		UIUtil.SetLabel(label_Time, Mathf.CeilToInt(Mathf.Max(0f, remain)).ToString());
		if (slider_Time != null)
			slider_Time.value = (0f < maxTime) ? Mathf.Clamp01(remain / maxTime) : 0f;
	}

	void Update()
	{
		if (isActive)
			Apply();
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		Apply();
	}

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

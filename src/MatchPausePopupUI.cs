using System;
using UnityEngine;
using Match;

/// <summary>
/// 일시정지 팝업 : 계속하기 (시간을 다시 흐르게), 설정, 선수교체, 경기 나가기.
/// 설정과 선수교체는 화면이 건 함수(onClickConfig, onClickChange)로 넘긴다.
/// </summary>
public class MatchPausePopupUI : UIBase, IGameStateUI
{
	[SerializeField] private UIButton button_Continue;
	[SerializeField] private UIButton button_Config;
	[SerializeField] private UIButton button_Change;
	[SerializeField] private UIButton button_Exit;

	public Action onClickConfig;
	public Action onClickChange;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	void Awake()
	{
		if (button_Continue != null) EventDelegate.Add(button_Continue.onClick, OnClickContinue);
		if (button_Config != null) EventDelegate.Add(button_Config.onClick, OnClickConfig);
		if (button_Change != null) EventDelegate.Add(button_Change.onClick, OnClickChange);
		if (button_Exit != null) EventDelegate.Add(button_Exit.onClick, OnClickExit);
	}

	public override void SetActive(bool active)
	{
		base.SetActive(active);

		// 선수교체는 직접 조작하는 로컬 경기에서만
		if (active && gameMgr != null)
			UIUtil.SetActive(button_Change, gameMgr.isLocalGame && gameMgr.isManualGame);
	}

	/// <summary>
	/// 닫고 경기를 다시 흐르게 한다.
	/// </summary>
	public void Close()
	{
		SetActive(false);
		if (gameMgr != null)
			gameMgr.gameInterface.OnTime(false);
	}

	public override bool Shuts()
	{
		if (!isActive)
			return false;
		Close();
		return true;
	}

	private void OnClickContinue()
	{
		Close();
	}

	private void OnClickConfig()
	{
		if (onClickConfig != null)
			onClickConfig();
	}

	private void OnClickChange()
	{
		if (onClickChange != null)
			onClickChange();
	}

	/// <summary>
	/// 경기 나가기 : 시간은 멈춘 채로 두고 경기를 끝내는 쪽(OnGameExit)에 맡긴다.
	/// </summary>
	private void OnClickExit()
	{
		SetActive(false);
		gameMgr.gameInterface.OnGameExit(Match.Instance.gameMode, gameMgr.curModuleType);
	}

	#region IGameStateUI
	// 상태가 바뀌는 동안은 경기가 흐르고 있으므로 팝업은 닫혀 있다 (일시정지 중에는 상태가 바뀌지 않는다).
	public void OnEnter(StateType state)
	{
		base.SetActive(false);
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
	#endregion
}

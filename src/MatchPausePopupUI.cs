using UnityEngine;

/// <summary>
/// 경기 일시정지 창: 계속하기, 설정 열기, 선수 교체 열기. 계속하면 멈춘 경기를 다시 돌린다.
/// </summary>
public class MatchPausePopupUI : UIBase
{
	[SerializeField] private UIButton button_Resume;
	[SerializeField] private UIButton button_Config;
	[SerializeField] private UIButton button_Change;

	public dgOnUIEvent onClickConfig;
	public dgOnUIEvent onClickChange;

	public override void Init()
	{
		base.Init();
		if (null != button_Resume) EventDelegate.Add(button_Resume.onClick, OnClickResume);
		if (null != button_Config) EventDelegate.Add(button_Config.onClick, OnClickConfig);
		if (null != button_Change) EventDelegate.Add(button_Change.onClick, OnClickChange);
		SetActive(false);
	}

	public override void Clear()
	{
		onClickConfig = null;
		onClickChange = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		if (!isActive)
			return false;
		OnClickResume();
		return true;
	}

	/// <summary>
	/// 창을 닫고 멈췄던 경기를 다시 돌린다.
	/// </summary>
	public void Close()
	{
		SetActive(false);
		Match.GameManager gameMgr = Match.Instance.gameMgr;
		if (null != gameMgr && null != gameMgr.gameInterface)
			gameMgr.gameInterface.OnTime(false, true);
	}

	void OnClickResume()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Close();
	}

	void OnClickConfig()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != onClickConfig)
			onClickConfig();
	}

	void OnClickChange()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != onClickChange)
			onClickChange();
	}
}

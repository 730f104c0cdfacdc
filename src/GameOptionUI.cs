/*
 * Binds six assist toggles and a close button once in Awake. Opening copies the stored settings
 * onto the toggles. Any later toggle change writes all six back to GameSetting and tells the
 * running game. The isApplying flag keeps these two directions apart, so loading values never
 * triggers a save. Entering any game state closes the panel.
 */
using UnityEngine;
using Match;

/// <summary>
/// 경기 중 설정 : 조작 보조 옵션(자동 추적, 자동 릴리즈, 자동 송구, 자동 주루, 자동 수비 시프트, 포수 리드)을
/// 켜고 끈다. 바뀐 값은 GameSetting 에 저장되고 경기(GameInterface.OnAdjustOption)에 바로 알린다.
/// </summary>
public class GameOptionUI : UIBase, IGameStateUI
{
	[SerializeField] private UIToggle toggle_AutoTracking;
	[SerializeField] private UIToggle toggle_AutoRelease;
	[SerializeField] private UIToggle toggle_AutoThrow;
	[SerializeField] private UIToggle toggle_AutoRunning;
	[SerializeField] private UIToggle toggle_AutoDefShift;
	[SerializeField] private UIToggle toggle_CatcherLead;
	[SerializeField] private UIButton button_Close;

	/// <summary>
	/// True only while Apply pushes stored values onto the toggles. OnChangeOption ignores the
	/// onChange events raised during that time.
	/// </summary>
	private bool isApplying;

	void Awake()
	{
		Bind(toggle_AutoTracking);
		Bind(toggle_AutoRelease);
		Bind(toggle_AutoThrow);
		Bind(toggle_AutoRunning);
		Bind(toggle_AutoDefShift);
		Bind(toggle_CatcherLead);
		if (button_Close != null)
			EventDelegate.Add(button_Close.onClick, OnClose);
	}

	public override void Init()
	{
		base.Init();
		SetActive(false);
	}

	private void Bind(UIToggle toggle)
	{
		// Null toggles are skipped, so a prefab may leave some of them unassigned.
		if (toggle != null)
			EventDelegate.Add(toggle.onChange, OnChangeOption);
	}

	public void OnOpen()
	{
		SetActive(true);
		// The toggles are reloaded from the stored settings on every open, so values changed
		// elsewhere show up.
		Apply();
	}

	public void OnClose()
	{
		SetActive(false);
	}

	public override bool Shuts()
	{
		// The back action is consumed only when the panel is open. When the panel is closed this
		// returns false and leaves the action to others.
		if (!isActive)
			return false;
		OnClose();
		return true;
	}

	/// <summary>
	/// 저장된 설정으로 토글을 맞춘다 (이때의 onChange 는 저장하지 않는다).
	/// </summary>
	private void Apply()
	{
		isApplying = true;
		SetToggle(toggle_AutoTracking, GameSetting.IsPlayOptionAutoTracking);
		SetToggle(toggle_AutoRelease, GameSetting.IsPlayOptionAutoRelease);
		SetToggle(toggle_AutoThrow, GameSetting.IsPlayOptionAutoThrow);
		SetToggle(toggle_AutoRunning, GameSetting.IsPlayOptionAutoRunning);
		SetToggle(toggle_AutoDefShift, GameSetting.IsPlayOptionAutoDefShift);
		SetToggle(toggle_CatcherLead, GameSetting.IsPlayOptionCatcherLead);
		isApplying = false;
	}

	private static void SetToggle(UIToggle toggle, bool value)
	{
		if (toggle != null)
			toggle.value = value;
	}

	private void OnChangeOption()
	{
		if (isApplying)
			return;

		// All six toggles are saved on any single change, not only the toggle that fired.
		Save(toggle_AutoTracking, SettingType.PlayOptionAutoTracking);
		Save(toggle_AutoRelease, SettingType.PlayOptionAutoRelease);
		Save(toggle_AutoThrow, SettingType.PlayOptionAutoThrow);
		Save(toggle_AutoRunning, SettingType.PlayOptionAutoRunning);
		Save(toggle_AutoDefShift, SettingType.PlayOptionAutoDefShift);
		Save(toggle_CatcherLead, SettingType.PlayOptionCatcherLead);

		// The game is notified only when a game manager exists.
		if (Match.Instance.gameMgr != null)
			Match.Instance.gameMgr.gameInterface.OnAdjustOption();
	}

	private static void Save(UIToggle toggle, SettingType type)
	{
		if (toggle != null)
			GameSetting.UpdateSetting(type, toggle.value);
	}

	#region IGameStateUI
	// 일시정지 팝업에서만 열리므로, 경기가 다시 흐르면 (상태가 바뀌면) 닫혀 있다.
	public void OnEnter(StateType state)
	{
		base.SetActive(false);
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
	#endregion
}

using UnityEngine;

/// <summary>
/// 경기 중 설정 창: 배경음/효과음 크기, 진동, 자동 수비 이동. 바꾼 값은 GameSetting 에 바로 저장한다.
/// </summary>
public class GameOptionUI : UIBase
{
	[SerializeField] private UISlider slider_BGM;
	[SerializeField] private UISlider slider_Effect;
	[SerializeField] private UIToggle toggle_Vibrate;
	[SerializeField] private UIToggle toggle_AutoTracking;
	[SerializeField] private UIButton button_Close;

	public override void Init()
	{
		base.Init();
		if (null != button_Close) EventDelegate.Add(button_Close.onClick, OnClose);
		SetActive(false);
	}

	public override bool Shuts()
	{
		if (!isActive)
			return false;
		OnClose();
		return true;
	}

	public void OnOpen()
	{
		SetActive(true);
		if (null != slider_BGM) slider_BGM.value = GameSetting.fVolume_BGM;
		if (null != slider_Effect) slider_Effect.value = GameSetting.fVolume_EFFECT;
		if (null != toggle_Vibrate) toggle_Vibrate.value = GameSetting.IsVibrate;
		if (null != toggle_AutoTracking) toggle_AutoTracking.value = GameSetting.IsPlayOptionAutoTracking;
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		if (null != slider_BGM) GameSetting.UpdateSetting(SettingType.Volume_BGM, slider_BGM.value);
		if (null != slider_Effect) GameSetting.UpdateSetting(SettingType.Volume_EFFECT, slider_Effect.value);
		if (null != toggle_Vibrate) GameSetting.UpdateSetting(SettingType.Vivrate, toggle_Vibrate.value);
		if (null != toggle_AutoTracking) GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, toggle_AutoTracking.value);
		SetActive(false);
	}
}

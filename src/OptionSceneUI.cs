/*
 * Drives the settings screen. Four sliders and seven toggles are bound to setting types. A user
 * change is passed to the scene: a slider value from 0..1 is scaled to 0..100 and sent to
 * ChangeVolume, and a toggle value is sent to ChangeSetting. Apply writes the stored GameSetting
 * values back into the controls. While it runs, isApplying is set, so the onChange handlers skip
 * the scene calls. Init must run before scene is used, and scene must be set before any control
 * changes.
 */
using UnityEngine;

/// <summary>
/// 설정 씬의 화면 : 소리 크기 슬라이더(0~1 을 0~100 으로 저장)와 켜고 끄는 설정들, 계정 정보 버튼.
/// 저장된 값으로 맞출 때의 onChange 는 저장하지 않는다.
/// </summary>
public class OptionSceneUI : UIBase
{
	[SerializeField] UISlider slider_BGM;
	[SerializeField] UISlider slider_Effect;
	[SerializeField] UISlider slider_Commentary;
	[SerializeField] UISlider slider_CheerSong;
	[SerializeField] UIToggle toggle_Vibrate;
	[SerializeField] UIToggle toggle_Emoticon;
	[SerializeField] UIToggle toggle_PushAll;
	[SerializeField] UIToggle toggle_PushNight;
	[SerializeField] UIToggle toggle_Shadow;
	[SerializeField] UIToggle toggle_AutoTracking;
	[SerializeField] UIToggle toggle_AutoDefShift;

	public OptionScene scene { get; set; }

	/// <summary>
	/// Set only during Apply; the bound handlers check it so that loading stored values does not
	/// send them back to the scene.
	/// </summary>
	bool isApplying;

	public override void Init()
	{
		base.Init();
		// Controls left unassigned in the inspector are skipped by Bind, so missing widgets are
		// allowed.
		Bind(slider_BGM, SettingType.Volume_BGM);
		Bind(slider_Effect, SettingType.Volume_EFFECT);
		Bind(slider_Commentary, SettingType.Volume_COMMENTARY);
		Bind(slider_CheerSong, SettingType.Volume_CHEERSONG);
		Bind(toggle_Vibrate, SettingType.Vivrate);
		Bind(toggle_Emoticon, SettingType.EmoticonOnOff);
		Bind(toggle_PushAll, SettingType.PushAll);
		Bind(toggle_PushNight, SettingType.PushNight);
		Bind(toggle_Shadow, SettingType.RealTimeShadowDrawing);
		Bind(toggle_AutoTracking, SettingType.PlayOptionAutoTracking);
		Bind(toggle_AutoDefShift, SettingType.PlayOptionAutoDefShift);
	}

	void Bind(UISlider slider, SettingType type)
	{
		if (null != slider)
			EventDelegate.Add(slider.onChange, () => { if (!isApplying) scene.ChangeVolume(type, slider.value * 100f); });
	}

	void Bind(UIToggle toggle, SettingType type)
	{
		if (null != toggle)
			EventDelegate.Add(toggle.onChange, () => { if (!isApplying) scene.ChangeSetting(type, toggle.value); });
	}

	public void Apply()
	{
		// This flag must be set before the first Set and cleared after the last. Otherwise each
		// value written would call back into scene as if the user had changed it.
		isApplying = true;
		Set(slider_BGM, GameSetting.fVolume_BGM);
		Set(slider_Effect, GameSetting.fVolume_EFFECT);
		Set(slider_Commentary, GameSetting.fVolume_COMMENTARY);
		Set(slider_CheerSong, GameSetting.fVolume_CHEERSONG);
		Set(toggle_Vibrate, GameSetting.IsVibrate);
		Set(toggle_Emoticon, GameSetting.IsEmoticonOnOff);
		Set(toggle_PushAll, GameSetting.IsPushAll);
		Set(toggle_PushNight, GameSetting.IsPushNight);
		Set(toggle_Shadow, GameSetting.IsRealTimeShadowDrawing);
		Set(toggle_AutoTracking, GameSetting.IsPlayOptionAutoTracking);
		Set(toggle_AutoDefShift, GameSetting.IsPlayOptionAutoDefShift);
		isApplying = false;
	}

	static void Set(UISlider slider, float volume)
	{
		if (null != slider)
			slider.value = Mathf.Clamp01(volume * 0.01f);
	}

	static void Set(UIToggle toggle, bool value)
	{
		if (null != toggle)
			toggle.value = value;
	}

	public void OnClick_AccountInfo()
	{
		// Both buttons rely on scene having been set.
		scene.OpenAccountInfo();
	}

	public void OnClick_Close()
	{
		scene.OnBack();
	}
}

using UnityEngine;

/// <summary>
/// 설정 씬 : 메인 메뉴 아래 바의 설정이 부른다. GameSetting 에 저장되는 소리 크기(배경음, 효과음, 해설,
/// 응원가), 진동, 이모티콘, 알림, 실시간 그림자와 경기 조작 보조를 바꾸고, 계정 정보 창을 연다.
/// </summary>
public class OptionScene : MonoBehaviour, IScene
{
	public OptionSceneUI sceneUI { get; private set; }

	void Start()
	{
		AppScene.Push(this);
	}

	void OnDestroy()
	{
		if (null != sceneUI)
		{
			UIBase.DestroyUI(sceneUI);
			sceneUI = null;
		}
		MainUI.CleanUIs();
	}

	public bool OnBack()
	{
		// 계정 정보 창이 열려 있으면 그것부터 닫는다
		AccountInfoPopup popup = MainUI.GetUI<AccountInfoPopup>(UI.MessageLogoBox);
		if (null != popup && popup.isActive && popup.Shuts())
			return true;

		AppSound.PlayUISound(UIEffectSound.Cancel);
		return AppScene.BackOrMainMenu();
	}

	public bool OnMove(int subScene)
	{
		if (null == sceneUI)
		{
			GameSetting.LoadSetting();
			sceneUI = UIBase.MakeUI<OptionSceneUI>(gameObject, new UIResc("Option/OptionSceneUI"));
			sceneUI.scene = this;
			MainTopUI.Active(false);
		}
		sceneUI.Apply();
		return true;
	}

	/// <summary>
	/// 소리 크기(0~100)를 저장하고 바로 들리는 소리에 입힌다.
	/// </summary>
	public void ChangeVolume(SettingType type, float volume)
	{
		GameSetting.UpdateSetting(type, Mathf.Clamp(volume, 0f, 100f));
		AppSound.ApplySound();
	}

	public void ChangeSetting(SettingType type, bool value)
	{
		GameSetting.UpdateSetting(type, value);
	}

	public void OpenAccountInfo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		AccountInfoPopup.Open();
	}
}

/*
 * Owns the app's BGM and UI-sound managers through a singleton and exposes static calls to play,
 * stop and set volume. Initialize sets both managers up on a root object, registers a GameSoundBGM
 * bridge with Match.GameSound so match code reaches these BGM calls, and applies the stored
 * volumes. Destroy removes the bridge, destroys the managers in the reverse order and clears the
 * local sound list. Sound data lookups try SoundListTBL first and fall back to that local list.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

public class AppSound : Singleton<AppSound>
{
	// Sound List	
	private SoundList lstSound		= new SoundList("AppSoundTBL", false);
	// BGM Manager
	private UIBGMManager uiBGMMgr	= new UIBGMManager();
	// UI Sound Manager
	private UISoundManager uiSoundMgr= new UISoundManager();

	// Function
	public static bool Initialize(GameObject goRoot)
	{
		// The BGM manager is initialized before the UI sound manager, and both exist before
		// ApplySound sets their volumes below.
		Singleton<AppSound>.Inst.uiBGMMgr.Initialize(goRoot);
		Singleton<AppSound>.Inst.uiSoundMgr.Initialize(goRoot);

		// 사운드 클래스 지정
		Match.GameSound.RegisterBGMSound(new GameSoundBGM());
		// Apply Sound
		AppSound.ApplySound();

		return true;
	}

	public static void Destroy()
	{
		// 사운드 클래스 지우기
		Match.GameSound.RemoveBGMSound();

		// Destroy goes in the reverse order of Initialize.
		Singleton<AppSound>.Inst.uiSoundMgr.Destroy();
		Singleton<AppSound>.Inst.uiBGMMgr.Destroy();

		// 저장된 사운드 리스트 지우기
		Singleton<AppSound>.Inst.lstSound.Clear();
	}

	// Get
	public static SoundData GetSound(SoundGroupType groupType, int playType)
	{
		SoundData ret = SoundListTBL.GetSound(groupType, playType);
		// Only a null result triggers the fallback to the local list.
		if (ret == null)
		{
			ret = Singleton<AppSound>.Inst.lstSound.GetSound(groupType, playType);
		}
		return ret;
	}

	// Bgm Function
	public static void PlayRandomBGM()
	{
		// 실행중인 배경음악이 있는지 확인
		bool isPlaying = false;
		// Only BGMSoundType values cast from 1 and 2 are checked. If either is playing, nothing
		// changes.
		for (int i = 1; i < 3; ++i)
		{
			if (Singleton<AppSound>.Inst.uiBGMMgr.IsPlaying((BGMSoundType)i))
			{
				isPlaying = true;
				break;
			}
		}
		// 실행중인 배경음악이 없다면 스타트 재생
		if (isPlaying == false)
		{
			// Stopping first clears any BGM of a type the loop did not check before a random track
			// starts.
			Singleton<AppSound>.Inst.uiBGMMgr.StopBGM();
			Singleton<AppSound>.Inst.uiBGMMgr.PlayRandom();
		}
	}

	public static void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
	{
		Singleton<AppSound>.Inst.uiBGMMgr.Play(eType, forcePlay, fadeTime, delayTime);
	}

	public static void StopBGMSound()
	{
		Singleton<AppSound>.Inst.uiBGMMgr.StopBGM();
	}

	public static void StopBGMSound(BGMSoundType eType, float fadeTime = 0.0f)
	{
		Singleton<AppSound>.Inst.uiBGMMgr.Stop(eType, fadeTime);
	}

	public static void ApplyBGMVolume(float value)
	{
		Singleton<AppSound>.Inst.uiBGMMgr.SetVolume(value);
	}

	public static void ApplyBGMVolume()
	{
		// The volume is the group's table value times the user setting times 0.01. For example, a
		// group value of 1.0 and a setting of 80 give 1.0 × 80 × 0.01 = 0.8.
		AppSound.ApplyBGMVolume(SoundGroupTBL.GetData(SoundGroupType.BGM)*GameSetting.fVolume_BGM*0.01f);
	}

	// UI Functuion
	public static void PlayUISound(UIEffectSound type, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
	{
		Singleton<AppSound>.Inst.uiSoundMgr.Play(type, forcePlay, fadeTime, delayTime);
	}

	public static void PlayUISound(UIEffectSound type, float volume, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
	{
		Singleton<AppSound>.Inst.uiSoundMgr.Play(type, volume, forcePlay, fadeTime, delayTime);
	}

	public static void StopUISound(UIEffectSound type, float fadeTime = 0.0f)
	{
		Singleton<AppSound>.Inst.uiSoundMgr.Stop(type, fadeTime);
	}

	// ApplyUIVolume
	public static void ApplyUIVolume(float value)
	{
		Singleton<AppSound>.Inst.uiSoundMgr.SetVolume(value);
	}

	public static void ApplyUIVolume()
	{
		// Uses the same formula as the BGM volume, with the Effect group and the effect setting.
		AppSound.ApplyUIVolume(SoundGroupTBL.GetData(SoundGroupType.Effect)*GameSetting.fVolume_EFFECT*0.01f);
	}

	/////////////////////
	// Apply Function
	public static void ApplySound()
	{
		// BGM
		AppSound.ApplyBGMVolume(SoundGroupTBL.GetData(SoundGroupType.BGM)*GameSetting.fVolume_BGM*0.01f);
		// UI
		AppSound.ApplyUIVolume(SoundGroupTBL.GetData(SoundGroupType.Effect)*GameSetting.fVolume_EFFECT*0.01f);
	}
}

namespace Match
{
	/// <summary>
	/// Forwards each call unchanged to the matching AppSound static, so match code never touches
	/// the managers directly.
	/// </summary>
	public class GameSoundBGM : ISoundBGM
	{
		public void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
		{
			AppSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
		}

		public void StopBGMSound(BGMSoundType eType, float fadeTime = 0.0f)
		{
			AppSound.StopBGMSound(eType, fadeTime);
		}
		
		public void StopBGMSound()
		{
			AppSound.StopBGMSound();
		}
	}
}

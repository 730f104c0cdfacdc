/*
 * Config keeps process-wide static settings, and each one changes only through its On* setter,
 * which logs the old and new value before storing it. GameSetting copies user preferences from
 * PlayerPrefs into static fields. Every UpdateSetting overload writes one key named by
 * SettingType.ToString() and then reruns LoadSetting. LoadSetting copies each stored key into its
 * field and leaves the compiled default wherever no key exists. On first run it also works out and
 * stores both language settings, and it then applies the frame rate and keeps the screen awake.
 */
using UnityEngine;

using Match;

/*
 * CONFIG
 * */

public static class Config
{
	public enum ProjectType
	{
		NON, CYVERA, SYVIZO, NPB, CPBL,
	}

	/// <summary>
	/// Starts as NON, so every is* flag is false until OnProjectType runs. LoadSetting reads
	/// project when it picks a default name language, so set the project before the first
	/// LoadSetting call for that fallback to take effect.
	/// </summary>
	public static ProjectType project { get; private set; } = ProjectType.NON;

	public static bool isCYVERA { get { return (project == ProjectType.CYVERA) ? true : false; } }
	public static bool isSYVIZO { get { return (project == ProjectType.SYVIZO) ? true : false; } }
	public static bool isNPB { get { return (project == ProjectType.NPB) ? true : false; } }
	public static bool isCPBL { get { return (project == ProjectType.CPBL) ? true : false; } }

	/// <summary>
	/// Static initializers run in textual order, so dataPath is set before assetBundleDir is
	/// combined from it. OnDataPath recomputes both so they stay in step.
	/// </summary>
	public static string dataPath { get; private set; } = Application.persistentDataPath;
	public static string assetBundleDir { get; private set; } = System.IO.Path.Combine(dataPath, "AssetBundle");

	public static bool isSecurity { get; private set; } = false;
	public static bool isPatchMode { get; private set; } = false;
	public static bool isWithoutDH { get; private set; } = false;

	/// <summary>
	/// Defaults to 12 and changes only through OnGameMaxInning, which accepts any int without a
	/// range check.
	/// </summary>
	public static int gameMaxInning { get; private set; } = 12;

	public static void OnProjectType(ProjectType type)
	{
		LOG("ProjectType : '{0}' > '{1}'", project, type);
		project = type;
	}

	public static void OnDataPath(string path)
	{
		LOG("DataPath : '{0}' > '{1}'", dataPath, path);
		dataPath = path;
		assetBundleDir = System.IO.Path.Combine(dataPath, "AssetBundle");
	}

	public static void OnSecurity(bool value)
	{
		LOG("Security : {0} > {1}", isSecurity, value);
		isSecurity = value;
	}

	public static void OnPatchMode(bool value)
	{
		LOG("PatchMode : {0} > {1}", isPatchMode, value);
		isPatchMode = value;
	}

	public static void OnWithoutDH(bool value)
	{
		LOG("WithoutDH : {0} > {1}", isWithoutDH, value);
		isWithoutDH = value;
	}

	public static void OnGameMaxInning(int value)
	{
		LOG("GameMaxInning : {0} > {1}", gameMaxInning, value);
		gameMaxInning = value;
	}

	/// <summary>
	/// The caller's format is inserted as an argument, and string.Format does not parse inserted
	/// text again. Its {0} and {1} placeholders therefore survive for Debug.LogFormat, e.g.
	/// "[CONFIG] Security : {0} &gt; {1}".
	/// </summary>
	static void LOG(string format, params object[] args)
	{
		format = string.Format("[CONFIG] {0}", format);
		Debug.LogFormat(format, args);
	}
};

public class GameSetting
{
	public enum FRAME
	{
		HIGH = 60,
		MIDDLE = 50,
		LOW = 30
	}
	/// <summary>
	/// Starts at FRAME.HIGH (60). LoadSetting replaces it with any stored FrameRate int, not only
	/// the FRAME values, and passes it to Application.targetFrameRate.
	/// </summary>
	public static int framerate = (int)FRAME.HIGH;

	public enum VOLUME
	{
		BGM,
		EFFECT,
		COMMENTARY,
		CHEERSONG,
		MAX
	}

	public enum LANGUAGE
	{
		KOR, ENG, JPN, CHI, SPA, MAX
	}

	public static GrapicQuality gQuality;
	public static int simulGameSpeed;
	/// <summary>
	/// Language starts at the enum default KOR (0) and Name_Language at ENG. LoadSetting overwrites
	/// both on every call, either from PlayerPrefs or from the device language.
	/// </summary>
	public static LANGUAGE Name_Language = LANGUAGE.ENG;
	public static int failTutorialCount;
	public static LANGUAGE Language;
	public static bool IsRealTimeShadowDrawing = true;
	public static bool IsVibrate = true;
	public static bool IsPlayOptionCatcherLead;
	public static bool IsPlayOptionAutoTracking = true;
	public static bool IsPlayOptionAutoDefShift = true;
    public static bool IsPlayOptionAutoRelease;
    public static bool IsPlayOptionAutoThrow;
    public static bool IsPlayOptionAutoRunning;
	public static bool IsAutoPlaying;
	public static bool IsFirstExec = true;
	public static bool IsEmoticonOnOff = true;
	public static bool IsPushAll = true;
	public static bool IsPushNight = false;
	public static bool IsPushNotify = true;
	public static int IsPushGame = 0;
	/// <summary>
	/// Volumes default to 1. fVolume_UI has no key of its own and takes the Volume_EFFECT value in
	/// LoadSetting.
	/// </summary>
	public static float fVolume_BGM = 1;
	public static float fVolume_EFFECT = 1;
	public static float fVolume_COMMENTARY = 1;
	public static float fVolume_CHEERSONG = 1;
	public static float fVolume_UI = 1;

	public enum GrapicQuality
	{
		High = 0,
		Middle,
		Low,
		total
	}

	/// <summary>
	/// Each overload stores under the SettingType name and then reloads everything. A single change
	/// therefore refreshes every static field and re-applies the frame rate and sleep timeout.
	/// </summary>
	public static void UpdateSetting(SettingType t, int nValue)
	{
		PlayerPrefs.SetInt(t.ToString(), nValue);
		LoadSetting();
	}

	public static void UpdateSetting(SettingType t, float fValue)
	{
		PlayerPrefs.SetFloat(t.ToString(), fValue);
		LoadSetting();
	}

	/// <summary>
	/// Bools are stored as int 1 or 0, and FindSettingBool reads any nonzero int as true.
	/// </summary>
	public static void UpdateSetting(SettingType t, bool bActive)
	{
		PlayerPrefs.SetInt(t.ToString(), bActive ? 1 : 0);
		LoadSetting();
	}

	/// <summary>
	/// LoadSetting reads no string key back, so this stores the value without changing any field
	/// here.
	/// </summary>
	public static void UpdateSetting(SettingType t, string strValue)
	{
		PlayerPrefs.SetString(t.ToString(), strValue);
		LoadSetting();
	}

    /// <summary>
    /// Each block overwrites its field only when the key exists, so fields keep their initializers
    /// until a value is first stored.
    /// </summary>
    public static void LoadSetting()
    {
        bool nValue = false;
        if (FindSettingBool(SettingType.PlayOptionAutoTracking, out nValue))
        {
            IsPlayOptionAutoTracking = nValue;
        }

        if (FindSettingBool(SettingType.PlayOptionCatcherLead, out nValue))
        {
            IsPlayOptionCatcherLead = nValue;
        }

        if (FindSettingBool(SettingType.PlayOptionAutoRelease, out nValue))
        {
            IsPlayOptionAutoRelease = nValue;
        }

        if (FindSettingBool(SettingType.PlayOptionAutoThrow, out nValue))
        {
            IsPlayOptionAutoThrow = nValue;
        }

        if (FindSettingBool(SettingType.PlayOptionAutoRunning, out nValue))
        {
            IsPlayOptionAutoRunning = nValue;
        }

		if (FindSettingBool(SettingType.PlayOptionAutoDefShift, out nValue))
		{
			IsPlayOptionAutoDefShift = nValue;
		}

		if (FindSettingBool(SettingType.RealTimeShadowDrawing, out nValue))
		{
			IsRealTimeShadowDrawing = nValue;
		}

		if (FindSettingBool(SettingType.Vivrate, out nValue))
		{
			IsVibrate = nValue;
		}

		if (FindSettingBool(SettingType.FirstStart, out nValue))
		{
			IsFirstExec = nValue;
		}

		if (FindSettingBool(SettingType.EmoticonOnOff, out nValue))
		{
			IsEmoticonOnOff = nValue;
		}
		
		if( FindSettingBool( SettingType.PushAll, out nValue ) )
        {
			IsPushAll = nValue;
        }

		if (FindSettingBool(SettingType.PushNight, out nValue))
		{
			IsPushNight = nValue;
		}

		if (FindSettingBool(SettingType.PushNotify, out nValue))
		{
			IsPushNotify = nValue;
		}

		int tmpValue = 0;
		if (FindSettingInt(SettingType.PushGame, out tmpValue))
		{
			IsPushGame = tmpValue;
		}

		// The stored int is cast without a range check, so a value outside High..Low stays as an
		// unnamed GrapicQuality.
		if (FindSettingInt(SettingType.GrapicQuility, out tmpValue))
		{
			gQuality = (GrapicQuality)tmpValue;
		}

		if (FindSettingInt(SettingType.SimulGameSpeed, out tmpValue))
		{
			simulGameSpeed = tmpValue;
		}

		if (FindSettingInt(SettingType.FrameRate, out tmpValue))
		{
			framerate = tmpValue;
		}

		if (FindSettingInt(SettingType.FailTutorialCount, out tmpValue))
		{
			failTutorialCount = tmpValue;
		}

		// With no Language key, the device language picks a default, which is stored at once. That
		// UpdateSetting call re-enters LoadSetting, which may likewise store NameLanguage. Each
		// nested pass finds the key just written, so the recursion ends. Example: a Spanish device
		// gets SPA saved, and later loads read SPA back.
		if (FindSettingInt(SettingType.Language, out tmpValue))
		{
			Language = (LANGUAGE)tmpValue;
		}
		else
		{
			// All three Chinese variants map to CHI, and any unlisted language, English included,
			// falls to ENG.
			switch (BuildConfig.FindLanagage())
			{
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					Language = LANGUAGE.CHI;
					break;
				case SystemLanguage.Japanese:
					Language = LANGUAGE.JPN;
					break;
				case SystemLanguage.Korean:
					Language = LANGUAGE.KOR;
					break;
				case SystemLanguage.Spanish:
					Language = LANGUAGE.SPA;
					break;
				default:
					Language = LANGUAGE.ENG;
					break;
			}
			UpdateSetting(SettingType.Language, (int)Language);
		}

		if (FindSettingInt(SettingType.NameLanguage, out tmpValue))
		{
			Name_Language = (LANGUAGE)tmpValue;
		}
		else
		{
			// Name language maps only Japanese, Korean and English directly; other device
			// languages fall back by league edition, so SYVIZO gives KOR, CPBL gives CHI, and
			// anything else gives ENG.
			switch (BuildConfig.FindLanagage())
			{
				case SystemLanguage.Japanese:
					Name_Language = LANGUAGE.JPN;
					break;
				case SystemLanguage.Korean:
					Name_Language = LANGUAGE.KOR;
					break;
				case SystemLanguage.English:
					Name_Language = LANGUAGE.ENG;
					break;
				default:
					if (Config.project == Config.ProjectType.SYVIZO)
						Name_Language = LANGUAGE.KOR;
					else if (Config.project == Config.ProjectType.CPBL)
						Name_Language = LANGUAGE.CHI;
					else Name_Language = LANGUAGE.ENG;
					break;
			}
			// Stored like Language, so later loads take the saved value instead of recomputing it
			// from the device and project.
			UpdateSetting(SettingType.NameLanguage, (int)Name_Language);
		}

		float tmpVolume = 0.0f;

		if (FindSettingFloat(SettingType.Volume_BGM, out tmpVolume))
		{
			fVolume_BGM = tmpVolume;
		}

		if (FindSettingFloat(SettingType.Volume_EFFECT, out tmpVolume))
		{
			fVolume_EFFECT = tmpVolume;
			fVolume_UI = tmpVolume;
		}

		if (FindSettingFloat(SettingType.Volume_COMMENTARY, out tmpVolume))
		{
			fVolume_COMMENTARY = tmpVolume;
		}

		if (FindSettingFloat(SettingType.Volume_CHEERSONG, out tmpVolume))
		{
			fVolume_CHEERSONG = tmpVolume;
		}

		// Runs at the end of every load, so each UpdateSetting call also resets the target frame
		// rate and keeps the screen from sleeping.
		Application.targetFrameRate = framerate;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Returns whether the key exists, and bRet is false when it doesn't, so test the return value.
	/// Any nonzero stored int reads as true; e.g. 2 gives true.
	/// </summary>
	public static bool FindSettingBool(SettingType type, out bool bRet)
	{
		bRet = false;
		if (PlayerPrefs.HasKey(type.ToString()))
		{
			bRet = (PlayerPrefs.GetInt(type.ToString()) == 0) ? false : true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Like FindSettingBool, nRet is 0 and the result is false when the key is missing.
	/// </summary>
	public static bool FindSettingInt(SettingType type, out int nRet)
	{
		nRet = 0;
		if (PlayerPrefs.HasKey(type.ToString()))
		{
			nRet = PlayerPrefs.GetInt(type.ToString());
			return true;
		}
		return false;
	}

	public static bool FindSettingFloat(SettingType type, out float fRet)
	{
		fRet = 0.0f;
		if (PlayerPrefs.HasKey(type.ToString()))
		{
			fRet = PlayerPrefs.GetFloat(type.ToString());
			return true;
		}
		return false;
	}

	/// <summary>
	/// strRet is null, not empty, when the key is missing.
	/// </summary>
	public static bool FindSettingStromg(SettingType type, out string strRet)
	{
		strRet = null;
		if (PlayerPrefs.HasKey(type.ToString()))
		{
			strRet = PlayerPrefs.GetString(type.ToString());
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does nothing while IsVibrate is false; otherwise it logs a warning and calls
	/// Handheld.Vibrate.
	/// </summary>
	public static void PlayVibrate()
	{
		if (false == IsVibrate) return;

		Debug.LogWarning(" ===================Vibrate is Play !!");

		Handheld.Vibrate();
	}
}

/// <summary>
/// Mutable static path strings. g_PathStadium takes two format arguments and
/// g_PathTextureStadiumOnly takes one, so both need string.Format before use.
/// </summary>
public static class ResourcePathConfig
{
	public static string g_AniCtrlDefender       = "Animator/PlayerCommon/Defence/Animator_DEF";
	public static string g_AniCtrlAttackerL      = "Animator/PlayerCommon/Attack/Animator_Attacker_L2";
	public static string g_AniCtrlAttackerR      = "Animator/PlayerCommon/Attack/Animator_Attacker_R2";
	public static string g_AniCtrlJudge          = "Animator/PlayerCommon/Judge/Animator_Judge";
	public static string g_AniCtrlJudgeCH        = "Animator/PlayerCommon/Judge/Animator_Judge_CH";
	public static string g_AnimatorLayerDefender = "DEFENCE_LAYER";

	public static string g_PlayerBaseModelPath  	= "Player/Common/PlayerCommon";
    public static string g_PlayerLowModelPath       = "Player/Common/Player_Low";
	public static string g_JudgeAModelPath      	= "Player/Common/Judgment_A_";
	public static string g_JudgeBModelPath          = "Player/Common/Judgment_B_";

	public static string g_PathAnimatorSpecial 	= "Animator/PlayerSpecial/";
	public static string g_PathPlayerMeshItem 	= "Player/Item/";
	public static string g_PathPlayerMaterial 	= "Player/Materials/";
	public static string g_PathPlayerTextureBackName = "Player/Texture/BackName/";
	public static string g_PathPlayerTextureBackNumber = "Player/Texture/BackNumber/";
	public static string g_PathPlayerTextureFace = "Player/Texture/Face/";
	public static string g_PathPlayerTextureParts = "Player/Texture/Parts/";
	public static string g_PathPlayerTextureTeam = "Player/Texture/Team/";
	public static string g_PathPlayerNormalFace = "Player/Texture/Face/";
	public static string g_PathPlayerNormalParts = "Player/Texture/Parts/";
	public static string g_PathPlayerNormalTeam = "Player/Texture/Team/00_normal/";

	public static string g_PathStadiumCommon = "Stadium/A_Common/";
	public static string g_PathStadium = "Stadium/{0}/Texture/{1}/";

	public static string g_PathLoadingTexture = "Texture/Loading/";	
	public static string g_PathEmblumTexture = "Texture/Emblem/";
	public static string g_PathIconTexture = "Texture/Icon/";
	public static string g_PathPlayerPhotoTexture = "Texture/PlayerPhoto/";
    public static string g_PathTextureStadium = "Texture/Stadium/";

    public static string g_PathTextureStadiumOnly = "{0}/Texture/";

    public static string g_PathPlayerEff_Run_L = "Effect/Eff_Dust_Run_L";
	public static string g_PathPlayerEff_Run_R = "Effect/Eff_Dust_Run_R";
	public static string g_PathPlayerEff_Sliding = "Effect/Eff_Sliding";

	public static string g_Eff_Hit_Low = "Effect/Eff_Hit_Low_3D";
	public static string g_Eff_Hit_Normal = "Effect/Eff_Hit_Normal_3D";
	public static string g_Eff_Hit_Critical = "Effect/Eff_Hit_Critical_3D";
	public static string g_Eff_Hit_Critical_UI = "Effect/Eff_Hit_Critical_UI";

	public static string g_Eff_PitchPowderL = "Effect/Eff_powder_01";
	public static string g_Eff_PitchPowderR = "Effect/Eff_powder_02";
	
	public static string g_Eff_HomeRun = "Effect/Eff_Ingame_HomeRun";
	public static string g_Eff_CollisionTarget = "Effect/Eff_B_HR_POI";

	public static string g_Eff_SetItemTexture = "Player/Texture/Parts/setitem/";

	public static string g_PathPlayerCommon = "Player/Common";
}

using UnityEngine;

public static class BuildConfig
{
	/// <summary>
	/// Android maps to GooglePlay, iPhone to AppStore, and anything else, including the editor, to
	/// None.
	/// </summary>
	public static BuildMarket buildMarket
	{
		get
		{
			BuildMarket result;
			if (UnityEngine.Application.platform == RuntimePlatform.Android)
			{
				result = BuildMarket.GooglePlay;
			}
			else
			{
				if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
				{
					result = BuildMarket.AppStore;
				}
				else
				{
					result = BuildMarket.None;
				}
			}
			return result;
		}
	}

	public static string VersionName
	{
		get
		{
			return UnityEngine.Application.version;
		}
	}

	/// <summary>
	/// CYVERA follows the device language and wins if both flags are set; CPBL is fixed to Chinese,
	/// otherwise Korean.
	/// </summary>
	public static SystemLanguage FindLanagage()
	{
		SystemLanguage result;
		if (Config.isCYVERA)
		{
			result = UnityEngine.Application.systemLanguage;
		}
		else
		{
			bool isCPBL = Config.isCPBL;
			if (isCPBL)
			{
				result = SystemLanguage.Chinese;
			}
			else
			{
				result = SystemLanguage.Korean;
			}
		}
		return result;
	}
}

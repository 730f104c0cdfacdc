/*
 * Looks up display strings by ID and country index, trying StringTBL first and falling back to the
 * AppStringTBL list held by the singleton. Initialize clears and reloads that list and returns
 * false if loading fails, while Destroy only clears it.
 */
using UnityEngine;

public class AppString : Singleton<AppString>
{
	// String List
	private	StringList lstString = new StringList("AppStringTBL", false);

	// Function
	public static bool Initialize()
	{
		Singleton<AppString>.Inst.lstString.Clear();

		if (Singleton<AppString>.Inst.lstString.Load("AppStringTBL", true) == false)
		{
			Debug.LogError("[TBL] AppStringTBL load failed!");
			return false;
		}

		Debug.LogFormat("[TBL] Table load complete! : {0}", Singleton<AppString>.Inst.lstString);
		return true;
	}

	public static void Destroy()
	{
		Singleton<AppString>.Inst.lstString.Clear();
	}

	// String 반환
	public static string GetString(int stringID, int contryType = 0)
	{
		// TBL로 부터 String을 구하고 없다면 List에서 구한다
		string strRet = StringTBL.GetString(stringID, contryType);
		// An empty result counts as missing too, so a blank table entry also falls through to the
		// list.
		if (string.IsNullOrEmpty(strRet) == true)
		{
			strRet = Singleton<AppString>.Inst.lstString.GetString(stringID, contryType);
		}
		return strRet;
	}

	/// <summary>
	/// Unlike GetString, this has no fallback list, so a missing entry comes back as whatever
	/// StringPlayerTBL returns.
	/// </summary>
	public static string GetPlayerString(int stringID, int contryType = 0)
	{
		string strRet = StringPlayerTBL.GetString(stringID, contryType);

		return strRet;
	}
}

using UnityEngine;

/// <summary>
/// The app's shared data: Initialize loads the tables and the strings once (before any screen
/// reads them); Update runs each frame from g_AppManager.
/// </summary>
public static class AppData
{
	public static bool isInitialized { get; private set; }

	public static bool Initialize()
	{
		if (isInitialized)
			return true;

		// 테이블
		AppTables.Initialize();
		// 스트링
		AppString.Initialize();

		isInitialized = AppTables.isValid;
		if (!isInitialized)
			Debug.LogError("[APP] AppData initialize failed!");
		else
		{
			// 시즌 매니저: 게임 모드 로비가 시즌 진행 정보(lobbyInfo)를 시즌 씬보다 먼저 읽는다
			Singleton<SeasonManager>.Inst.Initialize();
			Singleton<SeasonManager>.Inst.RegLoad();
		}
		return isInitialized;
	}

	public static void Destroy()
	{
		AppString.Destroy();
		AppTables.Destroy();
		isInitialized = false;
	}

	/// <summary>
	/// g_AppManager's frame call. None of the shared data changes with time (timers compare with
	/// the clock when read), so there is nothing to advance.
	/// </summary>
	public static void Update()
	{
	}
}

using UnityEngine;

/// <summary>
/// The top UI manager: one slot for each value of UI, under a root object that lives across
/// scenes. A scene opens its screen with ActiveUI and calls CleanUIs when it goes.
/// </summary>
public class MainUI : UIManager
{
	static MainUI s_main;

	public static MainUI main
	{
		get
		{
			if (s_main == null)
			{
				GameObject go = new GameObject("MainUI");
				Object.DontDestroyOnLoad(go);
				// UI 를 그리는 카메라 (uiCamera) : NGUI 의 UI 카메라처럼 직교 투영 (화면 점과 UI 좌표가 깊이 없이 오간다)
				new GameObject("Camera", typeof(Camera)).transform.parent = go.transform;
				go.GetComponentInChildren<Camera>().orthographic = true;
				s_main = go.AddComponent<MainUI>();
				s_main.Init();
			}
			return s_main;
		}
	}

	public override void Init()
	{
		NewBases((int)UI.Max);
		base.Init();
	}

	void OnDestroy()
	{
		if (s_main == this) s_main = null;
	}

	public static T ActiveUI<T>(UI ui, UIResc resc, bool active = true, bool isDontClean = false) where T : UIBase
	{
		return main.Active<T>((int)ui, resc, null, active, isDontClean);
	}

	public static T GetUI<T>(UI ui) where T : UIBase
	{
		return (s_main != null) ? s_main.Get<T>((int)ui) : null;
	}

	public static T InactiveUI<T>(UI ui) where T : UIBase
	{
		return (s_main != null) ? s_main.Inactive<T>((int)ui) : null;
	}

	public static bool IsActiveUI(UI ui)
	{
		return s_main != null && s_main.IsActive((int)ui);
	}

	/// <summary>
	/// Removes every UI except those opened with isDontClean (a scene change).
	/// </summary>
	public static void CleanUIs()
	{
		if (s_main != null)
			s_main.InactiveAll(false);
	}

	/// <summary>
	/// Back key: the topmost open UI that closes itself takes it.
	/// </summary>
	public static bool OnBack()
	{
		return s_main != null && s_main.Shuts();
	}
}

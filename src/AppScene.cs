using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The app's scene flow. Load starts a scene (its Unity scene is named after its SceneType) with a
/// sub scene number; the scene's root script calls Push when it starts. Change records a move to
/// another sub scene, and Back returns to the previous sub scene or scene. isReset forgets the
/// way back (a return to the main menu after an error, for example).
/// </summary>
public class AppScene : Singleton<AppScene>
{
	struct History
	{
		public SceneType sceneType;
		public int subSceneType;
	}

	List<History> lstHistory = new List<History>();
	IScene currScene;
	SceneType currSceneType = SceneType.None;
	SceneType loadSceneType = SceneType.None;
	bool isSubSceneEntered = false;
	bool isMoving = false;

	public static IScene scene { get { return Inst.currScene; } }
	public static SceneType sceneType { get { return Inst.currSceneType; } }
	public static int historyCount { get { return Inst.lstHistory.Count; } }

	/// <summary>
	/// The sub scene the current scene shows (or is asked to show when it starts).
	/// </summary>
	public int subSceneType { get; private set; }

	public void ChangeSubSceneType(int subScene)
	{
		subSceneType = subScene;
	}

	public static void Load(SceneType type)
	{
		Load(type, 0, false);
	}

	public static void Load(SceneType type, bool isReset)
	{
		Load(type, 0, isReset);
	}

	public static void Load(SceneType type, int subScene, bool isReset = false)
	{
		AppScene app = Inst;
		if (isReset)
			app.lstHistory.Clear();
		else if (app.currSceneType != SceneType.None && app.currSceneType != SceneType.BreakScene)
			app.AddHistory(app.currSceneType, app.subSceneType);

		app.StartScene(type, subScene);
	}

	/// <summary>
	/// Called by a scene's root script when it starts: it becomes the current scene and is moved
	/// to the sub scene it was loaded for.
	/// </summary>
	public static void Push(IScene obj)
	{
		AppScene app = Inst;
		app.currScene = obj;

		SceneType type;
		if (obj != null && Enum.TryParse(obj.GetType().Name, out type))
			app.currSceneType = type;
		else if (app.loadSceneType != SceneType.None)
			app.currSceneType = app.loadSceneType;
		app.loadSceneType = SceneType.None;
		app.isSubSceneEntered = false;

		Debug.LogFormat("[SCENE] {0} ({1})", app.currSceneType, app.subSceneType);
		if (obj != null)
			obj.OnMove(app.subSceneType);
	}

	/// <summary>
	/// A sub scene of the current scene has been entered. The first one a scene enters is where it
	/// starts; each later one can be left again with Back. Entering the sub scene that the last step
	/// came from is that step's way back (a sub screen's own back to its lobby), not a new step.
	/// </summary>
	public static void Change(int subScene)
	{
		AppScene app = Inst;
		if (app.isSubSceneEntered && !app.isMoving && app.subSceneType != subScene)
		{
			int last = app.lstHistory.Count - 1;
			if (0 <= last && app.lstHistory[last].sceneType == app.currSceneType && app.lstHistory[last].subSceneType == subScene)
				app.lstHistory.RemoveAt(last);
			else
				app.AddHistory(app.currSceneType, app.subSceneType);
		}

		app.isSubSceneEntered = true;
		app.subSceneType = subScene;
	}

	/// <summary>
	/// Goes back one step: to the previous sub scene of this scene, or else to the previous scene.
	/// False when there is nowhere to go back to. subScene (0 or more): the sub scene of the previous
	/// scene to land on instead of the one it was left at.
	/// </summary>
	public static bool Back(int subScene = -1)
	{
		AppScene app = Inst;
		if (app.lstHistory.Count == 0)
			return false;

		History prev = app.lstHistory[app.lstHistory.Count - 1];
		app.lstHistory.RemoveAt(app.lstHistory.Count - 1);

		if (prev.sceneType == app.currSceneType && app.currScene != null)
		{
			app.subSceneType = prev.subSceneType;
			app.isMoving = true;
			try
			{
				app.currScene.OnMove(prev.subSceneType);
			}
			finally
			{
				app.isMoving = false;
			}
			return true;
		}

		app.StartScene(prev.sceneType, subScene < 0 ? prev.subSceneType : subScene);
		return true;
	}

	/// <summary>
	/// Back (as Back(subScene)), or to the main menu (with no way back) when there is nowhere to go
	/// back to.
	/// </summary>
	public static bool BackOrMainMenu(int subScene = -1)
	{
		if (!Back(subScene))
			Load(SceneType.MainMenuScene, true);
		return true;
	}

	void AddHistory(SceneType type, int subScene)
	{
		History h;
		h.sceneType = type;
		h.subSceneType = subScene;
		lstHistory.Add(h);
	}

	void StartScene(SceneType type, int subScene)
	{
		Debug.LogFormat("[SCENE] Load {0} -> {1} ({2})", currSceneType, type, subScene);

		currScene = null;
		currSceneType = type;
		loadSceneType = type;
		subSceneType = subScene;
		isSubSceneEntered = false;

		SceneManager.LoadScene(type.ToString());
	}
}

// Stand-in for the Unity player's build settings: the scenes (by SceneType name, in build order) and
// the one class of the game each carries, plus the objects that live across scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class SceneTable
{
	// Each scene carries the game class of the scene's own name.
	static readonly string[] s_Scenes =
	{
		"LoginScene", "BreakScene", "MainMenuScene", "OptionScene", "GameModeScene", "GamePlayScene",
		"TeamCreateScene", "TeamManageScene", "PlayerRecruitScene", "MissionScene", "MailBoxScene",
		"FriendScene", "RouletteScene", "ClubScene", "SeasonScene", "VersusScene", "TurnVersusScene",
		"HomerunScene",
	};
	// The development tools' scenes (FIRST_SCENE names one to start with): each also carries the frame
	// rate display (FPSDisplay, which keeps itself across the scenes the tool opens).
	static readonly string[] s_ToolScenes = { "StadiumViewer", "StadiumTool", "ScaleTool", "NetTest" };
	// The development tools that work over the game's own scenes (FIRST_SCENE names one too): the game
	// starts from its login, and the tool's Build places it on the lasting app object, with the frame rate display.
	static readonly string[] s_AppTools = { "AppMoveTester" };

	// The named objects a scene holds besides its class (the stadium scenes' roots, light and camera, found by name).
	static readonly string[] s_StadiumObjects = { "Directional Light", "InFieldCamera", "[Stadium]", "[_HOME]", "[_AWAY]", "[JUDGE]", "[COACH]" };
	static readonly Dictionary<string, string[]> s_SceneObjects = new Dictionary<string, string[]>
	{
		{ "GamePlayScene", s_StadiumObjects },
		{ "HomerunScene", s_StadiumObjects },
		{ "StadiumViewer", s_StadiumObjects },
		{ "StadiumTool", s_StadiumObjects },
		{ "ScaleTool", s_StadiumObjects },
	};

	// Created once at start, kept across scenes.
	static readonly string[] s_Persistent = { "g_AppManager" };

	public const string FirstScene = "LoginScene";

	static Type GameType(string name) => typeof(Singleton<>).Assembly.GetType(name);

	public static void Register()
	{
		var missing = new List<string>();
		foreach (string scene in s_Scenes.Concat(s_ToolScenes))
		{
			Type t = GameType(scene);
			if (t == null) missing.Add(scene);
			var types = new List<Type>();
			if (t != null) types.Add(t);
			if (Array.IndexOf(s_ToolScenes, scene) >= 0 && GameType("FPSDisplay") != null) types.Add(GameType("FPSDisplay"));
			PlayerLoop.AddScene(scene, types.ToArray(), s_SceneObjects.TryGetValue(scene, out string[] objects) ? objects : new string[0]);
		}
		if (missing.Count > 0) Console.Error.WriteLine("player: scenes without their class (not built): " + string.Join(", ", missing));
	}

	public static void CreatePersistent()
	{
		foreach (string name in s_Persistent)
		{
			Type t = GameType(name);
			if (t == null) { Console.Error.WriteLine("player: " + name + " is not built"); continue; }
			Component c = PlayerLoop.CreateSceneObject(t);
			UnityEngine.Object.DontDestroyOnLoad(c);
			s_App = c.gameObject;
		}
	}
	static GameObject s_App;

	// The scene to start with for FIRST_SCENE: an app tool is placed (its Build) and the game starts from its login.
	public static string StartScene(string first)
	{
		if (Array.IndexOf(s_AppTools, first) < 0 || s_App == null) return first;
		GameType(first).GetMethod("Build").Invoke(null, new object[] { s_App });
		s_App.AddComponent(GameType("FPSDisplay"));
		return FirstScene;
	}
}

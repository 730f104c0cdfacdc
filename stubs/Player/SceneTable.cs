// Stand-in for the Unity player's build settings: the scenes (by SceneType name, in build order) and
// the one class of the game each carries, plus the objects that live across scenes.
using System;
using System.Collections.Generic;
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
		// the development tools' scenes (FIRST_SCENE names one to start with)
		"StadiumViewer", "StadiumTool", "ScaleTool",
	};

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
		foreach (string scene in s_Scenes)
		{
			Type t = GameType(scene);
			if (t == null) missing.Add(scene);
			PlayerLoop.AddScene(scene, t != null ? new[] { t } : new Type[0], s_SceneObjects.TryGetValue(scene, out string[] objects) ? objects : new string[0]);
		}
		if (missing.Count > 0) Console.Error.WriteLine("player: scenes without their class (not built): " + string.Join(", ", missing));
	}

	public static void CreatePersistent()
	{
		foreach (string name in s_Persistent)
		{
			Type t = GameType(name);
			if (t == null) { Console.Error.WriteLine("player: " + name + " is not built"); continue; }
			UnityEngine.Object.DontDestroyOnLoad(PlayerLoop.CreateSceneObject(t));
		}
	}
}

// Stand-in for the Unity player: the program's start. Starts the game server stand-in and the first
// scene, runs frames, and reads commands one a line on standard input:
//   click NAME[#N] | type NAME TEXT (an input, or a slider 0..1) | key KEY | wait SECONDS | screen | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static int Main(string[] args)
	{
		Settings.Load();
		PlayerLoop.frameStep = Settings.Float("FRAME_STEP", 1f / 30f);
		PlayerLoop.minFrameMilliseconds = Settings.Int("FRAME_MIN_MS", 0);
		if (Settings.Get("START_GAME_SERVER", "1") == "1") StartGameServer();
		InstallPlatform();

		SceneTable.Register();
		SceneTable.CreatePersistent();
		SceneManager.LoadNow(SceneTable.StartScene(Settings.Get("FIRST_SCENE", SceneTable.FirstScene)));
		PlayerLoop.Step();

		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		var commands = new Commands(Console.Out);
		string line;
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (!commands.Run(line)) break;
		}
		// The server stand-in's threads end with the program.
		Environment.Exit(0);
		return 0;
	}

	// The game server stand-in (stubs/GameServer), when it is built: new GameServer(port, cdnPort).Start().
	static void StartGameServer()
	{
		Assembly server;
		try { server = Assembly.Load("GameServer"); }
		catch (FileNotFoundException) { Console.Error.WriteLine("player: no game server stand-in built; connecting to " + Settings.Get("GAME_SERVER_HOST", "127.0.0.1")); return; }
		Type type = server.GetType("GameServer.GameServer");
		ConstructorInfo ctor = type?.GetConstructor(new[] { typeof(int), typeof(int), typeof(string) });
		MethodInfo start = type?.GetMethod("Start", Type.EmptyTypes);
		if (ctor == null || start == null) { Console.Error.WriteLine("player: the game server stand-in has no GameServer(port, cdnPort, cdnDir).Start()"); return; }
		s_Server = ctor.Invoke(new object[] { Settings.Int("GAME_SERVER_PORT", 0), Settings.Int("GAME_CDN_PORT", 0), null });
		start.Invoke(s_Server, null);
		// The ports it took (a free one for 0), for the game to connect to.
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", type.GetProperty("Port").GetValue(s_Server).ToString());
		Environment.SetEnvironmentVariable("CDN_ROOT", (string)type.GetProperty("CdnRoot").GetValue(s_Server));
	}
	static object s_Server;

	// The platform SDK's native side (GameServer.PlatformService) is the device's, whatever server it signs in to.
	static void InstallPlatform()
	{
		Type service;
		try { service = Assembly.Load("GameServer").GetType("GameServer.PlatformService"); }
		catch (FileNotFoundException) { return; }
		if (service == null || !(bool)service.GetMethod("Install").Invoke(null, null))
			Console.Error.WriteLine("player: no platform sign-in service installed");
	}
}

// The player's settings: player.settings (KEY=VALUE) beside the program, an environment variable of
// the same name wins. Every setting is handed on as an environment variable, for the game's parts to read.
static class Settings
{
	static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

	public static void Load()
	{
		string file = Environment.GetEnvironmentVariable("PLAYER_SETTINGS") ?? Path.Combine(AppContext.BaseDirectory, "player.settings");
		if (File.Exists(file))
		{
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				int eq = line.IndexOf('=');
				if (line.StartsWith("#") || eq <= 0) continue;
				s_Values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
		foreach (string key in new List<string>(s_Values.Keys))
		{
			string env = Environment.GetEnvironmentVariable(key);
			if (!string.IsNullOrEmpty(env)) s_Values[key] = env;
			else Environment.SetEnvironmentVariable(key, s_Values[key]);
		}
	}

	public static string Get(string key, string fallback)
	{
		string env = Environment.GetEnvironmentVariable(key);
		if (!string.IsNullOrEmpty(env)) return env;
		return s_Values.TryGetValue(key, out string v) ? v : fallback;
	}
	public static int Int(string key, int fallback) => int.TryParse(Get(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : fallback;
	public static float Float(string key, float fallback) => float.TryParse(Get(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : fallback;
}

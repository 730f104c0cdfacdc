// Stand-in for the Unity engine: Application (no device here: a desktop player; settings from the environment).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
		Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
	}

	public static class Application
	{
		static string s_PersistentDataPath;

		static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		// The editor on Windows by default (the back key is read there; no store market); UNITY_PLATFORM names another.
		public static RuntimePlatform platform { get; set; } =
			Enum.TryParse(Setting("UNITY_PLATFORM", ""), out RuntimePlatform p) ? p : RuntimePlatform.WindowsEditor;
		public static string version { get; set; } = Setting("UNITY_APP_VERSION", "1.0.0");
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get; set; } =
			Enum.TryParse(Setting("UNITY_LANGUAGE", ""), out SystemLanguage l) ? l : SystemLanguage.Korean;

		public static string dataPath => Resources.root;
		// The device's own folders: one set for each checkout (named after its resources folder), so that
		// runs from other checkouts on the machine don't see each other's files.
		static string DeviceDir => Path.Combine(Path.GetTempPath(), "unity-player",
			string.Concat(Path.GetFullPath(Resources.root).Select(c => char.IsLetterOrDigit(c) ? c : '_')).Trim('_'));
		// A folder under the temp dir (UNITY_PERSISTENT_PATH names another).
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					s_PersistentDataPath = Setting("UNITY_PERSISTENT_PATH", Path.Combine(DeviceDir, "persistent"));
					Directory.CreateDirectory(s_PersistentDataPath);
				}
				return s_PersistentDataPath;
			}
		}

		public static bool isQuitting { get; private set; }
		public static event Action quitting;
		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			quitting?.Invoke();
			UnityEngine.Runtime.Lifecycle.SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}
		public static void OpenURL(string url) { }
	}
}

// Stand-in for the Unity engine: PlayerPrefs, in memory (UNITY_PLAYERPREFS names a file to keep them in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (!string.IsNullOrEmpty(file) && File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						s_Values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value ?? "";
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);

		/// <summary>
		/// Writes only when UNITY_PLAYERPREFS is set, as one escaped key, kind letter and value per
		/// line, the form the Values getter reads back; Unity's Save always writes to the
		/// platform's own preference store.
		/// </summary>
		public static void Save()
		{
			string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			if (string.IsNullOrEmpty(file)) return;
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + kind + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(file, lines);
		}
	}
}

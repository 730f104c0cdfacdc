// Stand-in for the Unity engine: Resources, text assets read from src/Resources/, blank placeholders for the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Runtime;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes => m_Bytes;
		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };
		static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();
		static string s_Root;

		// The folder the game's resources are read from: setting UNITY_RESOURCES, else src/Resources
		// found upwards from the program's folder.
		public static string root
		{
			get
			{
				if (s_Root != null) return s_Root;
				string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return s_Root = env;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "src", "Resources");
					if (Directory.Exists(p)) return s_Root = p;
				}
				return s_Root = Path.Combine(AppContext.BaseDirectory, "Resources");
			}
			set { s_Root = value; s_Loaded.Clear(); }
		}

		// Unity's resource paths are not case sensitive: an exact match first, else one in any case.
		static string FindFile(string path)
		{
			string rel = path.Replace('\\', '/').Trim('/');
			string basePath = Path.Combine(root, rel);
			foreach (string ext in s_TextExtensions)
				if (File.Exists(basePath + ext)) return basePath + ext;
			if (File.Exists(basePath)) return basePath;
			string dir = FindDir(Path.GetDirectoryName(rel));
			if (dir == null) return null;
			string name = Path.GetFileName(rel);
			foreach (string ext in s_TextExtensions)
				foreach (string f in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileName(f), name + ext, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		static string FindDir(string rel)
		{
			string dir = root;
			if (!Directory.Exists(dir)) return null;
			foreach (string part in (rel ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string next = Path.Combine(dir, part);
				if (!Directory.Exists(next))
				{
					next = null;
					foreach (string d in Directory.GetDirectories(dir))
						if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
					if (next == null) return null;
				}
				dir = next;
			}
			return dir;
		}

		static string LastName(string path)
		{
			string p = path.Replace('\\', '/').TrimEnd('/');
			int i = p.LastIndexOf('/');
			return i >= 0 ? p.Substring(i + 1) : p;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			if (s_Loaded.TryGetValue((path, type), out Object cached) && !cached.m_Destroyed) return cached;
			Object result = LoadUncached(path, type);
			if (result != null) s_Loaded[(path, type)] = result;
			return result;
		}

		static Object LoadUncached(string path, Type type)
		{
			if ((type == typeof(Object) || typeof(RuntimeAnimatorController).IsAssignableFrom(type)) && RuntimeAnimatorController.LoadFile(root, path) is RuntimeAnimatorController controller)
				return controller;
			if ((type == typeof(Object) || type == typeof(GameObject)) && AnimatorControllerRig.LoadPrefab(root, path) is GameObject rig)
				return rig;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = FindFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file), LastName(path));
				if (type == typeof(TextAsset)) return null;
			}
			// When nothing is found the stub still returns an object: a blank placeholder prefab,
			// a component on one, or a blank asset of the type; only a TextAsset request can give
			// null. Unity's Resources.Load returns null for a path with no asset.
			string name = LastName(path);
			if (type == typeof(Object) || type == typeof(GameObject)) return Placeholders.MakePrefab(name);
			if (typeof(Component).IsAssignableFrom(type)) return Placeholders.MakePrefab(name).GetComponent(type);
			return Placeholders.MakeAsset(type, name);
		}

		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var list = new List<T>();
			foreach (Object o in LoadAll(path, typeof(T))) if (o is T t) list.Add(t);
			return list.ToArray();
		}
		// Only text assets are shipped: every text file of the folder (prefabs and art are not there).
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var list = new List<Object>();
			// Any type but TextAsset or Object gives an empty array here, and only text files of
			// the folder are listed; Unity's LoadAll returns every asset of the type under the
			// path.
			if (systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object)) return list.ToArray();
			string dir = FindDir(path);
			if (dir == null) return list.ToArray();
			var files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				string ext = Path.GetExtension(f).ToLowerInvariant();
				if (Array.IndexOf(s_TextExtensions, ext) < 0) continue;
				string rel = Path.Combine(path ?? "", Path.GetFileNameWithoutExtension(f)).Replace('\\', '/');
				list.Add(Load(rel, typeof(TextAsset)));
			}
			return list.ToArray();
		}
	}
}

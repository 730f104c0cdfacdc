// Stand-in for the Unity engine: scenes. No scene files: the player registers, for each scene name,
// the classes the scene carries; loading it creates one GameObject with each (wired as a scene holds it).
using System;
using System.Collections.Generic;
using UnityEngine.Runtime;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only Single exists here; Unity's enum also has Additive, for loading a scene on top of those
	/// already loaded.
	/// </summary>
	public enum LoadSceneMode { Single = 0 }

	public struct Scene : IEquatable<Scene>
	{
		internal int m_Handle;
		internal Scene(int handle) { m_Handle = handle; }
		public string name => SceneManager.NameOf(m_Handle);
		public bool Equals(Scene other) => m_Handle == other.m_Handle;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => m_Handle;
	}

	public static class SceneManager
	{
		static readonly List<(string name, Type[] types, string[] objects)> s_Table = new List<(string, Type[], string[])>();
		static readonly Dictionary<int, string> s_Loaded = new Dictionary<int, string>();
		static int s_NextHandle = 1, s_Active;
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		internal static void Register(string name, Type[] types, string[] objects)
		{
			int i = IndexOf(name);
			if (i >= 0) s_Table[i] = (name, types, objects);
			else s_Table.Add((name, types, objects));
		}
		internal static string NameOf(int handle) => s_Loaded.TryGetValue(handle, out string n) ? n : null;
		internal static int IndexOf(string name) => s_Table.FindIndex(e => e.name == name);

		public static Scene GetActiveScene() => new Scene(s_Active);

		// Like Unity, the load happens at the end of the frame (or at once from outside the loop: LoadNow).
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);

		static AsyncOperation Queue(string name, LoadSceneMode mode)
		{
			if (name == null || IndexOf(name) < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation(() => false) { m_Progress = () => 0.9f };
			op.m_OnActivate = () => { };
			s_Pending.Add((name, mode, op));
			return op;
		}

		internal static void ClearPending() => s_Pending.Clear();

		internal static void ProcessPendingLoad()
		{
			while (s_Pending.Count > 0)
			{
				var p = s_Pending[0];
				if (!p.op.allowSceneActivation) return;
				s_Pending.RemoveAt(0);
				Load(p.name, p.mode);
				p.op.m_Done = true;
			}
		}

		// Loads a scene now: the player's first scene, or a test's.
		public static void LoadNow(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (IndexOf(sceneName) < 0) throw new ArgumentException("Scene '" + sceneName + "' is not registered.");
			Load(sceneName, mode);
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Lifecycle.Roots()) if (!go.m_DontDestroy) Lifecycle.DestroyImmediate(go);
				foreach (KeyValuePair<int, string> kv in new Dictionary<int, string>(s_Loaded)) { s_Loaded.Remove(kv.Key); sceneUnloaded?.Invoke(new Scene(kv.Key)); }
			}
			int handle = s_NextHandle++;
			s_Loaded[handle] = name;
			Scene old = GetActiveScene();
			if (mode == LoadSceneMode.Single) s_Active = handle;
			Time.timeSinceLevelLoad = 0f;

			var created = new List<GameObject>();
			Lifecycle.s_Loading++;
			try
			{
				var entry = s_Table[IndexOf(name)];
				foreach (string objectName in entry.objects)
					created.Add(new GameObject(objectName) { m_Placeholder = true });
				foreach (Type t in entry.types)
				{
					var go = new GameObject(t.Name) { m_Placeholder = true };
					Component c = go.AddComponent(t);
					Placeholders.Fill(c, 0, new List<Type> { t });
					created.Add(go);
				}
			}
			finally { Lifecycle.s_Loading--; }
			foreach (GameObject go in created) Lifecycle.ActivateTree(go);
			if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, GetActiveScene());
			sceneLoaded?.Invoke(new Scene(handle), mode);
		}
	}
}

// Stand-in for the Unity engine: the objects of the scene and the messages the player loop sends them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Runtime
{
	// The message methods one MonoBehaviour type declares (any access, most derived wins).
	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnGUI;
		static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static Messages Of(Type t)
		{
			if (s_Cache.TryGetValue(t, out Messages m)) return m;
			m = new Messages
			{
				Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
				Update = Find(t, "Update"), LateUpdate = Find(t, "LateUpdate"), FixedUpdate = Find(t, "FixedUpdate"),
				OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"), OnGUI = Find(t, "OnGUI"),
			};
			s_Cache[t] = m;
			return m;
		}
		static MethodInfo Find(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(name, Flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null) return mi;
			}
			return null;
		}

		// A method for SendMessage/Invoke/StartCoroutine by name: no parameter, or one that takes the value.
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Named = new Dictionary<(Type, string, bool), MethodInfo>();
		public static MethodInfo FindNamed(Type t, string name, bool withArg)
		{
			if (!s_Named.TryGetValue((t, name, withArg), out MethodInfo mi)) s_Named[(t, name, withArg)] = mi = Search(t, name, withArg);
			return mi;
		}
		static MethodInfo Search(Type t, string name, bool withArg)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					int n = mi.GetParameters().Length;
					if (n == 0 || (n == 1 && withArg)) return mi;
				}
			}
			return null;
		}
	}

	internal static class Lifecycle
	{
		internal static int s_AssetMode;   // > 0: new GameObjects are assets (prefabs), not scene objects
		internal static int s_Loading;     // > 0: components added wait for Activate (scene load, Instantiate)
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();

		internal static void Register(GameObject go) => s_Objects.Add(go);

		internal static object Call(MonoBehaviour mb, MethodInfo mi, params object[] args)
		{
			try { return mi.Invoke(mb, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { PlayerLoop.Report(e.InnerException ?? e); }
			catch (Exception e) { PlayerLoop.Report(e); }
			return null;
		}

		// A component was added at run time.
		internal static void Added(Component c)
		{
			GameObject go = c.m_GameObject;
			if (go.m_IsAsset || s_Loading > 0 || !go.activeInHierarchy) return;
			if (c is MonoBehaviour mb) Activate(mb);
		}

		// Awake (once) and OnEnable, for a behaviour whose object is active in the hierarchy.
		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			Messages m = Messages.Of(mb.GetType());
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				if (m.Awake != null) Call(mb, m.Awake);
				if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.m_Enabled && !mb.m_OnEnabled)
			{
				mb.m_OnEnabled = true;
				s_Live.Add(mb);
				if (m.OnEnable != null) Call(mb, m.OnEnable);
			}
		}

		internal static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.m_OnEnabled) return;
			mb.m_OnEnabled = false;
			s_Live.Remove(mb);
			Messages m = Messages.Of(mb.GetType());
			if (m.OnDisable != null) Call(mb, m.OnDisable);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (go == null || go.m_IsAsset || s_Loading > 0 || !go.activeInHierarchy) return;
			if (mb.m_Enabled) Activate(mb); else Deactivate(mb);
		}

		// Wakes every behaviour of an object and its active children (after a load or Instantiate).
		internal static void ActivateTree(GameObject go)
		{
			if (go.m_IsAsset || s_Loading > 0 || !go.activeInHierarchy) return;
			HierarchyActiveChanged(go, true);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool active)
		{
			if (go.m_IsAsset || go.m_Destroyed) return;
			if (active && s_Loading > 0) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				if (active) { if (go.activeInHierarchy) Activate(mb); }
				else { Deactivate(mb); Coroutines.StopAll(mb); }
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.activeSelf) HierarchyActiveChanged(child.gameObject, active);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			// Only GameObjects and components wait for their due time. Any other object is marked
			// destroyed at once and the delay is ignored, whereas Unity puts off every Destroy
			// until at least after the current Update loop.
			if (obj is GameObject || obj is Component) s_PendingDestroy.Add((obj, Time.time + delay));
			else obj.m_Destroyed = true;   // an asset (material, texture, ...)
		}

		internal static void ProcessPendingDestroy()
		{
			if (s_PendingDestroy.Count == 0) return;
			var due = new List<Object>();
			for (int i = 0; i < s_PendingDestroy.Count; i++)
			{
				if (s_PendingDestroy[i].time <= Time.time) { due.Add(s_PendingDestroy[i].obj); s_PendingDestroy.RemoveAt(i); i--; }
			}
			foreach (Object o in due) DestroyImmediate(o);
		}

		internal static void DestroyImmediate(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform t) Debug.LogError("Destroying the Transform of " + t.name + " is not allowed; destroy the GameObject.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) DestroyBehaviour(mb);
				c.m_GameObject?.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyBehaviour(MonoBehaviour mb)
		{
			Deactivate(mb);
			Coroutines.StopAll(mb);
			Invokes.Cancel(mb, null);
			if (mb.m_Awoken)
			{
				Messages m = Messages.Of(mb.GetType());
				if (m.OnDestroy != null) Call(mb, m.OnDestroy);
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy) HierarchyActiveChanged(go, false);
			DestroyTree(go);
			Transform t = go.transform;
			t.parent?.m_Children.Remove(t);
		}

		static void DestroyTree(GameObject go)
		{
			if (go.m_Destroyed) return;
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb) DestroyBehaviour(mb);
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
			if (!go.m_IsAsset) s_Objects.Remove(go);
		}

		// A message to every active behaviour (OnApplicationQuit and the like).
		internal static void SendToAll(string name)
		{
			foreach (MonoBehaviour mb in s_Live.ToArray())
			{
				if (!mb.m_OnEnabled) continue;
				MethodInfo mi = Messages.FindNamed(mb.GetType(), name, false);
				if (mi != null && mi.GetParameters().Length == 0) Call(mb, mi);
			}
		}

		// The root objects of the scene (not assets, not destroyed).
		internal static List<GameObject> Roots()
		{
			var roots = new List<GameObject>();
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed && go.transform.parent == null) roots.Add(go);
			return roots;
		}
	}
}

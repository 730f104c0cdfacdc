// Stand-in for the Unity engine: Instantiate, Destroy, Find and the messages sent by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Runtime;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public partial class Object
	{
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

		public static void Destroy(Object obj) => Lifecycle.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Lifecycle.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Lifecycle.DestroyImmediate(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This marks the root of the hierarchy even when given a child; Unity applies
			// DontDestroyOnLoad only to root objects and logs a warning for others.
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Find(type, true)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in Find(typeof(T), false)) list.Add((T)o);
			return list.ToArray();
		}

		static IEnumerable<Object> Find(Type type, bool first)
		{
			foreach (GameObject go in Lifecycle.s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}
	}

	public sealed partial class GameObject
	{
		// An active object by name, or by a path from a root ("Root/Child").
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.StartsWith("/") ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			foreach (GameObject go in Lifecycle.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.name == name) return go;
				}
				else if (go.transform.parent == null && go.name == path.Substring(0, slash))
				{
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parent) any |= Deliver(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method of that name on every behaviour of an active object; tells whether one had it.
		static bool Deliver(GameObject go, string methodName, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				MethodInfo mi = Messages.FindNamed(mb.GetType(), methodName, true);
				if (mi == null) continue;
				any = true;
				object r = Lifecycle.Call(mb, mi, mi.GetParameters().Length == 1 ? new[] { value } : new object[0]);
				if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
			}
			return any;
		}
	}
}

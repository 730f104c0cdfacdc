// Stand-in for NGUI's UICamera: the touches in progress and the UI messages (OnPress, OnClick, ...) sent to objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;

		// A touch is over the UI when what it touches sits under a UIRoot.
		public bool isOverUI => current != null && current != fallThrough && NGUITools.FindInParents<UIRoot>(current) != null;
	}

	public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();
	public static MouseOrTouch currentTouch = null;
	public static GameObject fallThrough;

	// Sends a UI message to every enabled component of the object that has a method of that name (as NGUI does through SendMessage).
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c == null) continue;
			if (c is Behaviour b && !b.enabled) continue;
			MethodInfo mi = FindMessage(c.GetType(), funcName, obj != null);
			if (mi == null) continue;
			mi.Invoke(c, mi.GetParameters().Length == 1 ? new[] { obj } : null);
			if (go == null || !go.activeInHierarchy) break;
		}
	}

	static MethodInfo FindMessage(Type t, string name, bool withArg)
	{
		for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			MethodInfo found = null;
			foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (mi.Name != name) continue;
				int n = mi.GetParameters().Length;
				if (n == (withArg ? 1 : 0)) return mi;
				if (n == 0) found = mi;
			}
			if (found != null) return found;
		}
		return null;
	}

	// A tap on the object, as a touch would make it: press, release, then click.
	public static void Click(GameObject go)
	{
		Press(go);
		Release(go);
	}

	// A touch put down on the object and held (OnPress(true)) until Release lifts it; frames run between them.
	public static void Press(GameObject go)
	{
		if (go == null) return;
		var touch = new MouseOrTouch { current = go, pressed = go };
		activeTouches.Add(touch);
		Send(touch, "OnPress", true);
	}

	// Lifts the touch held on the object: OnPress(false), then the click, as NGUI sends them when a touch
	// ends over what it pressed (to an object hidden since, nothing).
	public static void Release(GameObject go)
	{
		MouseOrTouch touch = activeTouches.Find(t => t.pressed == go);
		if (touch == null) return;
		try
		{
			Send(touch, "OnPress", false);
			Send(touch, "OnClick", null);
		}
		finally { activeTouches.Remove(touch); }
	}

	static void Send(MouseOrTouch touch, string funcName, object obj)
	{
		MouseOrTouch prev = currentTouch;
		currentTouch = touch;
		try { Notify(touch.pressed, funcName, obj); }
		finally { currentTouch = prev; }
	}
}

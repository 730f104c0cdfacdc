// Stand-in for the Unity player's input: the typed commands, delivered the way NGUI's UICamera delivers
// a touch (the OnClick message to the object), and the `screen` listing of what the widgets show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

class Commands
{
	readonly TextWriter m_Out;
	public Commands(TextWriter output) { m_Out = output; }

	// Runs one command line; false on quit. A handler that throws is logged and the player runs on, as Unity's does.
	public bool Run(string line)
	{
		try { return RunCommand(line); }
		catch (TargetInvocationException e) { UnityEngine.Debug.LogException(e.InnerException ?? e); }
		catch (Exception e) { UnityEngine.Debug.LogException(e); }
		return true;
	}

	bool RunCommand(string line)
	{
		string[] parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string cmd = parts[0].ToLowerInvariant();
		switch (cmd)
		{
			case "click":
				if (parts.Length < 2) { m_Out.WriteLine("usage: click NAME"); break; }
				Click(line.Substring(line.IndexOf(' ') + 1).Trim());
				PlayerLoop.Step();
				break;
			case "press":
			case "release":
				if (parts.Length < 2) { m_Out.WriteLine("usage: " + cmd + " NAME"); break; }
				Touch(cmd == "press", line.Substring(line.IndexOf(' ') + 1).Trim());
				PlayerLoop.Step();
				break;
			case "type":
				if (parts.Length < 2) { m_Out.WriteLine("usage: type NAME TEXT"); break; }
				Type(parts[1], parts.Length > 2 ? parts[2] : "");
				PlayerLoop.Step();
				break;
			case "key":
				if (parts.Length < 2 || !Enum.TryParse(parts[1], true, out KeyCode key)) { m_Out.WriteLine("unknown key: " + (parts.Length > 1 ? parts[1] : "")); break; }
				Input.PressKey(key);
				PlayerLoop.RunFrames(3);
				break;
			case "wait":
				if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { m_Out.WriteLine("usage: wait SECONDS"); break; }
				PlayerLoop.RunFor(seconds);
				break;
			case "screen":
				Screen();
				break;
			case "quit":
			case "exit":
				Application.Quit();
				return false;
			default:
				m_Out.WriteLine("unknown command: " + cmd + " (click NAME, press NAME, release NAME, type NAME TEXT, key KEY, wait SECONDS, screen, quit)");
				break;
		}
		return true;
	}

	// The active object of that name (the last one made, as the topmost window is the newest), or by path;
	// NAME#N is the Nth of them in `screen` order (rows of a list share one name).
	static GameObject FindActive(string name) => Find(AllActive(), name);
	static GameObject Find(IEnumerable<GameObject> objects, string name)
	{
		int nth = Nth(ref name);
		var found = new List<GameObject>();
		foreach (GameObject go in objects)
			if (go.name == name || PathOf(go).EndsWith("/" + name)) found.Add(go);
		if (nth > 0) return nth <= found.Count ? found[nth - 1] : null;
		return found.Count > 0 ? found[found.Count - 1] : null;
	}
	static int Nth(ref string name)
	{
		int hash = name.LastIndexOf('#');
		if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out int n)) return 0;
		name = name.Substring(0, hash);
		return n;
	}

	static IEnumerable<GameObject> AllActive()
	{
		var list = new List<GameObject>();
		foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (root.transform.parent == null) Walk(root.transform, list);
		return list;
	}
	static void Walk(Transform t, List<GameObject> list)
	{
		if (!t.gameObject.activeInHierarchy) return;
		list.Add(t.gameObject);
		foreach (Transform child in t) Walk(child, list);
	}
	static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	// NGUI's UICamera sends OnClick to the touched object; a disabled button ignores it.
	void Click(string name)
	{
		GameObject go = FindActive(name);
		if (go == null && (CallHandler(name) || GUI.Press(name))) return;
		if (go == null) { m_Out.WriteLine("no active object named " + name); return; }
		Component button = Widget(go, "UIButton");
		if (button != null && Get(button, "isEnabled") is bool on && !on) { m_Out.WriteLine("button " + name + " is disabled"); return; }
		MethodInfo tap = NguiClick();
		if (tap != null) tap.Invoke(null, new object[] { go });
		else go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// A touch held on the object (press) until it is lifted (release: its click, as a tap's end makes it),
	// frames running between them (`wait`). The release lifts the touch off what it pressed, shown or not.
	void Touch(bool press, string name)
	{
		GameObject go = press ? FindActive(name) : FindHeld(name);
		if (go == null) { m_Out.WriteLine(press ? "no active object named " + name : name + " is not pressed"); return; }
		Component button = Widget(go, "UIButton");
		if (press && button != null && Get(button, "isEnabled") is bool on && !on) { m_Out.WriteLine("button " + name + " is disabled"); return; }
		if (press) UICamera.Press(go);
		else UICamera.Release(go);
	}
	static GameObject FindHeld(string name) => Find(UICamera.activeTouches.ConvertAll(touch => touch.pressed).FindAll(go => go != null), name);

	// The prefabs that wired a button's onClick to its screen's handler (EventDelegate target + method
	// name) are not here: `click OnClick_Close` calls that handler on the newest active screen that has it.
	bool CallHandler(string method)
	{
		int nth = Nth(ref method);
		MonoBehaviour target = null;
		MethodInfo found = null;
		int count = 0;
		foreach (GameObject go in AllActive())
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
				if (m == null || !mb.enabled || (nth > 0 && ++count != nth)) continue;
				target = mb; found = m;
			}
		if (found == null) return false;
		m_Out.WriteLine("click: " + PathOf(target.gameObject) + " " + target.GetType().Name + "." + method);
		found.Invoke(target, null);
		return true;
	}

	// NGUI's UICamera.Click(GameObject): the press, release and click a touch makes.
	static MethodInfo NguiClick()
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			System.Type t = a.GetType("UICamera");
			MethodInfo m = t?.GetMethod("Click", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(GameObject) }, null);
			if (m != null) return m;
		}
		return null;
	}

	void Type(string name, string text)
	{
		GameObject go = FindActive(name);
		// A slider takes the value typed (0 to 1), as a drag of its thumb would leave it.
		Component slider = go != null ? Widget(go, "UISlider") : null;
		if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) { Set(slider, "value", v); return; }
		Component input = go != null ? Widget(go, "UIInput") : null;
		if (input == null) { m_Out.WriteLine("no active input named " + name); return; }
		Set(input, "value", text);
		// The keyboard's Done submits the field, as NGUI's UIInput.Submit does.
		input.GetType().GetMethod("Submit", BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null)?.Invoke(input, null);
	}

	// The active scene and, for every active object, what its label, sprite and button show.
	void Screen()
	{
		m_Out.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject go in AllActive())
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Behaviour b && !b.enabled) continue;
				switch (WidgetKind(c))
				{
					case "UILabel": m_Out.WriteLine("  label  " + PathOf(go) + " = " + OneLine(Get(c, "text"))); break;
					case "UISprite": m_Out.WriteLine("  sprite " + PathOf(go) + " = " + Get(c, "spriteName")); break;
					case "UIButton":
						bool enabled = !(Get(c, "isEnabled") is bool e) || e;
						m_Out.WriteLine("  button " + PathOf(go) + (enabled ? "" : " (disabled)"));
						break;
					case "UIInput": m_Out.WriteLine("  input  " + PathOf(go) + " = " + OneLine(Get(c, "value"))); break;
					case "UIToggle": m_Out.WriteLine("  toggle " + PathOf(go) + " = " + (Get(c, "value") is true ? "on" : "off")); break;
					case "UISlider": m_Out.WriteLine("  slider " + PathOf(go) + " = " + ((float)Get(c, "value")).ToString("0.##", CultureInfo.InvariantCulture)); break;
				}
			}
		}
		// What the debug GUI (OnGUI) drew in the last frame: its labels, and its buttons (`click` presses one by its text).
		foreach ((string kind, string text) in GUI.drawn)
			m_Out.WriteLine(kind == "label" ? "  label  GUI = " + OneLine(text) : "  button GUI/" + OneLine(text));
		m_Out.Flush();
	}

	// One widget a line: a text's line breaks are shown as \n.
	static string OneLine(object text) => (text as string)?.Replace("\r", "").Replace("\n", "\\n") ?? text?.ToString();

	// The NGUI widget class that a component is or derives from (UIButtonEx is a button, ...).
	static string WidgetKind(Component c)
	{
		for (Type t = c.GetType(); t != null; t = t.BaseType)
			if (t.Name == "UILabel" || t.Name == "UISprite" || t.Name == "UIButton" || t.Name == "UIInput" || t.Name == "UIToggle" || t.Name == "UISlider") return t.Name;
		return null;
	}

	static Component Widget(GameObject go, string typeName)
	{
		foreach (Component c in go.GetComponents<Component>())
			for (Type t = c.GetType(); t != null; t = t.BaseType)
				if (t.Name == typeName) return c;
		return null;
	}
	static object Get(object o, string member)
	{
		Type t = o.GetType();
		PropertyInfo p = t.GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
		if (p != null) return p.GetValue(o);
		FieldInfo f = t.GetField(member, BindingFlags.Public | BindingFlags.Instance);
		return f?.GetValue(o);
	}
	static void Set(object o, string member, object value)
	{
		Type t = o.GetType();
		PropertyInfo p = t.GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
		if (p != null && p.CanWrite) { p.SetValue(o, value); return; }
		t.GetField(member, BindingFlags.Public | BindingFlags.Instance)?.SetValue(o, value);
	}
}

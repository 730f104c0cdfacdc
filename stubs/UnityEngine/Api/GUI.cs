// Stand-in for the Unity engine: the immediate-mode GUI, Gizmos and fonts; nothing is drawn (the last frame's labels and buttons are kept
// as text), and a GUI button is pressed only by GUI.Press (the player's click naming its text).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal = 0 }
	public enum TextAnchor { UpperRight = 2, MiddleCenter = 4 }

	public partial class Font : Object
	{
		public Font() { name = ""; }
	}

	public partial class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public partial class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; font = other.font;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
		}
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public Font font { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public partial class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
	}

	public static partial class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static bool enabled { get; set; } = true;
		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", text);
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", text);
			if (s_Pressed == null || text != s_Pressed || !enabled || s_Skip-- > 0) return false;
			s_Pressed = null;
			return true;
		}

		static string s_Pressed;
		static int s_Skip;

		// The labels and buttons the last frame's OnGUI drew (kind, text; a text drawn again, as an outline's copies, once),
		// for the player's `screen`. Only the frame's repaint pass draws them; a press's pass does not.
		public static List<(string kind, string text)> drawn { get; private set; } = new List<(string, string)>();
		static List<(string, string)> s_Frame;
		static void Draw(string kind, string text)
		{
			if (s_Frame != null && !string.IsNullOrEmpty(text) && !s_Frame.Contains((kind, text))) s_Frame.Add((kind, text));
		}
		internal static void Repaint(System.Action onGUI)
		{
			s_Frame = new List<(string, string)>();
			try { onGUI(); }
			finally { drawn = s_Frame; s_Frame = null; }
		}

		// A press of the GUI button of that text: each active behaviour's OnGUI is run once, as the
		// engine runs them for a mouse event, and the first Button drawn with that text returns true
		// (TEXT#N: the Nth, where buttons share a text).
		public static bool Press(string text)
		{
			int hash = text.LastIndexOf('#');
			s_Skip = 0;
			if (hash > 0 && int.TryParse(text.Substring(hash + 1), out int n) && n > 0) { s_Skip = n - 1; text = text.Substring(0, hash); }
			s_Pressed = text;
			foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				System.Reflection.MethodInfo onGUI = Runtime.Messages.Of(mb.GetType()).OnGUI;
				if (onGUI != null && mb.isActiveAndEnabled) onGUI.Invoke(mb, null);
				if (s_Pressed == null) return true;
			}
			s_Pressed = null;
			return false;
		}
	}

	public static partial class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}

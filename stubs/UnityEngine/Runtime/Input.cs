// Stand-in for the Unity engine: Input, fed by the player's commands (no device here).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
		PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289,
		F9 = 290, F10 = 291, F11 = 292, F12 = 293, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static readonly List<Touch> s_Touches = new List<Touch>();

		/// <summary>
		/// This stub lets the pointer position be set, so commands can place it. In Unity the
		/// property is read-only and follows the device.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// Nothing in this stub adds to the touch list, so touchCount is always 0 and every
		/// GetTouch call throws. Unity reports the device's touches.
		/// </summary>
		public static int touchCount => s_Touches.Count;
		public static Touch GetTouch(int index) => s_Touches[index];
		public static bool GetKey(KeyCode key) => s_Held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static void ResetInputAxes() { s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); }

		// The player's commands: a key (or mouse button) goes down now and up at the end of the next frame.
		public static void PressKey(KeyCode key) { s_Down.Add(key); s_Held.Add(key); s_Release.Add(key); }

		static readonly HashSet<KeyCode> s_Release = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_ReleaseNext = new HashSet<KeyCode>();
		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (KeyCode k in s_ReleaseNext) { s_Held.Remove(k); s_Up.Add(k); }
			s_ReleaseNext.Clear();
			foreach (KeyCode k in s_Release) s_ReleaseNext.Add(k);
			s_Release.Clear();
		}
	}
}

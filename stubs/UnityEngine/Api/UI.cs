// Stand-in for the Unity engine: the uGUI, UnityEvent and Assertions namespaces that some files import.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public partial class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke() { foreach (UnityAction c in m_Calls.ToArray()) c(); }
	}

	public partial class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in m_Calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.UI
{
	public partial class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
	public partial class Text : Graphic
	{
		public string text { get; set; } = "";
	}
	public partial class Image : Graphic { }
	public partial class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
	}

	public static partial class Assert
	{
		public static bool raiseExceptions = true;
		static void Fail(string message, string userMessage)
		{
			if (raiseExceptions) throw new AssertionException(message, userMessage);
			Debug.LogError(message + (userMessage != null ? " " + userMessage : ""));
		}
		public static void IsTrue(bool condition, string message = null) { if (!condition) Fail("Value was False", message); }
		public static void IsFalse(bool condition, string message = null) { if (condition) Fail("Value was True", message); }
		public static void IsNull(object value, string message = null) { if (!(value == null || (value is Object o && o == null))) Fail("Value was not Null", message); }
		public static void IsNotNull(object value, string message = null) { if (value == null || (value is Object o && o == null)) Fail("Value was Null", message); }
		public static void AreEqual<T>(T expected, T actual, string message = null) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " Actual: " + actual, message); }
		public static void AreNotEqual<T>(T expected, T actual, string message = null) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal: " + actual, message); }
	}
}

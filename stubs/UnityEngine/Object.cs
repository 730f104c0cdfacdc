// Stand-in for the Unity engine: the object model (Object, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool m_Destroyed;
		string m_Name;
		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) { m_Name = value; }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name ?? GetType().Name;

		// Unity's == null: a destroyed object compares equal to null.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !IsNull(exists);
		public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
		public override int GetHashCode() => GetInstanceID();
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public partial class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>() => gameObject.GetComponentsInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive) => gameObject.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessageUpwards(string methodName) => gameObject.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => gameObject.SendMessageUpwards(methodName, value);
		public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => gameObject.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, parameter, options);
	}

	public partial class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) UnityEngine.Runtime.Lifecycle.EnabledChanged(mb);
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
	}
}

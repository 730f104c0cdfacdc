// Stand-in for the Unity engine: the object model (Object, Component, Behaviour, MonoBehaviour).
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

		/// <summary>
		/// Identity hash codes can repeat between live objects, unlike Unity's instance IDs, which
		/// are unique.
		/// </summary>
		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Gives only the name, or the type name when the name is null; Unity appends the type in
		/// parentheses after the name.
		/// </summary>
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

	public partial class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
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

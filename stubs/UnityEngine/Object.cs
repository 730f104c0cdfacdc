// Stand-in for the Unity engine: the object model (Object, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool m_Destroyed;
		public string name { get; set; }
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
	}

	public partial class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
	}
}

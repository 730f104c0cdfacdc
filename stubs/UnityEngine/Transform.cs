// Stand-in for the Unity engine: Transform, the hierarchy and the local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => m_Parent;
			set => SetParent(value);
		}
		public Transform root => m_Parent == null ? this : m_Parent.root;
		public int childCount => m_Children.Count;

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || (p != null && p.IsChildOf(this))) { Debug.LogError("Cannot make " + name + " a child of its own child"); return; }
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			// Only world position and rotation are kept and localScale is left as it was, unlike
			// Unity, which also changes the local scale so that the world scale stays the same.
			if (worldPositionStays) { position = pos; rotation = rot; }
			bool now = gameObject.activeInHierarchy;
			if (was != now) UnityEngine.Runtime.Lifecycle.HierarchyActiveChanged(gameObject, now);
		}
		public Transform GetChild(int index) => m_Children[index];
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.SetParent(null); }

		// Find by name, or by a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.m_Children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null)
				{
					// A placeholder holds whatever child its prefab would have had: a blank one.
					if (!gameObject.m_Placeholder || gameObject.m_Destroyed || part.Length == 0) return null;
					next = UnityEngine.Runtime.Placeholders.MakeChild(cur, part);
				}
				cur = next;
			}
			return cur;
		}

		public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);
		public Quaternion rotation
		{
			get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		public Vector3 position
		{
			get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
			set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(localScale.x != 0f ? v.x / localScale.x : 0f, localScale.y != 0f ? v.y / localScale.y : 0f, localScale.z != 0f ? v.z / localScale.z : 0f);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void LookAt(Vector3 worldPosition) { Vector3 d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }

		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}
}

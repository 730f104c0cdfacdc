// Stand-in for the Unity engine: GameObject, a named holder of components with a Transform.
using System;
using System.Collections.Generic;
using UnityEngine.Runtime;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		bool m_ActiveSelf = true;
		internal bool m_IsAsset;        // a prefab or other loaded asset: not in the scene, gets no messages
		internal bool m_Placeholder;    // made from a placeholder prefab: GetComponent<T> creates the T it would have held
		internal bool m_DontDestroy;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = Lifecycle.s_AssetMode > 0;
			AddComponentInternal(new Transform());
			if (!m_IsAsset) Lifecycle.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)m_Components[0];
		/// <summary>
		/// Any string is accepted here; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) Lifecycle.HierarchyActiveChanged(this, now);
		}
		public bool CompareTag(string tag) => this.tag == tag;

		internal Component AddComponentInternal(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponentNoCreate(req.m_Type0) == null && !req.m_Type0.IsAbstract) AddComponent(req.m_Type0);
			Component c = AddComponentInternal((Component)Activator.CreateInstance(componentType, true));
			Lifecycle.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component GetComponentNoCreate(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component found = GetComponentNoCreate(type);
			// Unity returns null when nothing matches; a placeholder object here gets one from
			// Placeholders.CreateOnDemand instead.
			if (found == null && m_Placeholder && !m_Destroyed) found = Placeholders.CreateOnDemand(this, type);
			return found;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			if (all.Length > 0) return all[0];
			return m_Placeholder ? GetComponent<T>() : default(T);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.m_Components) if (c is T x) list.Add(x);
			foreach (Transform child in t.m_Children) Collect(child, includeInactive, list);
		}
		/// <summary>
		/// This walks up through inactive objects too, unlike Unity, whose
		/// GetComponentInParent&lt;T&gt;() returns components only from active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (Component c in t.gameObject.m_Components) if (c is T x) return x;
			}
			return default(T);
		}
	}
}

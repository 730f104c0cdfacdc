// Stand-in for the Unity engine: Instantiate's copy of an object (a GameObject with its hierarchy and components).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Runtime
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An asset (material, clip, texture...): a copy of its fields.
				Object copy = (Object)MemberwiseCopy(original);
				copy.m_Destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			Lifecycle.s_Loading++;
			try
			{
				clone = CopyTree(srcGo, map);
				clone.name = srcGo.name + "(Clone)";
				foreach (KeyValuePair<object, object> kv in map)
					if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
				Transform t = clone.transform;
				if (parent != null) t.SetParent(parent, worldSpace);
				if (position.HasValue) t.position = position.Value;
				if (rotation.HasValue) t.rotation = rotation.Value;
			}
			finally { Lifecycle.s_Loading--; }
			Lifecycle.ActivateTree(clone);
			return original is Component ? (Object)map[original] : clone;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.SetActive(src.activeSelf);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_Placeholder = src.m_Placeholder;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = go.AddComponentInternal((Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = copy;
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.SetParent(t, false);
			}
			return go;
		}

		// Unity copies what it serializes: public and [SerializeField] fields. The stand-ins' own
		// widgets (engine, NGUI, plug-ins) keep all their state in fields, so all of theirs are copied.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
			if (src is Transform) return;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool all = Placeholders.IsStubType(t);
				foreach (FieldInfo f in FieldsOf(t))
				{
					if (!all && (!Placeholders.IsSerialized(f) || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
		}

		// What Unity can serialize; a field of another type keeps the value the copy's constructor gave it.
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Jagged arrays such as int[][] and nested lists such as List<List<int>> pass here,
			// though Unity's serializer does not handle them.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
			return Placeholders.IsStubType(t) || t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
		}

		internal static FieldInfo[] FieldsOf(Type t)
		{
			if (!s_Fields.TryGetValue(t, out FieldInfo[] fs))
			{
				var list = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(Flags)) if (!f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
				s_Fields[t] = fs = list.ToArray();
			}
			return fs;
		}

		// Objects inside the copied hierarchy are remapped to their copies; arrays, lists and plain
		// serializable classes are copied; anything else is shared.
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null stays null here; Unity's serializer instead fills a null field of a plain
			// serializable class with a new instance.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(CopyValue(e, map, depth + 1));
				return copy;
			}
			// A serializable struct fails the class test and is returned as is, so an Object
			// reference inside it keeps pointing into the original hierarchy; Unity would point it
			// at the copy.
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsValueType && t.Namespace?.StartsWith("System") != true && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = MemberwiseCopy(v);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in FieldsOf(bt)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object MemberwiseCopy(object o) => s_MemberwiseClone.Invoke(o, null);
	}
}

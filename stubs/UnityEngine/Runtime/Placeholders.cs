// Stand-in for the Unity engine: blank placeholders for the prefabs and art that are not shipped,
// and the wiring a scene or prefab would have given a component (its fields filled with blank widgets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Runtime
{
	internal static class Placeholders
	{
		static readonly HashSet<string> s_StubAssemblies = new HashSet<string> { "UnityEngine", "NGUI", "Plugins" };
		const int MaxDepth = 4;

		internal static bool IsStubType(Type t) => s_StubAssemblies.Contains(t.Assembly.GetName().Name);

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// A blank prefab (an asset: not in the scene).
		internal static GameObject MakePrefab(string name)
		{
			s_AssetMode(+1);
			try { return new GameObject(name) { m_Placeholder = true }; }
			finally { s_AssetMode(-1); }
		}
		static void s_AssetMode(int d) => Lifecycle.s_AssetMode += d;

		// A blank child of a placeholder (asset or scene object, as its parent).
		internal static Transform MakeChild(Transform parent, string name)
		{
			bool asset = parent.gameObject.m_IsAsset;
			if (asset) s_AssetMode(+1);
			try
			{
				var child = new GameObject(name) { m_Placeholder = true };
				child.transform.SetParent(parent, false);
				return child.transform;
			}
			finally { if (asset) s_AssetMode(-1); }
		}

		// GetComponent<T> on an object made from a placeholder: the T the prefab would have held.
		internal static Component CreateOnDemand(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters) return null;
			return AddWired(go, type);
		}

		// Adds a component as a scene or prefab holds it: its fields wired to blank children, then woken.
		internal static Component AddWired(GameObject go, Type type)
		{
			Component c;
			if (go.m_IsAsset) s_AssetMode(+1);
			Lifecycle.s_Loading++;
			try
			{
				c = go.AddComponent(type);
				Fill(c, 0, new List<Type> { type });
			}
			finally
			{
				Lifecycle.s_Loading--;
				if (go.m_IsAsset) s_AssetMode(-1);
			}
			Lifecycle.ActivateTree(go);
			return c;
		}

		internal static void Fill(Component c, int depth, List<Type> chain) => FillObject(c, c.GetType(), c.gameObject, depth, chain);

		// The fields a scene or prefab gives; of a stand-in's own class (a widget kit's bar) only its widget and object fields.
		static void FillObject(object target, Type type, GameObject owner, int depth, List<Type> chain)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool stub = IsStubType(t);
				foreach (FieldInfo f in Cloner.FieldsOf(t))
				{
					if (!IsSerialized(f) || (stub && f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType))) continue;
					object cur = f.GetValue(target);
					// A field the class initialises itself (new T[3], new StringUIs(9)) or a struct is wired inside, as its prefab would be.
					if (cur is Array given) { FillEntries(given, f.Name, owner, depth, chain); continue; }
					if (cur != null)
					{
						if (FillInside(cur, owner, depth, chain) && cur.GetType().IsValueType) f.SetValue(target, cur);
						continue;
					}
					object v = Held().TryGetValue(TypeKey(t) + "." + f.Name, out string held) ? BlankHeld(target, t, f, held, owner, depth, chain)
						: f.FieldType.IsArray ? BlankArray(f, owner, depth, chain) : Blank(f.FieldType, f.Name, owner, depth, chain);
					if (v != null) f.SetValue(target, v);
					if (v is Component fc) SetPrefabValues(fc, TypeKey(t) + "." + f.Name + ".", depth, chain);
				}
			}
		}

		// An array field gets the length its prefab gave it (src/Resources/Prefabs/ArraySizes.txt, where
		// the game indexes it by a fixed number), each element filled as a single field would be.
		static object BlankArray(FieldInfo f, GameObject owner, int depth, List<Type> chain)
		{
			if (f.FieldType.GetArrayRank() != 1) return null;
			Type et = f.FieldType.GetElementType();
			ArraySizes().TryGetValue(TypeKey(f.DeclaringType) + "." + f.Name, out int n);
			Array a = Array.CreateInstance(et, n);
			FillEntries(a, f.Name, owner, depth, chain);
			for (int i = 0; i < a.Length; i++)
				SetPrefabValues(a.GetValue(i), TypeKey(f.DeclaringType) + "." + f.Name + "[" + i + "].", depth, chain);
			return a;
		}

		// The values a prefab gave the object at a field or an array's entry that the code reads (an item's
		// type, a list's kind): src/Resources/Prefabs/FieldValues.txt, Type.field.member or Type.field[i].member<TAB>value;
		// and of a component at a field, the lengths its arrays have there (ArraySizes.txt, Type.field.array<TAB>length).
		static void SetPrefabValues(object e, string prefix, int depth, List<Type> chain)
		{
			if (e == null || !ValuePrefixes().Contains(prefix)) return;
			foreach (KeyValuePair<string, string> v in s_FieldValues)
			{
				FieldInfo m = v.Key.StartsWith(prefix) ? e.GetType().GetField(v.Key.Substring(prefix.Length), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) : null;
				if (m != null) m.SetValue(e, m.FieldType.IsEnum ? Enum.Parse(m.FieldType, v.Value) : Convert.ChangeType(v.Value, m.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
			foreach (KeyValuePair<string, int> n in ArraySizes())
			{
				FieldInfo m = e is Component c && n.Key.StartsWith(prefix) ? c.GetType().GetField(n.Key.Substring(prefix.Length), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) : null;
				if (m == null || !m.FieldType.IsArray) continue;
				Array a = Array.CreateInstance(m.FieldType.GetElementType(), n.Value);
				FillEntries(a, m.Name, ((Component)e).gameObject, depth + 1, chain);
				m.SetValue(e, a);
			}
		}

		// An object or (boxed) struct that is there already wired inside, as its prefab would be (false: not one to wire).
		static bool FillInside(object cur, GameObject owner, int depth, List<Type> chain)
		{
			Type ct = cur.GetType();
			if (!IsSerializableType(ct) || depth >= MaxDepth || chain.Contains(ct)) return false;
			chain.Add(ct);
			FillObject(cur, ct, owner, depth + 1, chain);
			chain.RemoveAt(chain.Count - 1);
			return true;
		}

		// Each null entry of a one-dimensional array filled as a single field would be; each struct entry wired inside.
		static void FillEntries(Array a, string name, GameObject owner, int depth, List<Type> chain)
		{
			Type et = a.GetType().GetElementType();
			if (a.Rank != 1 || et.IsArray || (et.IsValueType && !IsSerializableType(et))) return;
			for (int i = 0; i < a.Length; i++)
			{
				if (et.IsValueType)
				{
					object entry = a.GetValue(i);
					FillInside(entry, owner, depth, chain);
					a.SetValue(entry, i);
					continue;
				}
				if (a.GetValue(i) != null) continue;
				object v = Blank(et, name + "[" + i + "]", owner, depth, chain);
				if (v != null) a.SetValue(v, i);
			}
		}

		static bool IsSerializableType(Type ft) => (ft.IsClass || (ft.IsValueType && !ft.IsPrimitive && !ft.IsEnum)) && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && !IsStubType(ft)
			&& ft.Namespace?.StartsWith("System") != true;

		static string TypeKey(Type t) => t.IsNested ? TypeKey(t.DeclaringType) + "." + t.Name : t.Name;

		static Dictionary<string, int> s_ArraySizes;
		static Dictionary<string, int> ArraySizes()
		{
			if (s_ArraySizes != null) return s_ArraySizes;
			var sizes = new Dictionary<string, int>();
			foreach (var pair in ReadPairs("Prefabs/ArraySizes"))
				if (int.TryParse(pair.Value, out int n)) sizes[pair.Key] = n;
			return s_ArraySizes = sizes;
		}

		// The Type.field. (or Type.field[i].) that a FieldValues or ArraySizes line names before its member: the
		// only prefixes SetPrefabValues has anything for, so that the other fields of each placeholder skip both lists.
		static HashSet<string> s_ValuePrefixes;
		static HashSet<string> ValuePrefixes()
		{
			if (s_ValuePrefixes != null) return s_ValuePrefixes;
			var prefixes = new HashSet<string>();
			foreach (string key in (s_FieldValues ??= ReadPairs("Prefabs/FieldValues")).Keys)
				prefixes.Add(key.Substring(0, key.LastIndexOf('.') + 1));
			foreach (string key in ArraySizes().Keys)
				prefixes.Add(key.Substring(0, key.LastIndexOf('.') + 1));
			return s_ValuePrefixes = prefixes;
		}

		// What a prefab holds at a field (src/Resources/Prefabs/Held.txt): Type.field<TAB>what.
		static Dictionary<string, string> s_Held, s_FieldValues;
		static Dictionary<string, string> Held() => s_Held ??= ReadPairs("Prefabs/Held");

		static Dictionary<string, string> ReadPairs(string path)
		{
			var pairs = new Dictionary<string, string>();
			if (Resources.Load(path, typeof(TextAsset)) is TextAsset file)
				foreach (string raw in file.text.Split('\n'))
				{
					string[] parts = raw.Trim().Split('\t');
					if (parts.Length == 2 && !parts[0].StartsWith("#")) pairs[parts[0].Trim()] = parts[1].Trim();
				}
			return pairs;
		}

		// what is another field of the same type: the field's component sits on that field's object (an
		// animation and the check of its end), or with a '/' under it (a group's widgets under its root);
		// else a class: a GameObject field's prefab carries it (a card's class).
		static object BlankHeld(object target, Type t, FieldInfo f, string held, GameObject owner, int depth, List<Type> chain)
		{
			FieldInfo other = Array.Find(Cloner.FieldsOf(t), x => x.Name == held.TrimEnd('/'));
			object at = other?.GetValue(target);
			GameObject atObject = at as GameObject ?? (at as Component)?.gameObject;
			if (held.EndsWith("/")) return atObject != null ? Blank(f.FieldType, f.Name, atObject, depth, chain) : null;
			GameObject go = other != null ? atObject : Blank(typeof(GameObject), f.Name, owner, depth, chain) as GameObject;
			Type ct = other != null ? f.FieldType : AnimatorGraph.FindType(held, typeof(Component));
			if (go == null || ct == null) return null;
			var before = new List<Component>(go.GetComponents<Component>());
			Component c = go.AddComponent(ct);
			foreach (Component added in go.GetComponents<Component>())		// with those it requires, wired as a prefab of its own
				if (!before.Contains(added)) Fill(added, 0, new List<Type> { added.GetType() });
			return f.FieldType == typeof(GameObject) ? go : c;
		}

		static object Blank(Type ft, string name, GameObject owner, int depth, List<Type> chain)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters))
			{
				if (depth >= MaxDepth || chain.Contains(ft)) return null;
				var child = new GameObject(name) { m_Placeholder = true };
				child.transform.SetParent(owner.transform, false);
				if (ft == typeof(GameObject)) return child;
				if (ft == typeof(Transform)) return child.transform;
				Component c = child.AddComponent(ft);
				chain.Add(ft);
				Fill(c, depth + 1, chain);
				chain.RemoveAt(chain.Count - 1);
				return c;
			}
			if (typeof(Object).IsAssignableFrom(ft)) return ft == typeof(Object) ? null : MakeAsset(ft, name);
			if (typeof(Delegate).IsAssignableFrom(ft)) return null;
			if (ft.IsClass && IsSerializableType(ft) && ft.GetConstructor(Type.EmptyTypes) != null && depth < MaxDepth && !chain.Contains(ft))
			{
				object o;
				try { o = Activator.CreateInstance(ft); } catch { return null; }
				chain.Add(ft);
				FillObject(o, ft, owner, depth + 1, chain);
				chain.RemoveAt(chain.Count - 1);
				return o;
			}
			return null;
		}

		// A blank asset of any other type (texture, sprite, clip, material...), named after its path.
		internal static Object MakeAsset(Type type, string name)
		{
			if (type.IsAbstract || type.IsInterface) return null;
			Object o;
			try { o = (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
			o.name = name;
			return o;
		}
	}
}

// The engine's stand-in: blank placeholders for missing art (prefabs answer Find/GetComponent and get their serialized references).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const int MaxDepth = 4;
		// how many blank elements a prefab's list of objects holds (only on the object opened from the prefab)
		const int ListCount = 8;
		static int s_Depth;
		static readonly Dictionary<Type, Type> s_Concrete = new Dictionary<Type, Type>();

		internal static GameObject BlankChild(GameObject parent, string name)
		{
			var go = new GameObject(name) { placeholder = true };
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		// a referenced object sits in a group of its own (named apart, so lookups by name still find the object)
		static GameObject InGroup(GameObject owner, string name, string group)
		{
			Transform g = null;
			foreach (Transform c in owner.transform.m_Children) if (c.gameObject.group && c.name == group) g = c;
			if (g == null) { g = BlankChild(owner, group).transform; g.gameObject.group = true; }
			return BlankChild(g.gameObject, name);
		}

		internal static Component AddFor(GameObject go, Type type)
		{
			Type t = Concrete(type);
			return t == null ? null : go.AddComponent(t);
		}

		static Type Concrete(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.ContainsGenericParameters) return null;
			if (!type.IsAbstract) return type;
			Type t;
			if (s_Concrete.TryGetValue(type, out t)) return t;
			Type[] subs = Subclasses(type);
			t = subs.FirstOrDefault(x => x.Name == "Mesh" + type.Name || x.Name == "Box" + type.Name) ?? subs.FirstOrDefault();
			return s_Concrete[type] = t;
		}

		static Type[] Subclasses(Type type)
		{
			return type.Assembly.GetTypes().Where(x => !x.IsAbstract && !x.ContainsGenericParameters && type.IsAssignableFrom(x)).OrderBy(x => x.Name).ToArray();
		}

		internal static Object NewAsset(Type type, string name)
		{
			if (type.IsAbstract || type.ContainsGenericParameters) return null;
			try
			{
				var o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
				return o;
			}
			catch (Exception) { return null; }
		}

		internal static void Fill(Component c, Func<string, bool> keptNull = null)
		{
			if (s_Depth >= MaxDepth) return;
			s_Depth++;
			try
			{
				foreach (FieldInfo f in Cloner.Fields(c.GetType()))
				{
					// Unity leaves an unassigned serialized reference null. Here, any such
					// reference field, and any serialized string, array, list or plain
					// serializable class field that is still null, gets a blank value. Only the
					// names that keptNull returns true for are left null.
					if (!Cloner.Serialized(f) || f.FieldType.IsValueType || f.GetValue(c) != null || keptNull != null && keptNull(f.Name)) continue;
					object v = Blank(c.gameObject, f.FieldType, f.Name);
					if (v != null) f.SetValue(c, v);
				}
			}
			finally { s_Depth--; }
		}

		static object Blank(GameObject owner, Type ft, string name, string group = null)
		{
			group = group ?? name + " (group)";
			if (ft == typeof(string)) return "";
			if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (ft.IsArray && ft.GetArrayRank() != 1) return null;
				Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
				var items = new List<object>();
				// Only at the first level does a list of GameObjects or components get blank
				// elements: ListCount of them, or one per concrete subclass when the element type
				// is abstract. Deeper lists, and lists of other element types, come out empty.
				if (s_Depth == 1 && (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)))
				{
					// a list of an abstract type holds one of each kind
					Type[] kinds = et.IsAbstract && et != typeof(Component) ? Subclasses(et) : Enumerable.Repeat(et, ListCount).ToArray();
					for (int i = 0; i < kinds.Length; i++)
					{
						object item = Blank(owner, kinds[i], name + "_" + i, name + " (group)");
						if (item == null) continue;
						items.Add(item);
					}
				}
				if (!ft.IsArray) { var list = (System.Collections.IList)Activator.CreateInstance(ft); foreach (object o in items) list.Add(o); return list; }
				Array a = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
				return a;
			}
			// A blank GameObject, Transform or component lives in a child of the owner named by
			// the group. A component type with a static instance of its own type is left null.
			if (ft == typeof(GameObject)) return InGroup(owner, name, group);
			if (ft == typeof(Transform)) return InGroup(owner, name, group).transform;
			if (typeof(Component).IsAssignableFrom(ft))
			{
				// a prefab can't hold the game's singletons (a type with a static `instance` of its own type)
				if (ft.GetMembers(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
					.Any(m => m.Name.Equals("instance", StringComparison.OrdinalIgnoreCase) && ((m as FieldInfo)?.FieldType == ft || (m as PropertyInfo)?.PropertyType == ft))) return null;
				Type ct = Concrete(ft);
				return ct == null ? null : InGroup(owner, name, group).AddComponent(ct);
			}
			if (typeof(Object).IsAssignableFrom(ft)) return NewAsset(ft, name);
			if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
			{
				try { return Activator.CreateInstance(ft); } catch (Exception) { return null; }
			}
			return null;
		}
	}
}

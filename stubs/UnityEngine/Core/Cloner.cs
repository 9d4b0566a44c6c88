// The engine's stand-in: copies a GameObject tree for Instantiate, remapping references inside the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			if (s_Fields.TryGetValue(type, out r)) return r;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return s_Fields[type] = list.ToArray();
		}

		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField"));
		}

		// The game's own classes follow the engine's serialization rules; stand-in classes copy their whole state.
		static bool GameType(Type t) { return t.Assembly.GetName().Name == "Game"; }

		internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(src, null, map, pairs);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			return root;
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, placeholder = src.placeholder, group = src.group };
			if (!src.activeSelf) go.SetActive(false);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) go.transform.SetParentSilently(parent, false);
			foreach (Component c in src.m_Components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n = go.AddRaw(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).enabledRaw = b.enabledRaw;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.m_Children.ToArray()) CopyObject(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				bool game = GameType(f.DeclaringType);
				if (game ? !Serialized(f) : f.IsNotSerialized) continue;
				object v;
				if (Copy(f.GetValue(from), f.FieldType, game, map, depth, out v)) f.SetValue(to, v);
			}
		}

		static bool Copy(object v, Type declared, bool game, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (typeof(Delegate).IsAssignableFrom(declared)) return false;
			if (game && (declared.IsInterface || declared == typeof(object) || declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(Dictionary<,>))) return false;
			// A null field stays null in the copy; Unity's serializer would give a null field of a
			// serializable class a fresh instance.
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			if (depth > 8) return !game;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (Copy(a.GetValue(i), t.GetElementType(), game, map, depth + 1, out e)) copy.SetValue(e, i); }
				result = copy;
				return true;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				var copy = Activator.CreateInstance(t);
				if (copy is IList list)
					foreach (object e in (IList)v) { object c; Copy(e, t.GetGenericArguments()[0], game, map, depth + 1, out c); list.Add(c); }
				else
					foreach (DictionaryEntry e in (IDictionary)v) { object c; Copy(e.Value, t.GetGenericArguments()[1], game, map, depth + 1, out c); ((IDictionary)copy)[e.Key] = c; }
				result = copy;
				return true;
			}
			if (t.IsSerializable && !t.IsAbstract && t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System."))
			{
				object copy = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return !game;
		}
	}
}

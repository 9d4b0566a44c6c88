// The engine's stand-in: what a missing prefab or data asset holds that the code reads, from a small text file at its path
// (`<path>.prefab.json`, `<path>.asset.json` under Resources/). A node is {"active", "components": {"Type": {fields}},
// "children": {"name": node}}; a field's value is a number, text, enum name, list, an object for a serializable class, an
// inline node (or, for a component, just its fields), or "@path" for an object of the prefab ("@" is its root). What a file leaves out stays a blank placeholder;
// a reference set to null stays null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Specs
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		// the references that the prefab being built sets to null: no blanks for them
		static readonly HashSet<KeyValuePair<object, string>> s_Nulls = new HashSet<KeyValuePair<object, string>>();

		internal static string File(string path, string kind)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path + "." + kind + ".json");
			return System.IO.File.Exists(full) ? full : null;
		}

		static JsonElement Read(string file)
		{
			using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				return doc.RootElement.Clone();
		}

		// A prefab: its tree, then the fields, then blanks for what the file leaves null.
		internal static void BuildPrefab(GameObject root, string file)
		{
			var made = new List<Component>();
			JsonElement spec = Read(file);
			var fields = new List<KeyValuePair<Component, JsonElement>>();
			Node(root, spec, made, fields);
			foreach (var p in fields) SetFields(p.Key, p.Value, root, p.Key.gameObject, made);
			foreach (Component c in made) Placeholders.Fill(c, f => s_Nulls.Contains(new KeyValuePair<object, string>(c, f)));
			s_Nulls.Clear();
		}

		internal static Object BuildAsset(Type type, string name, string file)
		{
			Object o = Placeholders.NewAsset(type, name);
			if (o != null) SetFields(o, Read(file), null, null);
			return o;
		}

		static void Node(GameObject go, JsonElement spec, List<Component> made, List<KeyValuePair<Component, JsonElement>> fields)
		{
			JsonElement e;
			if (spec.ValueKind != JsonValueKind.Object) return;
			if (spec.TryGetProperty("active", out e) && !e.GetBoolean()) go.SetActive(false);
			if (spec.TryGetProperty("components", out e))
				foreach (JsonProperty p in e.EnumerateObject())
				{
					Type t = FindType(p.Name);
					Component c = go.m_Components.FirstOrDefault(x => x.GetType() == t) ?? go.AddRaw(t);
					if (!made.Contains(c)) made.Add(c);
					fields.Add(new KeyValuePair<Component, JsonElement>(c, p.Value));
				}
			if (spec.TryGetProperty("children", out e))
				foreach (JsonProperty p in e.EnumerateObject())
					Node(Placeholders.BlankChild(go, p.Name), p.Value, made, fields);
		}

		static void SetFields(object target, JsonElement values, GameObject root, GameObject owner, List<Component> made = null)
		{
			if (values.ValueKind != JsonValueKind.Object) return;
			FieldInfo[] all = Cloner.Fields(target.GetType());
			foreach (JsonProperty p in values.EnumerateObject())
			{
				FieldInfo f = all.FirstOrDefault(x => x.Name == p.Name);
				if (f == null) throw new MissingFieldException(target.GetType().Name, p.Name);
				if (p.Value.ValueKind == JsonValueKind.Null) s_Nulls.Add(new KeyValuePair<object, string>(target, p.Name));
				f.SetValue(target, Value(p.Value, f.FieldType, f.GetValue(target), root, owner, p.Name, made));
			}
		}

		static object Value(JsonElement e, Type t, object current, GameObject root, GameObject owner, string name, List<Component> made)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(e.GetRawText(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = e.EnumerateArray().Select((x, i) => Value(x, et, null, root, owner, name + "_" + i, made)).ToList();
				if (t.IsArray) { Array a = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
				var list = (IList)Activator.CreateInstance(t);
				foreach (object o in items) list.Add(o);
				return list;
			}
			if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go;
				if (e.ValueKind == JsonValueKind.String)
				{
					string path = e.GetString().TrimStart('@').Trim('/');
					go = path.Length == 0 ? root : root.transform.Find(path)?.gameObject;
					if (go == null) throw new ArgumentException("no object " + path + " in " + root.name);
				}
				else
				{
					go = Placeholders.BlankChild(owner, name);
					var fields = new List<KeyValuePair<Component, JsonElement>>();
					// an object without a node's keys holds the fields of the referenced component
					if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && !new[] { "active", "components", "children" }.Any(k => e.TryGetProperty(k, out _)))
					{
						Component own = go.AddRaw(t);
						made.Add(own);
						fields.Add(new KeyValuePair<Component, JsonElement>(own, e));
					}
					else Node(go, e, made, fields);
					foreach (var p in fields) SetFields(p.Key, p.Value, root, p.Key.gameObject, made);
				}
				if (t == typeof(GameObject)) return go;
				if (t == typeof(Transform)) return go.transform;
				Component c = go.GetComponent(t);
				if (c != null && !made.Contains(c)) made.Add(c);
				return c;
			}
			if (typeof(Object).IsAssignableFrom(t)) return Placeholders.NewAsset(t, e.ValueKind == JsonValueKind.String ? e.GetString() : name);
			object v = current ?? (t.IsValueType ? Activator.CreateInstance(t) : t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
			if (e.ValueKind == JsonValueKind.Array)
			{
				// a vector or colour as its numbers, in the order of its fields
				FieldInfo[] fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
				JsonElement[] xs = e.EnumerateArray().ToArray();
				for (int i = 0; i < xs.Length; i++) fs[i].SetValue(v, Value(xs[i], fs[i].FieldType, null, root, owner, name, made));
				return v;
			}
			SetFields(v, e, root, owner, made);
			return v;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (s_Types.TryGetValue(name, out t)) return t;
			IEnumerable<Type> all = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Game" ? 0 : 1)
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null); } });
			t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t == null) throw new TypeLoadException("no component type " + name);
			return s_Types[name] = t;
		}
	}
}

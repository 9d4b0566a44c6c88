// The engine's stand-in: Resources. Text assets are read from Resources/ beside the program; other assets are blank placeholders,
// set as their file under Resources/ says where there is one (Specs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_Extensions = { ".txt", ".csv", ".json", ".bytes", ".xml" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = type.FullName + ":" + path;
			Object o;
			if (s_Cache.TryGetValue(key, out o) && o) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			o = null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null) o = new TextAsset(File.ReadAllBytes(file)) { name = name };
				else if (type == typeof(TextAsset)) return null;
			}
			if (o == null)
			{
				// a language's override of an asset (i18n_<language>/<path>) is there only where its file is: else the game loads <path>
				if (path.StartsWith("i18n_") && FindFile(path) == null && Specs.File(path, "prefab") == null && Specs.File(path, "asset") == null) return null;
				// A path with no asset still gives a blank template object or one of its
				// components in this stub, while Unity's Resources.Load gives null for a path it
				// can't find.
				if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
				{
					GameObject template = Template(path, name);
					o = type == typeof(GameObject) || type == typeof(Object) ? template : (Object)template.GetComponent(type);
				}
				else
				{
					string spec = Specs.File(path, "asset");
					o = spec != null ? Specs.BuildAsset(type, name, spec) : Placeholders.NewAsset(type, name);
				}
			}
			if (o != null) s_Cache[key] = o;
			return o;
		}

		static GameObject Template(string path, string name)
		{
			Object o;
			if (s_Cache.TryGetValue("prefab:" + path, out o) && o) return (GameObject)o;
			var go = new GameObject(name) { isAsset = true, placeholder = true };
			s_Cache["prefab:" + path] = go;
			string spec = Specs.File(path, "prefab");
			if (spec != null) Specs.BuildPrefab(go, spec);
			return go;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in s_Extensions) if (File.Exists(full + ext)) return full + ext;
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// UnloadAsset does nothing in this stub, while Unity frees the given asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		/// <summary>
		/// This stub returns an operation that is already done and unloads nothing, while Unity
		/// frees unused assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
	}
}

// The start: plays Unity's part (scenes, frame loop, the view scripts of the missing prefabs) and stands for the touch screen with typed lines.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Zenlavio.UI;

namespace Start
{
	public static class Program
	{
		public const string Usage = "commands: tap <View> <Method> [args] | type <View> <input> [text] | point <x> <y> | show | wait <frames|View> | quit";
		const int WaitLimit = 900;
		public static bool Paced = true;
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		static readonly Assembly s_Game = typeof(UIMgr).Assembly;
		static double s_Next;
		static Dictionary<string, Type> s_Views;

		// Start [settings file] [--unpaced]: lines from standard input are run between frames; frames go on until the game quits.
		public static int Main(string[] args)
		{
			Boot(args.FirstOrDefault(a => !a.StartsWith("--")));
			if (args.Contains("--unpaced")) Paced = false;
			var lines = new ConcurrentQueue<string>();
			var reader = new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Enqueue(l); }) { IsBackground = true };
			reader.Start();
			while (true)
			{
				string line, output;
				while (!EngineLoop.QuitRequested && lines.TryDequeue(out line))
					if ((output = Run(line)).Length > 0) Console.WriteLine(output);
				Frame();
				if (EngineLoop.QuitRequested) return 0;
			}
		}

		// Reads the settings, registers the scenes and builds the startup scene (once a process).
		public static void Boot(string settingsFile = null)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(settingsFile ?? Path.Combine(AppContext.BaseDirectory, "start.json"))))
			{
				JsonElement e;
				if (doc.RootElement.TryGetProperty("paced", out e)) Paced = e.GetBoolean();
				if (doc.RootElement.TryGetProperty("baseConfigVO", out e)) Scenes.baseConfigJson = e.GetRawText();
			}
			s_Views = new Dictionary<string, Type>();
			foreach (Type t in s_Game.GetTypes().Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(MonoBehaviour).IsAssignableFrom(t)))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Name == "PrefabPath" || f.Name == "PREFAB_PATH" || f.Name == "m_strPrefabPath") && f.GetValue(null) is string path) s_Views[path] = t;
			Observers.Facade.Instance.RegisterObserver(UIMgr.OPEN_ONE_VIEW, OpenedView);
			Scenes.Register();
			Scenes.BuildStartup();
		}

		// A view's prefab holds its script: a view opened from a prefab path gets the class that names that path.
		static bool OpenedView(Observers.Interfaces.INotification note)
		{
			Type t;
			GameObject go = UIMgr.instance.Get(note.Body as string);
			if (go != null && s_Views.TryGetValue((string)note.Body, out t) && go.GetComponent(t) == null) go.AddComponent(t);
			return true;
		}

		public static void Frame()
		{
			EngineLoop.Frame();
			if (!Paced) return;
			s_Next = Math.Max(s_Next + EngineLoop.FrameTime, s_Clock.Elapsed.TotalSeconds - 0.5);
			double wait = s_Next - s_Clock.Elapsed.TotalSeconds;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
		}

		// Runs one typed line and returns what it prints ("" when there is nothing to say).
		public static string Run(string line)
		{
			string[] w = (line ?? "").Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return "";
			try
			{
				switch (w[0])
				{
					case "tap": if (w.Length >= 3) return Tap(w[1], w[2], w.Length > 3 ? Words(w[3]) : new string[0]); break;
					case "type": if (w.Length >= 3) return TypeInto(w[1], w[2], w.Length == 4 ? w[3] : ""); break;
					case "point": if (w.Length == 3) { Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0f); return ""; } break;
					case "show": return Show();
					case "wait": if (w.Length == 2) return Wait(w[1]); break;
					case "quit": Application.Quit(); return "";
				}
			}
			catch (Exception e)
			{
				e = (e as TargetInvocationException)?.InnerException ?? e;
				UnityEngine.Debug.LogException(e);
				return "error: " + e.Message;
			}
			return Usage;
		}

		// A line's arguments: words apart, or a run in double quotes as one (a name with spaces).
		static string[] Words(string args)
		{
			return Regex.Matches(args, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		}

		// The open views, oldest first: what UIMgr has put under its root.
		static IEnumerable<GameObject> OpenViews()
		{
			UIMgr ui = UIMgr.instance;
			if (ui == null || ui.root == null) yield break;
			foreach (Transform t in ui.root) if (ui.uiCamera == null || t != ui.uiCamera.transform) yield return t.gameObject;
		}

		// A view, or a row's script within one; "Name#2" is the second of that name (rows cloned from one template).
		static MonoBehaviour FindView(string name)
		{
			int hash = name.LastIndexOf('#'), n;
			if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) n = 1;
			else name = name.Substring(0, hash);
			List<GameObject> views = OpenViews().Where(v => v.activeInHierarchy).Reverse().ToList();
			Func<MonoBehaviour, bool> named = mb => mb.GetType().Name == name || mb.GetType().FullName == name;
			return views.SelectMany(v => v.GetComponents<MonoBehaviour>()).Where(named).Skip(n - 1).FirstOrDefault()
				?? views.SelectMany(v => v.GetComponentsInChildren<MonoBehaviour>()).Where(named).Skip(n - 1).FirstOrDefault();
		}

		// A script of the scene, for a view of that name that is not open: a touch on the scene reaches it (the home camera's tap).
		static MonoBehaviour FindSceneScript(string name)
		{
			Type t = s_Game.GetTypes().FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(MonoBehaviour).IsAssignableFrom(x));
			return t == null ? null : UnityEngine.Object.FindObjectOfType(t) as MonoBehaviour;
		}

		// A tap calls the handler the button is wired to: a public method of the view, with its arguments (a missing one passes its default);
		// on a scene script, the method that a touch's hit reaches (headless there are no touches to hit anything), whatever its access.
		static string Tap(string view, string method, string[] args)
		{
			MonoBehaviour v = FindView(view);
			BindingFlags access = BindingFlags.Public;
			if (v == null && (v = FindSceneScript(view)) != null) access |= BindingFlags.NonPublic;
			if (v == null) return "no open view " + view;
			Func<ParameterInfo, bool> rest = p => p.IsDefined(typeof(ParamArrayAttribute));
			MethodInfo[] ms = v.GetType().GetMethods(BindingFlags.Instance | access).Where(m => m.Name == method && m.GetParameters().Count(p => !rest(p)) <= Math.Max(1, args.Length)).ToArray();
			MethodInfo mi = ms.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? ms.FirstOrDefault();
			if (mi == null) return view + " has no public method " + method;
			// a params array that the line leaves out is empty, as the language passes it
			object[] values = mi.GetParameters().Select((p, i) => i >= args.Length && rest(p) ? Array.CreateInstance(p.ParameterType.GetElementType(), 0) : Arg(v, p.ParameterType, i < args.Length ? args[i] : null)).ToArray();
			// a toggle whose onChange calls this handler told it as the click switched it on (a click on an already-on one in a group does nothing more)
			if (values.OfType<Component>().SelectMany(c => c.GetComponents<Component>().OfType<UIToggle>()).Any(t => t.value && t.onChange.Any(d => d != null && d.target == v && d.methodName == method))) return "";
			mi.Invoke(v, values);
			return "";
		}

		// An argument: the object of that name in the view (its GameObject, its component of the type, or else the first field or
		// property of the type on one of its game components, as a row holds its data), or else text, a number or an enum value.
		static object Arg(MonoBehaviour view, Type t, string arg)
		{
			if (arg == null || arg == "null") return t.IsValueType ? Activator.CreateInstance(t) : null;
			Transform found = Named(view, arg);
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			object o = found == null ? null : t == typeof(GameObject) ? found.gameObject : typeof(Component).IsAssignableFrom(t) ? found.gameObject.GetComponent(t) : null;
			o = o ?? found?.GetComponents<Component>().Where(c => c.GetType().Assembly == s_Game).SelectMany(c => c.GetType().GetFields(F).Where(f => t.IsAssignableFrom(f.FieldType)).Select(f => f.GetValue(c))
				.Concat(c.GetType().GetProperties(F).Where(p => t.IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0).Select(p => p.GetValue(c)))).FirstOrDefault();
			// a tab's toggle is switched on as a click switches it, before its handler runs
			if (o is UIToggle toggle && !toggle.value) toggle.value = true;
			// and so is a row's own toggle in a group (a hero's avatar in the hero bar), when the handler takes the row
			UIToggle row = o is Component && !(o is UIToggle) ? found.GetComponents<Component>().OfType<UIToggle>().FirstOrDefault() : null;
			if (row != null && row.group != 0 && !row.value) row.value = true;
			if (o != null) return o;
			if (t == typeof(string)) return arg;
			if (t.IsEnum) return Enum.Parse(t, arg, true);
			if (t.IsPrimitive) return Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
			throw new ArgumentException("can't pass " + arg + " as " + t.Name);
		}

		// Rows cloned from one template share a name: "name#2" is the second object of that name in the view.
		// For a scene script, an object not under it is the scene's object of that name (a character at home is named after its player).
		static Transform Named(MonoBehaviour view, string arg)
		{
			int hash = arg.LastIndexOf('#'), n;
			if (hash < 0 || !int.TryParse(arg.Substring(hash + 1), out n)) { n = 1; hash = arg.Length; }
			string name = arg.Substring(0, hash);
			return view.GetComponentsInChildren<Transform>(true).Where(x => x.name == name).Skip(n - 1).FirstOrDefault()
				?? (view.transform.root == UIMgr.instance.root.root ? null : GameObject.Find(name)?.transform);
		}

		// Typing into an input field (or the label that a name field reads): the view's field of that name, or the object of
		// that name in the view. The text may be empty.
		static string TypeInto(string view, string input, string text)
		{
			MonoBehaviour v = FindView(view);
			if (v == null) return "no open view " + view;
			object field = null;
			for (Type t = v.GetType(); t != null && field == null; t = t.BaseType)
				field = t.GetField(input, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.GetValue(v);
			Transform named = field == null ? Named(v, input) : null;
			field = field ?? (object)named?.GetComponent<UIInput>() ?? named?.GetComponent<UILabel>();
			if (field is UIInput i) i.value = text;
			else if (field is UILabel l) l.text = text;
			else return "no input " + input + " in " + view;
			return "";
		}

		// Each open view: its prefab path, its scripts, and the texts of its visible labels.
		static string Show()
		{
			var sb = new StringBuilder();
			foreach (GameObject v in OpenViews())
			{
				sb.Append(v.name);
				foreach (MonoBehaviour mb in v.GetComponents<MonoBehaviour>()) if (mb.GetType().Assembly == s_Game) sb.Append(' ').Append(mb.GetType().Name);
				sb.AppendLine(v.activeInHierarchy ? "" : " (hidden)");
				if (v.activeInHierarchy)
					foreach (UILabel l in v.GetComponentsInChildren<UILabel>())
						if (l.text.Length > 0) sb.Append("  ").Append(l.name).Append(": ").AppendLine(l.text.Replace("\n", "\\n"));
			}
			return sb.Length > 0 ? sb.ToString().TrimEnd() : "no open views";
		}

		static string Wait(string what)
		{
			int n;
			if (int.TryParse(what, out n))
			{
				for (int i = 0; i < n && !EngineLoop.QuitRequested; i++) Frame();
				return "";
			}
			for (int i = 0; i < WaitLimit && !EngineLoop.QuitRequested; i++)
			{
				if (FindView(what) != null) return "";
				Frame();
			}
			return FindView(what) != null ? "" : "timeout waiting for " + what;
		}
	}
}

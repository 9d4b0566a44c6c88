// The engine's stand-in: the frame loop that the start calls, with coroutines, Invoke, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Each Frame moves the clock by exactly this step however much real time passed, where
		/// Unity measures the real time between frames.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		public static bool QuitRequested { get; internal set; }

		sealed class Invocation { public MonoBehaviour mb; public string method; public float at, rate; }

		internal static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Object> s_Destroys = new List<Object>();
		static readonly List<KeyValuePair<string, AsyncOperation>> s_Loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static bool s_QuitSent;

		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		public static void Frame()
		{
			Time.Advance(FrameTime);
			StartNew();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Each("Update");
			RunCoroutines(false);
			RunInvokes();
			Each("LateUpdate");
			// objects destroyed before the frame's end (as before rendering), then the end-of-frame coroutines
			RunDestroys();
			RunCoroutines(true);
			RunLoads();
			// Unity's Quit ends the player; here it only sets a flag, and the host loop must stop
			// itself after OnApplicationQuit goes out once to every live behaviour.
			if (QuitRequested && !s_QuitSent)
			{
				s_QuitSent = true;
				foreach (MonoBehaviour mb in s_Live.ToArray()) if (!mb.destroyed) Messages.Send(mb, "OnApplicationQuit");
			}
		}

		static void StartNew()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				var pending = s_Live.Where(mb => !mb.m_Started && !mb.destroyed && mb.isActiveAndEnabled).ToList();
				if (pending.Count == 0) return;
				foreach (MonoBehaviour mb in pending)
				{
					if (mb.m_Started || mb.destroyed || !mb.isActiveAndEnabled) continue;
					mb.m_Started = true;
					if (Messages.Send(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
				}
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in s_Live.ToArray())
				if (mb.m_Started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Send(mb, message);
		}

		internal static void Forget(MonoBehaviour mb)
		{
			s_Live.Remove(mb);
			StopCoroutines(mb, null);
			s_Invokes.RemoveAll(i => ReferenceEquals(i.mb, mb));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (ReferenceEquals(co.owner, owner) && (which == null || which(co))) { co.done = true; s_Coroutines.Remove(co); }
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); moved = false; co.stack.Clear(); }
				if (co.done) return;
				if (!moved)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; s_Coroutines.Remove(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine other && other.done) continue;
				if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
				co.wait = y;
				co.frame = Time.frameCount;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= co.frame) return false;
			if (w is WaitForSeconds) return Time.time >= co.until;
			if (w is Coroutine c) return c.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; s_Coroutines.Remove(co); continue; }
				if (Ready(co, endOfFrame)) Step(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			s_Invokes.Add(new Invocation { mb = mb, method = method, at = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_Invokes.Any(i => ReferenceEquals(i.mb, mb) && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(inv) || Time.time < inv.at) continue;
				if (inv.mb.destroyed) { s_Invokes.Remove(inv); continue; }
				if (inv.rate > 0f) inv.at += inv.rate; else s_Invokes.Remove(inv);
				var m = Messages.Find(inv.mb.GetType(), inv.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.method + " couldn't be called.");
				else Messages.Call(inv.mb, m, null);
			}
		}

		internal static void ScheduleDestroy(Object obj) { s_Destroys.Add(obj); }

		static void RunDestroys()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				if (s_Destroys.Count == 0) return;
				var due = s_Destroys.ToList();
				s_Destroys.Clear();
				foreach (Object o in due) if (!o.destroyed) o.DestroyNow();
			}
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			var op = new AsyncOperation();
			s_Loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}
		internal static string SceneName(int index) { return index >= 0 && index < s_SceneOrder.Count ? s_SceneOrder[index] : index.ToString(); }

		static void RunLoads()
		{
			if (s_Loads.Count == 0) return;
			var loads = s_Loads.ToList();
			s_Loads.Clear();
			foreach (var l in loads)
			{
				string name = l.Key;
				foreach (GameObject go in GameObject.SceneObjects(true).ToList())
					if (go.transform.m_Parent == null && !go.dontDestroy && !go.destroyed) go.DestroyNow();
				Application.loadedLevelName = name;
				Action build;
				// An unknown name, including the number that SceneName gives for an index outside
				// the registered list, still clears the scene and leaves it empty, where Unity
				// logs an error and keeps the current scene.
				if (s_Scenes.TryGetValue(name, out build))
				{
					try { build(); } catch (Exception e) { Debug.LogException(e); }
				}
				l.Value.m_Done = true;
			}
		}
	}
}

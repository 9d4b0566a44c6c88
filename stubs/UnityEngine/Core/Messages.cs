// The engine's stand-in: finds the messages (Awake, Update, ...) on a component by name, whatever their access.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (s_Cache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length == argc) { m = mi; break; }
			return s_Cache[key] = m;
		}

		internal static object Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			return m == null ? null : Call(mb, m, null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
	}
}

// NGUI replacement: EventDelegate, a callback or a method found by name on a target, with parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public object value;
		// an object of the prefab passed as the argument: the method gets its component of the parameter's type
		public GameObject obj;
		// with a field named, the argument is that field (or property) of the object's first component that has it
		public string field;
		public Parameter() { }
		public Parameter(object val) { value = val; }
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Parameter[] mParameters;
	Callback mCachedCallback;
	MethodInfo mMethod;
	bool mCached;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public EventDelegate(Callback call)
	{
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
		mCached = true;
	}

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCached = false; mCachedCallback = null; mParameters = null; } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; mCached = false; mCachedCallback = null; mParameters = null; } }
	public Parameter[] parameters { get { Cache(); return mParameters; } }

	void Cache()
	{
		if (mCached) return;
		mCached = true;
		mMethod = null;
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
			mMethod = t.GetMethod(mMethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (mMethod == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return; }
		ParameterInfo[] info = mMethod.GetParameters();
		if (info.Length == 0) mParameters = null;
		else if (mParameters == null || mParameters.Length != info.Length)
		{
			mParameters = new Parameter[info.Length];
			for (int i = 0; i < info.Length; i++) mParameters[i] = new Parameter();
		}
	}

	public bool Execute()
	{
		Cache();
		if (mCachedCallback != null) { mCachedCallback(); return true; }
		if (mMethod == null || mTarget == null) return false;
		ParameterInfo[] info = mMethod.GetParameters();
		object[] args = mParameters == null ? null : new object[mParameters.Length];
		for (int i = 0; args != null && i < args.Length; i++)
		{
			Parameter p = mParameters[i];
			args[i] = p == null ? null : p.value ?? (p.obj != null && !string.IsNullOrEmpty(p.field) ? Field(p.obj, p.field) :
				p.obj != null && typeof(Component).IsAssignableFrom(info[i].ParameterType) ? p.obj.GetComponent(info[i].ParameterType) : p.obj);
		}
		mMethod.Invoke(mTarget, args);
		return true;
	}

	static object Field(GameObject go, string name)
	{
		const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		foreach (Component c in go.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(name, all);
			if (f != null) return f.GetValue(c);
			PropertyInfo pi = c.GetType().GetProperty(name, all);
			if (pi != null) return pi.GetValue(c, null);
		}
		return null;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count;)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.mCachedCallback == callback) return d;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}

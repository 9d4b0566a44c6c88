// The engine's stand-in: UnityEngine.Object, with destroy/instantiate and the "destroyed is null" rule.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal bool destroyed;
		int m_Id = System.Threading.Interlocked.Increment(ref s_NextId);
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return m_Id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.SceneObjects(false))
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object Instantiate(Object original) { return Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		static Object Clone(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Copying a non-GameObject asset field by field leaves its arrays, lists and
				// referenced objects shared with the original. Unity's Instantiate gives the copy
				// its own serialized data.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Id = System.Threading.Interlocked.Increment(ref s_NextId);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = Cloner.CopyTree(src, map);
			clone.name = src.name + "(Clone)";
			if (src.transform.parent != null) { clone.transform.localPosition = src.transform.position; clone.transform.localRotation = src.transform.rotation; }
			if (clone.activeInHierarchy) clone.Activate(true);
			return map[original];
		}
	}
}

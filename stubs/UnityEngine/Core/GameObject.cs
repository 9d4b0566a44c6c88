// The engine's stand-in: GameObject, with active state, components and lookup by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool isAsset, placeholder, group, dontDestroy, dying;
		bool m_Active = true;
		Transform m_Transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Transform = (Transform)AddRaw(typeof(Transform));
			s_All.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; ; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_Active) return false;
					if (t.m_Parent == null) return !t.m_GameObject.isAsset;
				}
			}
		}
		internal bool ActiveChain(bool includeInactive)
		{
			if (includeInactive) return true;
			for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_Active) return false;
			return true;
		}

		public void SetActive(bool value)
		{
			if (m_Active == value || destroyed) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) Activate(!was);
		}

		internal void Activate(bool on)
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (activeInHierarchy != on) return;
				if (c is MonoBehaviour mb && !mb.destroyed) { if (on) mb.Wake(); else mb.Sleep(); }
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_Active && child.m_GameObject.activeInHierarchy == on) child.m_GameObject.Activate(on);
		}

		internal static IEnumerable<GameObject> SceneObjects(bool includeInactive)
		{
			foreach (GameObject go in s_All.ToArray())
				if (!go.destroyed && (includeInactive ? !go.transform.root.gameObject.isAsset : go.activeInHierarchy)) yield return go;
		}

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in SceneObjects(false))
			{
				Transform t = go.m_Transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.m_Parent; i--; }
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}

		/// <summary>
		/// Adds only a mesh filter and a mesh renderer; Unity's primitives also get the shape's
		/// mesh and a matching collider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			return go;
		}

		internal Component AddRaw(Type type)
		{
			GameObject prev = Component.s_Pending;
			Component.s_Pending = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			finally { Component.s_Pending = prev; }
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (CustomAttributeData a in type.GetCustomAttributesData())
				if (a.AttributeType.Name == "RequireComponent")
					foreach (var arg in a.ConstructorArguments)
						if (arg.Value is Type req && GetComponent(req) == null) AddComponent(req);
			Component c = AddRaw(type);
			if (placeholder) Placeholders.Fill(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}

		Component Own(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// On a placeholder object a missing component comes from Placeholders.AddFor, and the
			// lookups below do the same, where Unity's GetComponent gives null.
			return placeholder ? Placeholders.AddFor(this, type) : null;
		}
		public T GetComponent<T>() { return (T)(object)Own(typeof(T)); }
		public Component GetComponent(Type type) { return Own(type); }
		public T[] GetComponents<T>() { return m_Components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

		void Collect(Type type, bool includeInactive, List<Component> into, bool first)
		{
			if (!ActiveChain(includeInactive)) return;
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.destroyed) { into.Add(c); if (first) return; }
			foreach (Transform child in m_Transform.m_Children)
			{
				child.m_GameObject.Collect(type, includeInactive, into, first);
				if (first && into.Count > 0) return;
			}
		}
		public T GetComponentInChildren<T>()
		{
			var list = new List<Component>();
			Collect(typeof(T), false, list, true);
			return (T)(object)(list.Count > 0 ? list[0] : placeholder ? Placeholders.AddFor(this, typeof(T)) : null);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(typeof(T), includeInactive, list, false);
			// asked for what it holds, hidden parts too, a placeholder's children hold a blank one (on a child, so clearing spares this)
			if (list.Count == 0 && includeInactive && placeholder) list.Add(Placeholders.AddFor(Placeholders.BlankChild(this, typeof(T).Name), typeof(T)));
			return list.Where(c => c != null).Cast<T>().ToArray();
		}
		public T GetComponentInParent<T>()
		{
			Type type = typeof(T);
			GameObject top = this;
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				foreach (Component c in t.m_GameObject.m_Components) if (type.IsInstanceOfType(c) && !c.destroyed) return (T)(object)c;
				if (t.m_GameObject.placeholder) top = t.m_GameObject;
			}
			return (T)(object)(top.placeholder ? Placeholders.AddFor(top, type) : null);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					MethodInfo m = Messages.Find(c.GetType(), methodName, 1) ?? Messages.Find(c.GetType(), methodName, 0);
					if (m == null) continue;
					found = true;
					Messages.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		internal override void DestroyNow()
		{
			if (destroyed || dying) return;
			dying = true;
			if (activeInHierarchy) foreach (Component c in m_Components.ToArray()) if (c is MonoBehaviour mb) mb.Sleep();
			for (int i = m_Components.Count - 1; i >= 0; i--)
				if (i < m_Components.Count && !(m_Components[i] is Transform)) m_Components[i].DestroyNow();
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.DestroyNow();
			m_Transform.m_Parent?.m_Children.Remove(m_Transform);
			m_Transform.m_Parent = null;
			s_All.Remove(this);
			m_Transform.destroyed = true;
			destroyed = true;
		}
	}
}

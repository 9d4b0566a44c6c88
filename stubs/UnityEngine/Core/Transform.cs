// The engine's stand-in: Transform, the hierarchy and its parent/child position math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_Pos = Vector3.zero, m_Scale = Vector3.one;
		Quaternion m_Rot = Quaternion.identity;

		public Vector3 localPosition { get { return m_Pos; } set { m_Pos = value; } }
		public Quaternion localRotation { get { return m_Rot; } set { m_Rot = value; } }
		public Vector3 localScale { get { return m_Scale; } set { m_Scale = value; } }
		public Vector3 localEulerAngles { get { return m_Rot.eulerAngles; } set { m_Rot = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return m_Parent == null ? m_Pos : m_Parent.TransformPoint(m_Pos); }
			set { m_Pos = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_Rot : Mul(m_Parent.rotation, m_Rot); }
			set { m_Rot = m_Parent == null ? value : Mul(Inv(m_Parent.rotation), value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_Scale : Scale(m_Parent.lossyScale, m_Scale); } }
		public Vector3 up { get { return Rot(rotation, Vector3.up); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_Pos + Rot(m_Rot, Scale(m_Scale, p));
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = Rot(Inv(m_Rot), q - m_Pos);
			return new Vector3(Div(v.x, m_Scale.x), Div(v.y, m_Scale.y), Div(v.z, m_Scale.z));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (len < 1e-6f) return;
			double h = angle * Math.PI / 360.0, s = Math.Sin(h) / len;
			m_Rot = Mul(m_Rot, new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h)));
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.x * d.x + d.y * d.y + d.z * d.z > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			SetParentSilently(p, worldPositionStays);
			if (was != go.activeInHierarchy) go.Activate(!was);
		}
		internal void SetParentSilently(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_Scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
		}
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
		/// Unity throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }
		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place in this stub, while Unity reorders root objects
			// within the scene.
			if (m_Parent == null) return;
			var list = m_Parent.m_Children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
				foreach (Transform g in t.m_Children) if (next == null && g.gameObject.group) foreach (Transform c in g.m_Children) if (c.name == part) { next = c; break; }
				if (next == null)
				{
					// Unlike Unity, which gives null for a missing child, a placeholder object
					// answers by making a blank child of that name, and children inside groups are
					// searched as well.
					if (!t.gameObject.placeholder) return null;
					next = Placeholders.BlankChild(t.gameObject, part).transform;
				}
				t = next;
			}
			return t;
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Quaternion Inv(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		static Vector3 Rot(Quaternion q, Vector3 v)
		{
			float x = q.x * 2f, y = q.y * 2f, z = q.z * 2f;
			float xx = q.x * x, yy = q.y * y, zz = q.z * z, xy = q.x * y, xz = q.x * z, yz = q.y * z;
			float wx = q.w * x, wy = q.w * y, wz = q.w * z;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}
	}
}

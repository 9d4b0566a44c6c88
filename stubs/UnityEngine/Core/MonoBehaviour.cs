// The engine's stand-in: MonoBehaviour, with its messages, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_EnableSent;

		internal void Wake()
		{
			if (destroyed) return;
			if (!m_Awoken)
			{
				m_Awoken = true;
				EngineLoop.s_Live.Add(this);
				Messages.Send(this, "Awake");
				if (destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
			}
			if (enabledRaw && !m_EnableSent) { m_EnableSent = true; Messages.Send(this, "OnEnable"); }
		}

		internal void Sleep()
		{
			if (m_EnableSent) { m_EnableSent = false; Messages.Send(this, "OnDisable"); }
			EngineLoop.StopCoroutines(this, null);
		}

		internal void SetEnabledState(bool on)
		{
			if (on) Wake();
			else if (m_EnableSent) { m_EnableSent = false; Messages.Send(this, "OnDisable"); }
		}

		internal void Teardown()
		{
			if (m_EnableSent) { m_EnableSent = false; Messages.Send(this, "OnDisable"); }
			if (m_Awoken) Messages.Send(this, "OnDestroy");
			EngineLoop.Forget(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, 1 - (value == null ? 0 : 1));
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = Messages.Call(this, m, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			return routine == null ? null : EngineLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, c => c.root == routine); }
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
	}
}

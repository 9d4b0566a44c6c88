/*
 * Destroys a GameObject after a delay, counted in scaled or unscaled time, either directly or
 * through BattleResMgr. Begin attaches or reuses a single DelayDestroy per host, so a second call
 * replaces the remaining delay and options instead of adding another timer. A zero or negative
 * delay destroys at once.
 */
using System;
using UnityEngine;

namespace Zenlavio.Helper
{
	public class DelayDestroy : MonoBehaviour
	{
		public float delayTime;
		public bool ignoreTimeScale;
		public bool usingBattleResMgr;
		
		public static void Begin(float delayTime, GameObject host, bool ignoreTimeScale, bool usingBattleResMgr = false)
		{
			if (null == host)
			{
				return;
			}

			if (delayTime <= 0)
			{
				if (null != host)
				{
					UnityEngine.Object.Destroy(host);
				}
			}
			else
			{
				// ?? on a Unity object skips Unity's overloaded null check, so the comparison is
				// written out to treat a destroyed component as missing.
				var existing = host.GetComponent<DelayDestroy>();
				var delayDestroy = existing != null ? existing : host.AddComponent<DelayDestroy>();
				delayDestroy.delayTime = delayTime;
				delayDestroy.ignoreTimeScale = ignoreTimeScale;
				delayDestroy.usingBattleResMgr = usingBattleResMgr;
			}
		}
		
		void Update()
		{
			this.delayTime -= !this.ignoreTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
			if (this.delayTime <= 0.0f)
			{
				if (this.usingBattleResMgr)
				{
					Zenlavio.Battle.BattleResMgr.instance.DestroyRescource(gameObject);
				}
				else
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
	}
}

/*
 * Runs an action after a delay, optionally several times with the same period, then removes only
 * this component. Begin always adds a new component with repeatCount 1, so callers who want
 * repeats raise repeatCount on the returned object. Example: a delay of 0.5 and repeatCount 3 fire
 * at about 0.5, 1.0 and 1.5 seconds.
 */
using System;
using UnityEngine;

namespace Zenlavio.Helper
{
	public class DelayDoSomething : MonoBehaviour
	{
		public float delayTimeRaw;
		public float delayTime;

		public bool ignoreTimeScale;

		public Action<object> action;
		public object param;
		public int repeatCount;

		public static DelayDoSomething Begin(float delayTime, GameObject go, Action<object> action, object param = null)
		{
			DelayDoSomething dds = go.AddComponent<DelayDoSomething>();
			dds.delayTimeRaw = dds.delayTime = delayTime;
			dds.action = action;
			dds.param = param;
			dds.repeatCount = 1;
			return dds;
		}

		private void Update()
		{
			this.delayTime -= !this.ignoreTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
			if (this.delayTime <= 0f)
			{
				// The timer is reset and the count decremented before the call, so the action
				// itself can change delayTime or repeatCount for the next round.
				this.delayTime = this.delayTimeRaw;
				this.repeatCount--;
				if (this.action != null)
				{
					this.action(this.param);
				}
				if (this.repeatCount <= 0)
				{
					UnityEngine.Object.Destroy(this);
				}
			}
		}
	}
}

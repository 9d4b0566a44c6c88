/*
 * Sets stepIndex in Awake from NewHandProxy, keyed by the concrete subclass type.
 */
using UnityEngine;
using Zenlavio.NewHand.Model;

namespace Zenlavio.NewHand.Controller {
	public abstract class StepBase : MonoBehaviour
	{
		public uint stepIndex;

		protected StepBase ()
		{
		}

		protected virtual void Awake ()
		{
			stepIndex = NewHandProxy.instance.GetStepIndex(this.GetType());
		}
	}
}

/*
 * Base component for task views holding one TaskInfo through an abstract property.
 */
using UnityEngine;

namespace Zenlavio.Task.Model
{
	public abstract class AbstractTaskView : MonoBehaviour, ITaskView
	{
		public abstract TaskInfo TaskInfo
		{
			get;
			set;
		}
	}
}

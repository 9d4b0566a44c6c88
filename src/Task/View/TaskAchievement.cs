/*
 * Keeps the assigned TaskInfo in a private field behind the abstract view's property.
 */
using Zenlavio.Task.Model;
using UnityEngine;
namespace Zenlavio.Task.View
{
	public class TaskAchievement : AbstractTaskView
	{
		private TaskInfo _taskInfo;
		public override TaskInfo TaskInfo
		{
			get
			{
				return this._taskInfo;
			}
			set
			{
				this._taskInfo = value;
			}
		}
	}
}

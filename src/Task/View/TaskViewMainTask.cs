/*
 * Tab panel that only stores the TaskInfo TaskView's CurrentTaskInfo pushes into it.
 */
using GameBase.Language;
using Zenlavio.Task.Model;
using UnityEngine;

namespace Zenlavio.Task.View
{
	public class TaskViewMainTask : AbstractTaskView
	{
		private TaskInfo _taskInfo;
		public override TaskInfo TaskInfo
		{
			get { return _taskInfo; }
			set { _taskInfo = value; }
		}
	}
}

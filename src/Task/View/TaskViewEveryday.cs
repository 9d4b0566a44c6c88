/*
 * Daily tab panel; it only stores the TaskInfo that TaskView's CurrentTaskInfo assigns.
 */
using GameBase.Language;
using Zenlavio.Task.Controller;
using Zenlavio.Task.Model;
using UnityEngine;

namespace Zenlavio.Task.View
{
	public class TaskViewEveryday : AbstractTaskView
	{
		private TaskInfo _taskInfo;

		public override TaskInfo TaskInfo
		{
			get { return _taskInfo; }
			set { _taskInfo = value; }
		}
	}
}

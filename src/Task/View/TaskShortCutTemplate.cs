/*
 * Fills one shortcut row from a task: a type label built from a base word id plus the task type's
 * numeric value, with a completion word appended when the task is complete. The description and
 * reward icons are rebuilt only when the row is given a task with a different config id than
 * before.
 */
using Zenlavio.Game;
using Zenlavio.Task.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
namespace Zenlavio.Task.View
{
	public class TaskShortCutTemplate : MonoBehaviour
	{
		public UILabel lbTypeAndProgress;
		public UILabel lbDesc;
		public UILabel lbRewardWord;
		public UITable tblRewards;
		private uint _taskId;
		private void Start()
		{
			// The reward caption is set once, because it does not depend on the task.
			this.lbRewardWord.text = GameBase.Language.Language.GetLanguageById(10110212u, new object[0]);
		}
		internal void SetData(TaskInfo taskInfo)
		{
			if (taskInfo.isComplete)
			{
				this.lbTypeAndProgress.text = GameBase.Language.Language.GetLanguageById(10110100u + (uint)taskInfo.data.taskType, new object[0]) + GameBase.Language.Language.GetLanguageById(10110200u, new object[0]);
			}
			else
			{
				this.lbTypeAndProgress.text = GameBase.Language.Language.GetLanguageById(10110100u + (uint)taskInfo.data.taskType, new object[0]);
			}
			// When the same task is set again, only the type and progress label changes, and the
			// existing reward icons are kept.
			if (this._taskId != taskInfo.data.id)
			{
				this._taskId = taskInfo.data.id;
				this.lbDesc.text = TaskUtil.GetTaskDescription(taskInfo.data);
				TransformUtil.ClearChildren(this.tblRewards.transform, true);
				int i = 0;
				int num = taskInfo.data.taskReward.Length;
				while (i < num)
				{
					// One icon view at scale 25 is created for each parsed reward entry, with its
					// count placed beside the icon.
					GameResBigView baseResBigView = GameResUtil.GetBaseResBigView(this.tblRewards.transform, false);
					baseResBigView.Scale = 25f;
					baseResBigView.GameResData = taskInfo.data.taskReward[i];
					baseResBigView.ArrangeIconAndCountInHorizon();
					i++;
				}
				this.tblRewards.Reposition();
			}
		}
	}
}

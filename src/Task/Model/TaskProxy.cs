/*
 * Holds the player's current tasks, keyed by uiId, in one scene singleton, and tells views about
 * changes through public delegate fields. Task lists come in through InitTaskes, DailyResetTaskes,
 * AddTask and UpDataTask, and single counts change through SetCount. After most changes the four
 * GetIsFinish checks run again; each calls either an open or a close handler, so the UI markers
 * for finished main, daily, achievement and any tasks stay in step. Daily markers also depend on
 * task-score tiers, which come from GameProxy prize data and TaskScoreData. GetShortCutTasks
 * supplies the shortcut panel with the top main task and the top sub task.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zenlavio.Task.Model
{
	public class TaskProxy : MonoBehaviour
	{
		public delegate void AddTaskHandler(TaskInfo taskInfo);

		public delegate void RemoveTaskHandler(uint uiId);

		public delegate void SetCountHandler(uint uiId, uint oldCount, uint newCount);

		public delegate void InitedTaskHandler(List<TaskInfo> taskInfoList);

		public delegate void UpDataTaskHandler(uint uiId, TaskInfo taskInfo);

		public delegate void OpenFinishMainTaskTagHandler();

		public delegate void CloseFinishMainTaskTagHandler();

		public delegate void OpenFinishEverydayTaskTagHandler();

		public delegate void CloseFinishEverydayTaskTagHandler();

		public delegate void OpenFinishTaskTagHandler();

		public delegate void CloseFinishTaskTagHandler();

		public TaskProxy.InitedTaskHandler initedTaskHandler;

		public TaskProxy.AddTaskHandler addTaskHandler;

		public TaskProxy.RemoveTaskHandler removeTaskHandler;

		public TaskProxy.SetCountHandler setCountHandler;

		public TaskProxy.UpDataTaskHandler upDataTaskHandler;

		public TaskProxy.OpenFinishMainTaskTagHandler openFinishMainTaskTagHandler;

		public DelegatesDefine.VOID_VOID_delegate openFinishAchievementTaskTagHandler;

		public DelegatesDefine.VOID_VOID_delegate closeFinishAchievementTaskTagHandler;

		public TaskProxy.CloseFinishMainTaskTagHandler closeFinishMainTaskTagHandler;

		public TaskProxy.OpenFinishEverydayTaskTagHandler openFinishEverydayTaskTagHandler;

		public TaskProxy.CloseFinishEverydayTaskTagHandler closeFinishEverydayTaskTagHandler;

		public TaskProxy.OpenFinishTaskTagHandler openFinishTaskTagHandler;

		public TaskProxy.CloseFinishTaskTagHandler closeFinishTaskTagHandler;

		public DelegatesDefine.VOID_VOID_delegate refreshShortCutTaskHandler;

		/// <summary>
		/// Live task store keyed by uiId; it is created in Awake, so no method may be called before
		/// Awake has run.
		/// </summary>
		private Dictionary<uint, TaskInfo> _taskDic;

		public static TaskProxy instance;

		public Action DailyRefreshHandler;

		/// <summary>
		/// A second TaskProxy in the scene throws, and the first one stays registered as instance.
		/// </summary>
		private void Awake()
		{
			if (null != TaskProxy.instance)
			{
				throw new Exception("TaskProxy must be singleton");
			}
			TaskProxy.instance = this;
			this._taskDic = new Dictionary<uint, TaskInfo>();
		}

		public TaskInfo GetTask(uint uiId)
		{
			TaskInfo result = null;
			this._taskDic.TryGetValue(uiId, out result);
			return result;
		}

		/// <summary>
		/// Reruns all four marker checks as a side effect, then returns a new list, so sorting it
		/// does not change the store.
		/// </summary>
		public List<TaskInfo> GetTaskList()
		{
			this.GetIsFinishMainTask();
			this.GetIsFinishEveryDayTask();
			this.GetIsFinishAchievementTask();
			this.GetIsFinishTask();
			return new List<TaskInfo>(this._taskDic.Values);
		}

		/// <summary>
		/// Returns the live dictionary itself, so callers that edit it skip every handler and
		/// marker check.
		/// </summary>
		public Dictionary<uint, TaskInfo> GetTaskDict()
		{
			return this._taskDic;
		}

		/// <summary>
		/// Adds each task in list order, raises initedTaskHandler with the whole list, and runs the
		/// marker checks only once at the end instead of once per task.
		/// </summary>
		public void InitTaskes(List<TaskInfo> taskInfoList)
		{
			int i = 0;
			int count = taskInfoList.Count;
			while (i < count)
			{
				this.AddTask(taskInfoList[i]);
				i++;
			}
			if (this.initedTaskHandler != null)
			{
				this.initedTaskHandler(taskInfoList);
			}
			this.GetIsFinishMainTask();
			this.GetIsFinishEveryDayTask();
			this.GetIsFinishAchievementTask();
			this.GetIsFinishTask();
		}

		/// <summary>
		/// A duplicate uiId is replaced by going through RemoveTask, so listeners see a remove and
		/// then an add, and the marker checks run once in between. Adding a task that is not a
		/// duplicate does not refresh the markers. The method always returns true.
		/// </summary>
		public bool AddTask(TaskInfo taskInfo)
		{
			if (this._taskDic.ContainsKey(taskInfo.uiId))
			{
				this.RemoveTask(taskInfo.uiId);
			}
			this._taskDic.Add(taskInfo.uiId, taskInfo);
			if (this.addTaskHandler != null)
			{
				this.addTaskHandler(taskInfo);
			}
			// A platform SDK event carrying the config id is reported for each added task that is
			// not yet complete, including a re-added one.
			if (!taskInfo.isComplete)
			{
				SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId=EVENT_NAME_MISSION|Type={0}|Status={1}|MissionID={2}", 1, 0, taskInfo.data.id));
			}
			return true;
		}

		/// <summary>
		/// Returns false and raises nothing when the id is absent; otherwise it removes the task,
		/// notifies listeners and refreshes the markers.
		/// </summary>
		public bool RemoveTask(uint uiId)
		{
			TaskInfo taskInfo = null;
			if (!this._taskDic.TryGetValue(uiId, out taskInfo))
			{
				return false;
			}
			this._taskDic.Remove(uiId);
			if (this.removeTaskHandler != null)
			{
				this.removeTaskHandler(uiId);
			}
			this.GetIsFinishMainTask();
			this.GetIsFinishEveryDayTask();
			this.GetIsFinishAchievementTask();
			this.GetIsFinishTask();
			return true;
		}

		/// <summary>
		/// Returns false for an unknown id or an unchanged count, so the handler fires only on a
		/// real change, for example 3 to 5 gives setCountHandler(id, 3, 5). Markers are not
		/// rechecked here.
		/// </summary>
		public bool SetCount(uint uiId, uint count)
		{
			TaskInfo task = this.GetTask(uiId);
			if (task == null)
			{
				return false;
			}
			if (task.curCount == count)
			{
				return false;
			}
			uint curCount = task.curCount;
			task.curCount = count;
			if (this.setCountHandler != null)
			{
				this.setCountHandler(uiId, curCount, count);
			}
			return true;
		}

		/// <summary>
		/// Copies the incoming values onto the stored instance, so references held elsewhere see
		/// the update. The handler, however, receives the incoming object and not the stored one.
		/// </summary>
		public bool UpDataTask(uint uiId, TaskInfo taskInfo)
		{
			TaskInfo taskInfo2 = null;
			this._taskDic.TryGetValue(uiId, out taskInfo2);
			if (taskInfo2 != null)
			{
				// Only isComplete, isShow and curCount are copied; isGet and data keep their
				// stored values.
				taskInfo2.isComplete = taskInfo.isComplete;
				taskInfo2.isShow = taskInfo.isShow;
				taskInfo2.curCount = taskInfo.curCount;
				if (this.upDataTaskHandler != null)
				{
					this.upDataTaskHandler(uiId, taskInfo);
				}
				this.GetIsFinishMainTask();
				this.GetIsFinishEveryDayTask();
				this.GetIsFinishAchievementTask();
				this.GetIsFinishTask();
				return true;
			}
			return true;
		}

		/// <summary>
		/// Main and sub tasks share one marker: the first shown, completed one opens it and ends
		/// the scan. If none qualifies, the close handler fires.
		/// </summary>
		public void GetIsFinishMainTask()
		{
			foreach (KeyValuePair<uint, TaskInfo> current in this._taskDic)
			{
				if (current.Value.data.taskType == ETaskType.ETaskType_MainTask || current.Value.data.taskType == ETaskType.ETaskType_SubTask)
				{
					if (!current.Value.isShow)
					{
						continue;
					}
					if (current.Value.isComplete && this.openFinishMainTaskTagHandler != null)
					{
						this.openFinishMainTaskTagHandler();
						return;
					}
				}
			}
			if (this.closeFinishMainTaskTagHandler != null)
			{
				this.closeFinishMainTaskTagHandler();
			}
		}

		/// <summary>
		/// A shown daily task that is complete but unclaimed opens the marker only while the
		/// DailyTask function is open. Otherwise the marker can still open when a score tier is
		/// claimable.
		/// </summary>
		public void GetIsFinishEveryDayTask()
		{
			foreach (KeyValuePair<uint, TaskInfo> current in this._taskDic)
			{
				if (current.Value.data.taskType == ETaskType.ETaskType_EverydayTask)
				{
					if (!current.Value.isShow)
					{
						continue;
					}
					if (current.Value.isComplete && !current.Value.isGet && (current.Value.data.taskType != ETaskType.ETaskType_EverydayTask || GameProxy.instance.FunctionIsOpen(FunctionType.DailyTask, false)) && this.openFinishEverydayTaskTagHandler != null)
					{
						this.openFinishEverydayTaskTagHandler();
						return;
					}
				}
			}
			if (this.IsTaskRewardCanGet() && this.openFinishEverydayTaskTagHandler != null)
			{
				this.openFinishEverydayTaskTagHandler();
				return;
			}
			if (this.closeFinishEverydayTaskTagHandler != null)
			{
				this.closeFinishEverydayTaskTagHandler();
			}
		}

		public void GetIsFinishAchievementTask()
		{
			foreach (KeyValuePair<uint, TaskInfo> current in this._taskDic)
			{
				if (current.Value.data.taskType == ETaskType.ETaskType_Achievement)
				{
					if (!current.Value.isShow)
					{
						continue;
					}
					if (current.Value.isComplete && this.openFinishAchievementTaskTagHandler != null)
					{
						this.openFinishAchievementTaskTagHandler();
						return;
					}
				}
			}
			if (this.closeFinishAchievementTaskTagHandler != null)
			{
				this.closeFinishAchievementTaskTagHandler();
			}
		}

		/// <summary>
		/// Same rule as the daily check but across every task type; the DailyTask function gate
		/// applies only to daily tasks.
		/// </summary>
		public void GetIsFinishTask()
		{
			foreach (KeyValuePair<uint, TaskInfo> current in this._taskDic)
			{
				if (!current.Value.isShow)
				{
					continue;
				}
				if (current.Value.isComplete && !current.Value.isGet && (current.Value.data.taskType != ETaskType.ETaskType_EverydayTask || GameProxy.instance.FunctionIsOpen(FunctionType.DailyTask, false)) && this.openFinishTaskTagHandler != null)
				{
					this.openFinishTaskTagHandler();
					return;
				}
			}
			if (this.IsTaskRewardCanGet() && this.openFinishTaskTagHandler != null)
			{
				this.openFinishTaskTagHandler();
				return;
			}
			if (this.closeFinishTaskTagHandler != null)
			{
				this.closeFinishTaskTagHandler();
			}
		}

		/// <summary>
		/// Tasks whose ids are missing from the new list stay in the store, because AddTask only
		/// replaces matching ids. Prize state is reset after the marker checks inside InitTaskes
		/// have already run.
		/// </summary>
		internal void DailyResetTaskes(List<TaskInfo> taskInfoList)
		{
			this.InitTaskes(taskInfoList);
			GameProxy.instance.DailyResetDailyTaskPrize();
			if (this.DailyRefreshHandler != null)
			{
				this.DailyRefreshHandler();
			}
		}

		/// <summary>
		/// Returns the got value of the task-score prize entry whose value equals the argument; it
		/// is 0 when there is no prize data or no matching entry.
		/// </summary>
		public int GetState(uint value)
		{
			List<PrizeInfo> prizeInfo = GameProxy.instance.GetPrizeInfo(ePrizeGet.ePrizeGet_TaskScore);
			if (prizeInfo != null)
			{
				int i = 0;
				int count = prizeInfo.Count;
				while (i < count)
				{
					if (prizeInfo[i].value == (long)((ulong)value))
					{
						return prizeInfo[i].got;
					}
					i++;
				}
			}
			return 0;
		}

		/// <summary>
		/// Score tier ids 1 to 4 are checked. For example, with 60 points and tier scores of 30 and
		/// 60, where the 30 tier's got value is nonzero and the 60 tier's is 0, the 60 tier makes
		/// the result true.
		/// </summary>
		public bool IsTaskRewardCanGet()
		{
			PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
			uint baseRes = playerInfo.GetBaseRes(EBaseResType.TaskScore);
			bool result = false;
			for (int i = 0; i <= 3; i++)
			{
				uint id = (uint)(i + 1);
				TaskScoreData taskScoreData = TaskScoreData.GetTaskScoreData(id);
				int state = this.GetState(taskScoreData.score);
				if (state == 0 && baseRes >= taskScoreData.score)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Sorts a copy with CompareTask and takes the first MainTask and the first SubTask in that
		/// order, stopping once both are found. The result therefore holds zero, one or two tasks.
		/// </summary>
		internal List<TaskInfo> GetShortCutTasks()
		{
			List<TaskInfo> list = new List<TaskInfo>();
			List<TaskInfo> taskList = this.GetTaskList();
			taskList.Sort(new Comparison<TaskInfo>(TaskUtil.CompareTask));
			bool flag = true;
			bool flag2 = true;
			int i = 0;
			int count = taskList.Count;
			while (i < count)
			{
				if (flag && taskList[i].data.taskType == ETaskType.ETaskType_MainTask)
				{
					list.Add(taskList[i]);
					flag = false;
				}
				else
				{
					if (flag2 && taskList[i].data.taskType == ETaskType.ETaskType_SubTask)
					{
						list.Add(taskList[i]);
						flag2 = false;
					}
				}
				if (!flag && !flag2)
				{
					break;
				}
				i++;
			}
			return list;
		}
	}
}

/*
 * Loads the task configuration table once and serves its rows by id or by target type. Each row is
 * filled from columns named in its CSVElement attributes, and its reward text is turned into
 * GameResData entries while the row is parsed. The parsed table lives in one static dictionary
 * that every lookup shares, so the first lookup pays the parsing cost and Clear forces the next
 * one to parse again.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Util;
using System.Collections.Generic;
namespace Zenlavio.Task.Model
{
	public class TaskData
	{
		/// <summary>
		/// Lazily built cache keyed by TaskID; null means nothing is parsed yet, or Clear was
		/// called since.
		/// </summary>
		private static Dictionary<uint, TaskData> _taskDataDic;
		[CSVElement("TaskID", null)]
		public uint id;
		[CSVElement("NameUIWordsID", null)]
		public uint taskNameWordsID;
		[CSVElement("DesUIWordsID", null)]
		public uint taskDesWordsID;
		[CSVElement("TaskIcon", null)]
		public string iconName;
		[CSVElement("CollectiveDrawings", null)]
		public string iconAtlas;
		[CSVElement("TaskType", null)]
		public ETaskType taskType;
		[CSVElement("EverydayCount", null)]
		public uint restrictTimes;
		[CSVElement("TaskLv", null)]
		public uint taskLV;
		[CSVElement("VipLv", null)]
		public uint vipLV;
		[CSVElement("PreTaskID", null)]
		public uint preTaskId;
		[CSVElement("TaskTarget", null)]
		public ETaskTarget taskTarget;
		[CSVElement("TargetVal1", null)]
		public uint targetVal1;
		[CSVElement("TargetVal2", null)]
		public uint targetVal2;
		[CSVElement("OpenTime", null)]
		public uint openTime;
		[CSVElement("CloseTime", null)]
		public uint closeTime;
		[CSVElement("FunctionId", null)]
		public uint functionId;
		[CSVElement("FunctionTargetVal", null)]
		public uint functionTargetVal;
		[CSVElement("TargetUIWordsID", null)]
		public uint targetWordsID;
		[CSVElement("Show", null)]
		public uint show;
		/// <summary>
		/// This is a write-only hook for the parser: the getter always returns an empty string, and
		/// the setter stores the parsed rewards in taskReward.
		/// </summary>
		[CSVElement("TaskReward", null)]
		public string taskRewardString
		{
			get
			{
				return string.Empty;
			}
			set
			{
				this.taskReward = CSVUtil.ParseGameResData(value);
			}
		}
		[CSVElement("taskrate", "1")]
		public byte taskQuality;
		public GameResData[] taskReward;
		/// <summary>
		/// Parses "config/task" keyed on the TaskID column the first time it is called; later calls
		/// return the same dictionary instance.
		/// </summary>
		public static Dictionary<uint, TaskData> GetTaskDataDic()
		{
			if (TaskData._taskDataDic == null)
			{
				TaskData._taskDataDic = CSVUtil.Parse<uint, TaskData>("config/task", "TaskID");
			}
			return TaskData._taskDataDic;
		}
		/// <summary>
		/// The call to GetTaskDataDic is only there for its side effect of filling the cache; an
		/// unknown id returns null.
		/// </summary>
		public static TaskData GetTaskData(uint taskId)
		{
			TaskData.GetTaskDataDic();
			if (TaskData._taskDataDic.ContainsKey(taskId))
			{
				return TaskData._taskDataDic[taskId];
			}
			return null;
		}
		/// <summary>
		/// Scans every cached row and returns a new list in dictionary enumeration order; it is
		/// empty when no row has that target.
		/// </summary>
		public static List<TaskData> GetTaskListByETaskTarget(ETaskTarget eTaskTarget)
		{
			List<TaskData> list = new List<TaskData>();
			TaskData.GetTaskDataDic();
			foreach (KeyValuePair<uint, TaskData> current in TaskData._taskDataDic)
			{
				if (current.Value.taskTarget == eTaskTarget)
				{
					list.Add(current.Value);
				}
			}
			return list;
		}
		/// <summary>
		/// Drops the cache so that the next lookup parses the table again.
		/// </summary>
		public static void Clear()
		{
			TaskData._taskDataDic = null;
		}
	}
}

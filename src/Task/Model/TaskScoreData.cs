/*
 * Loads the task-score tier table once into a shared static cache and serves its rows by id; each
 * row's reward text is parsed into rewardList while the row is parsed.
 */
using Zenlavio.Game.Model;
using Zenlavio.Util;
using System.Collections.Generic;
namespace Zenlavio.Task.Model
{
	public class TaskScoreData
	{
		private static Dictionary<uint, TaskScoreData> _taskDataDic;
		[CSVElement("id", null)]
		public uint scoreid;
		[CSVElement("score", null)]
		public uint score;
		/// <summary>
		/// The property is write-only so the CSV parser can set it; only rewardList holds the
		/// result.
		/// </summary>
		[CSVElement("reward", null)]
		public string rewardString
		{
			set
			{
				this.rewardList = CSVUtil.ParseGameResData(value);
			}
		}
		public GameResData[] rewardList;
		/// <summary>
		/// Parses "config/taskscore" keyed on the id column on the first call only.
		/// </summary>
		public static Dictionary<uint, TaskScoreData> GetTaskDataDic()
		{
			if (TaskScoreData._taskDataDic == null)
			{
				TaskScoreData._taskDataDic = CSVUtil.Parse<uint, TaskScoreData>("config/taskscore", "id");
			}
			return TaskScoreData._taskDataDic;
		}
		/// <summary>
		/// Returns null for an id that has no row.
		/// </summary>
		public static TaskScoreData GetTaskScoreData(uint taskScoreId)
		{
			TaskScoreData.GetTaskDataDic();
			if (TaskScoreData._taskDataDic.ContainsKey(taskScoreId))
			{
				return TaskScoreData._taskDataDic[taskScoreId];
			}
			return null;
		}
		public static void Clear()
		{
			TaskScoreData._taskDataDic = null;
		}
	}
}

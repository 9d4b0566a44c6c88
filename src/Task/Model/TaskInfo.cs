/*
 * Pairs one task's config row with its per-player progress and state flags.
 */
using Zenlavio.Task.Model;
namespace Zenlavio.Task.Model
{
	public class TaskInfo
	{
		public TaskData data;
		public uint uiId;
		public bool isShow;
		public uint curCount;
		public bool isComplete;
		public bool isGet;
		/// <summary>
		/// Both uiId and the config lookup use the same id, so data is null when the id has no row
		/// in the task table.
		/// </summary>
		public TaskInfo(uint id)
		{
			this.uiId = id;
			this.data = TaskData.GetTaskData(id);
		}
	}
}

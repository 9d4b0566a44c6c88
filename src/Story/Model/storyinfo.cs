using Zenlavio.Task.Model;
using Zenlavio.Game;
using Zenlavio.Util;
namespace Zenlavio.Story.Model
{
	public class StoryInfo
	{
		public StoryData data;

		/// <summary>
		/// Only data is filled in; id keeps its default of 0 unless set by the caller.
		/// </summary>
		public StoryInfo(uint id)
		{
			data = StoryData.GetStoryData(id);
		}

		public uint id;
	}
}

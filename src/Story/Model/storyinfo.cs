/*
 * Pairs a story id with its StoryData row, looked up at construction; data is null for an unknown
 * id.
 */
using Zenlavio.Task.Model;
using Zenlavio.Game;
using Zenlavio.Util;
namespace Zenlavio.Story.Model
{
	public class StoryInfo
	{
		public StoryData data;

		public StoryInfo(uint id)
		{
			this.id = id;
			data = StoryData.GetStoryData(id);
		}

		public uint id;
	}
}

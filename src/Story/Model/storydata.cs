/*
 * Loads story rows from the config/story CSV into a static dictionary keyed by StoryID on first
 * access, and serves lookups by id. Clear drops the cache so the next lookup parses the file
 * again.
 */
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.Story.Model
{
	public class StoryData
	{
		static Dictionary<uint, StoryData> _stroyDataDic;

		//唯一剧情ID.
		[CSVElement("StoryID")]
		public uint uiStoryId;

		[CSVElement("Dialog")]
		public string strStoryDialog
		{
			// Reading always yields an empty string; the setter used by the CSV loader parses the
			// Dialog column into listDialog.
			get{return "";}
			set
			{
				listDialog=CSVUtil.ParesDialogData(value);
			}

		}

		//剧情对白.
		public List<StoryDialog> listDialog;

		/// <summary>
		/// 获取剧情数据字典.
		/// </summary>
		public static Dictionary<uint, StoryData> GetStoryDataDic()
		{
			if (_stroyDataDic == null)
			{
				_stroyDataDic = CSVUtil.Parse<uint, StoryData>("config/story", "StoryID");
			}
			return _stroyDataDic;
			
		}

        /// <summary>
        /// 获取剧情数据.
        /// </summary>
        /// <returns>The story data.</returns>
        /// <param name="storyId">Story identifier.</param>
		public static StoryData GetStoryData(uint storyId)
		{
			GetStoryDataDic();

			// An unknown id returns null rather than throwing.
			if (_stroyDataDic.ContainsKey(storyId))
			{
				return _stroyDataDic[storyId];
			}
			return null;
		}

		public static void Clear()
		{
			_stroyDataDic = null;
		}
	}
}

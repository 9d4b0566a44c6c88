using Zenlavio.Story.View;
using Zenlavio.UI;
using System;

namespace Zenlavio.Story.Controller
{
	/// <summary>
	/// 剧情控制器.
	/// </summary>
	public class StoryController : UnityEngine.MonoBehaviour
	{
        /// <summary>
        /// 剧情控制器实例.
        /// </summary>
		public static StoryController instance;

        /// <summary>
        /// 构造函数.
        /// </summary>
		void Awake()
		{
			// Only one StoryController may exist; a second one throws.
			if (null != instance)
			{
				throw new Exception("StoryController must be singleton");
			}
			
			instance = this;
		}

        /// <summary>
        /// 播放剧情动画.
        /// </summary>
        /// <param name="storyId">Story identifier.</param>
        /// <param name="onComplete">On complete.</param>
        public void PlayStory(uint storyId,Action onComplete)
		{
			StoryView storyView = UIMgr.instance.Open<StoryView>(StoryView.PrefabPath);
			storyView.UiStoryId = storyId;
			storyView.finishStroyDailog = onComplete;
		}
	}
}

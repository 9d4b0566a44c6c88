using Zenlavio.Game.Model;
using Zenlavio.Platform;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Task.Model;
using Zenlavio.Util;
using Zenlavio.Protocol;
namespace Zenlavio.Story.Model
{
	/// <summary>
	/// Holds current stories by id and tells listeners about init, add and remove.
	/// </summary>
	public class StoryProxy : MonoBehaviour
	{
		/// <summary>
		/// 初始化Story处理.
		/// </summary>
		public delegate void InitedStoryHandler(List<StoryInfo> list);
		
		public InitedStoryHandler initedStoryHandler;
		
		/// <summary>
		/// 添加Story处理.
		/// </summary>
		public delegate void AddStoryHandler(StoryInfo storyInfo);
		
		public AddStoryHandler addStoryHandler;
		
		/// <summary>
		/// 删除Story处理.
		/// </summary>
		public delegate void RemoveStoryHandler(uint uiId);
		
		/// <summary>
		/// Only the remove handler is an event; the others are plain delegate fields, so any caller
		/// can replace them.
		/// </summary>
		public event RemoveStoryHandler removeStoryHandler;
		
		/// <summary>
		/// 设置Story数量处理.
		/// </summary>
		public delegate void SetCountHandler(uint uiId, uint oldCount, uint newCount);
		
		public SetCountHandler setCountHandler;


		public static StoryProxy instance;

		private Dictionary<uint, StoryInfo> _storyDic;

		void Awake()
		{
			
			if (null != instance)
			{
				throw new Exception("StoryProxy must be singleton");
			}
			
			instance = this;
			_storyDic = new Dictionary<uint, StoryInfo>();
		}


		/// <summary>
		/// 获取单个StoryInfo.
		/// </summary>
		/// <returns>The story.</returns>
		/// <param name="uiId">Story identifier.</param>
		public StoryInfo GetStory(uint uiId)
		{
			StoryInfo storyInfo = null;
			_storyDic.TryGetValue(uiId, out storyInfo);
			return storyInfo;
		}

		/// <summary>
		/// 获取StoryInfo链表.
		/// </summary>
		/// <returns>The story list.</returns>
		public List<StoryInfo> GetStoryList()
		{
			return new List<StoryInfo>(_storyDic.Values);
		}

		/// <summary>
		/// 获取字典集合.
		/// </summary>
		/// <returns>The story dict.</returns>
		public Dictionary<uint, StoryInfo> GetStoryDict()
		{
			return _storyDic;
		}

		/// <summary>
		/// 初始化Story.
		/// </summary>
		/// <param name="storyInfoList">开始剧情链表.</param>
		public void InitStory(List<StoryInfo> storyInfoList)
		{

			// Each story goes through AddStory, so addStoryHandler fires for every item before
			// initedStoryHandler.
			foreach (StoryInfo storyInfo in storyInfoList)
			{
				instance.AddStory(storyInfo);
			}

			if (initedStoryHandler != null)
			{
				initedStoryHandler(storyInfoList);
			}

		}

		/// <summary>
		/// 添加Story.
		/// </summary>
		/// <param name="storyInfo">Story信息.</param>
		public bool AddStory(StoryInfo storyInfo)
		{
			//添加时检查集合中Story是否存在,若存在则删除并添加最新的
			if (_storyDic.ContainsKey(storyInfo.id))
			{
				RemoveStory(storyInfo.id);
			}
			_storyDic.Add(storyInfo.id, storyInfo);



			if (addStoryHandler != null)
			{
				addStoryHandler(storyInfo);
			}
			return true;
		}

		/// <summary>
		/// 删除Story.
		/// </summary>
		/// <param name="id">StoryID.</param>
		public bool RemoveStory(uint id)
		{
			StoryInfo storyInfo = null;
			if (_storyDic.TryGetValue(id, out storyInfo))
			{

				_storyDic.Remove(id);
				if (removeStoryHandler != null)
				{
					removeStoryHandler(id);
				}
				return true;
			}
			// Returns false for an unknown id, and no event fires.
			return false;
		}
		
		/// <summary>
		/// Sets the count.
		/// </summary>
		/// <returns><c>true</c>, if count was set, <c>false</c> otherwise.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="count">Count.</param>
		public bool  SetCount(uint id, uint count)
		{
			// Stores nothing and always returns true; setCountHandler is never called here.
			return true;
		}	

	}
}

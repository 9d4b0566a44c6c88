/*
 * Puts a task's rewards, or a list of reward sources, into the shared award list on GetAwardProxy
 * and then opens the award popup, which reads that list when it starts. Only one instance may
 * exist. The popup's finish callback runs when the view is destroyed, and for task rewards it
 * calls GameProxy.instance.TriggerLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;
using Zenlavio.GetAward.Model;
using Zenlavio.GetAward.View;

namespace Zenlavio.GetAward.Controller {
	public class GetAwardController : MonoBehaviour {
	    #region - const -
	    #endregion : const

	    #region - enum -
	    #endregion : enum

	    #region - struct -
	    #endregion : struct

	    #region - static -

	    public static GetAwardController instance;
	    #endregion : static

	    #region - field -
	   
	    #endregion : field

	    #region - property -
	    #endregion : property

	    #region - event / delegate -
	    #endregion : event / delegate

	    #region - MonoBehaviour -

		private void Awake() {
	        // A second instance throws, so the static instance keeps pointing at the first one
	        // created.
	        if (null != instance)
	        {
	            throw new System.Exception("GetAwardController must be singleton");
	        }

	        instance = this;
	    }

		public void SetTaskAward(uint id)
		{
			var curTask = TaskData.GetTaskData(id);
			List<GameResData> listGameResData = new List<GameResData>();
			// An unknown task id shows nothing and skips the finish callback.
			if (curTask != null)
			{
				for (int i = 0, dataCount = curTask.taskReward.Length; i < dataCount; i++)
				{
					// Rewards whose subId is 132 are left out of the shown list.
					if (curTask.taskReward[i].subId == 132)
						continue;

					listGameResData.Add(curTask.taskReward[i]);
				}

				// The proxy must be filled before the view opens, because GetAwardView reads the
				// list in its Start.
				GetAwardProxy.instance.InitAward(listGameResData);
				ShowGetAwardInterface(()=> 
				{
					GameProxy.instance.TriggerLevel(null);  
				});
			}
		}

		//设置奖励列表
		public void SetAwardList(List<GameResData> listAward) 
		{
			GetAwardProxy.instance.InitAward(listAward);
			ShowGetAwardInterface(null);
		}

		public void SetAwardList(List<ClientSource> sources)
		{
			List<GameResData> listGameResData = new List<GameResData>();
			for (int i = 0, dataCount = sources.Count; i < dataCount; i++)
			{
				// Each source is wrapped in a new GameResData and shown through the list overload,
				// with no finish callback.
				GameResData gameResData = new GameResData(sources[i]);
				listGameResData.Add(gameResData);
			}
			SetAwardList(listGameResData);
		}

	    #endregion : MonoBehaviour

	    #region - function -

		private void ShowGetAwardInterface(Action onFinishAction)
		{
			if (UIMgr.instance.IsOpening(GetAwardView.PrefabPath))
			{
				UIMgr.instance.Close(GetAwardView.PrefabPath);				
			}

			GetAwardView view = UIMgr.instance.Open<GetAwardView>(GetAwardView.PrefabPath);
			// Assigned after Open returns; the view reads it only in its OnDestroy.
			view.onFinishAction = onFinishAction;
		}

	    #endregion : function

	}
}

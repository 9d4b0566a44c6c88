/*
 * Drives the task window: a set of tabs, each with its own content panel and grid, rows built from
 * TaskProxy's task list, and a score bar with four reward boxes. Start subscribes to proxy events,
 * sets up the tabs and then builds every row. Adds, updates and daily refreshes rebuild the whole
 * list through InstantiateObject, while count changes refresh the one row found in the ID-to-row
 * dictionary. Clicking a row asks TaskController to finish that task. Clicking a box either claims
 * its score reward or opens a preview. OnDestroy removes the same subscriptions that Start adds.
 */
using System;
using Observers;
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.View;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.Task.Controller;
using Zenlavio.Task.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;


namespace Zenlavio.Task.View
{
	public class TaskView : MonoBehaviour
	{
		public static string PrefabPath = "ui/task/task_view";
		public GameObject core;
		public GameObject templateTask;
		public GameObject templateAwardIcon;
		public GameObject templateLeableIcon;
		public GameObject templateValue;
	
		public UILabel labelTitle;
		public UILabel labelIntegralTitle;

        public UIGrid[] grid;
			//0=mainGrid and subGrid,1=dailyGrid,2=achivementGrid

		public UISprite spriteMainTaskTag;
		public UISprite spriteEverydayTaskTag;
		public UISprite spriteAchivementTaskTag;

        public UIButton closeBtn;

        public List<UILabel> listScores;    // 每天积分获取上限
        public List<UISprite> listBoxes;
		public UILabel labelMyScore;
		public UISlider progressBar;
		public GameObject leftAni;
		public TweenPosition tweenPosition;
        public List<GameObject> listLights; // 宝箱光效上的领取字样

		/// <summary>
		/// Replaced by the proxy's sorted list on each rebuild; only entries with isShow set get a
		/// row.
		/// </summary>
		private List<TaskInfo> _listTaskInfo;
		/// <summary>
		/// Maps task ID to its row so count changes and removals touch one row; cleared and
		/// refilled on each rebuild.
		/// </summary>
		private Dictionary<uint, TaskTemplate> _taskTempDict;


		public List<UIToggle> toggleList;
		public UIScrollView scrollView;
		public List<AbstractTaskView> contentList;


		/// <summary>
		/// Read by Start. While _currentSelectIndex is still -1, Start has not run yet.
		/// </summary>
		private int _defaultSelectedIndex;
		private int _currentSelectIndex = -1;

		/// <summary>
		/// Out-of-range values are ignored and keep the previous index, 0 by default. Set this
		/// before Start, which reads it.
		/// </summary>
		public int defaultSelectedIndex
		{
			set
			{
				if (value >= 0 && value < toggleList.Count)
				{
					_defaultSelectedIndex = value;
				}
			}
		}

		TaskInfo _currentTaskInfo;
		/// <summary>
		/// Pushes the task into the current tab's panel, so it can only be used after Start has set
		/// _currentSelectIndex; at -1 the list index throws.
		/// </summary>
		private TaskInfo CurrentTaskInfo
		{
			get { return _currentTaskInfo; }
			set
			{
				_currentTaskInfo = value;
				contentList[_currentSelectIndex].TaskInfo = _currentTaskInfo;
			}
		}

		/// <summary>
		/// Time of the last accepted row click, compared with _interval to throttle finish
		/// requests.
		/// </summary>
		float _time;
		private float _interval = 0.5f;

		
		/// <summary>
		/// Created here so the lists exist before Start builds any rows.
		/// </summary>
		private void Awake()
		{

			if (_listTaskInfo == null)
			{
				_listTaskInfo = new List<TaskInfo>();
			}

			if (_taskTempDict == null)
			{
				_taskTempDict = new Dictionary<uint, TaskTemplate>();
			}
		}

		void Start()
		{
			RegisterHeroChange();
			TaskProxy.instance.DailyRefreshHandler += DailyRefresh;

			UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

			labelTitle.text = Language.GetLanguageById(10110005);
			labelIntegralTitle.text = Language.GetLanguageById(10110008);

			int group = UIMgr.ToggleGroupIndex;

			UIToggle temp;
			for (int i = 0, length = toggleList.Count; i < length; i++)
			{
				temp = toggleList[i];
                // Writing mValue sets the field directly instead of going through the value
                // setter.
                temp.mValue = false;
                switch (i)
				{
					case 0:
						temp.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10110001);
						break;
					case 1:
						temp.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10110002);
						break;
					case 2:
						temp.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10110010);

						break;
				}
				temp.group = group;
			}


            // The default index must also be valid for contentList, whose panels follow the same
            // order.
            toggleList[_defaultSelectedIndex].mValue = true;

            for (int i = 0, length = contentList.Count; i < length; i++)
            {
                if (i == _defaultSelectedIndex)
                {
                    contentList[i].gameObject.SetActive(true);
                }
                else
                {
                    contentList[i].gameObject.SetActive(false);
                }
            }




            // Order matters: rows are built before _currentSelectIndex leaves -1, and RefreshTab
            // needs a valid index to hide the old panel.
            InitDailyScore();

			InstantiateObject();


			_currentSelectIndex = _defaultSelectedIndex;

			RefreshTab(_currentSelectIndex);
			// None and null are placeholders; the handler only recomputes the box states.
			SetTaskScoreRewardHandler(ePrizeGet.ePrizeGet_None, null);
        }

	    private void InitDailyScore()
	    {
            // 活跃度进度条
            for (int i = 0; i <= 3; i++)        // 设置达到某些积分值可以领取奖励
	        {
	            // Box i reads score data ID i + 1, so the four boxes use IDs 1 to 4; listScores
	            // needs at least four entries.
	            TaskScoreData rewardData = TaskScoreData.GetTaskScoreData((uint)(i + 1));
				listScores[i].text = rewardData.score.ToString();
	        }

            PlayerInfo myInfo = GameProxy.instance.PlayerInfo;
            uint state = myInfo.GetBaseRes(EBaseResType.TaskScore);
			labelMyScore.text = Language.GetLanguageById(10130019, state);
			// Fill is score over 150, e.g. 75 points gives 0.5.
			float progress = (float)state / 150;
			progressBar.value = progress;


			// When Start calls this, _currentSelectIndex is still -1, so the animation stays
			// hidden until RefreshTab runs.
			leftAni.SetActive(_currentSelectIndex == 1);
        }

		private void OnDestroy()
		{
			_listTaskInfo = null;
			_taskTempDict = null;
			TaskProxy.instance.DailyRefreshHandler -= DailyRefresh;
			UnRegisterTaskChange();
		}

		/// <summary>
		/// 任务改变事件
		/// </summary>
		private void RegisterHeroChange()
		{
			TaskProxy.instance.addTaskHandler += AddTaskHandler;
			TaskProxy.instance.removeTaskHandler += RemoveTaskHandler;
			TaskProxy.instance.setCountHandler += SetCountHandler;
			TaskProxy.instance.upDataTaskHandler += UpDataTaskHandler;
			TaskProxy.instance.openFinishMainTaskTagHandler += OpenMainTaskTag;
			TaskProxy.instance.closeFinishMainTaskTagHandler += CloseMainTaskTag;
			TaskProxy.instance.openFinishAchievementTaskTagHandler += OpenAchievementTaskTag;
			TaskProxy.instance.closeFinishAchievementTaskTagHandler += CloseAchievementTaskTag;
			TaskProxy.instance.openFinishEverydayTaskTagHandler += OpenEverydayTaskTag;
			TaskProxy.instance.closeFinishEverydayTaskTagHandler += CloseEverydayTaskTag;
			GameProxy.instance.setTaskScoreHandler += SetTaskScoreHandler;
			GameProxy.instance.setTaskScoreRewardHandler += SetTaskScoreRewardHandler;
		}

		private void UnRegisterTaskChange()
		{
			TaskProxy.instance.addTaskHandler -= AddTaskHandler;
			TaskProxy.instance.removeTaskHandler -= RemoveTaskHandler;
			TaskProxy.instance.setCountHandler -= SetCountHandler;
			TaskProxy.instance.upDataTaskHandler -= UpDataTaskHandler;
			TaskProxy.instance.openFinishMainTaskTagHandler -= OpenMainTaskTag;
			TaskProxy.instance.closeFinishMainTaskTagHandler -= CloseMainTaskTag;
			TaskProxy.instance.openFinishAchievementTaskTagHandler -= OpenAchievementTaskTag;
			TaskProxy.instance.closeFinishAchievementTaskTagHandler -= CloseAchievementTaskTag;
			TaskProxy.instance.openFinishEverydayTaskTagHandler -= OpenEverydayTaskTag;
			TaskProxy.instance.closeFinishEverydayTaskTagHandler -= CloseEverydayTaskTag;
			GameProxy.instance.setTaskScoreHandler -= SetTaskScoreHandler;
			GameProxy.instance.setTaskScoreRewardHandler -= SetTaskScoreRewardHandler;
		}

		private void AddTaskHandler(TaskInfo taskInfo)
		{
			// Templates are switched on around the rebuild and are always left inactive
			// afterwards.
			templateValue.SetActive(true);
			templateAwardIcon.SetActive(true);
			templateLeableIcon.SetActive(true);
			templateTask.SetActive(true);
            // 增加任务信息并实例化出来
            _listTaskInfo.Add(taskInfo);
			InstantiateObject();
			templateValue.SetActive(false);
			templateAwardIcon.SetActive(false);
			templateLeableIcon.SetActive(false);
			templateTask.SetActive(false);
        }

		private void RemoveTaskHandler(uint uiID)
		{
		    TaskTemplate taskTemplate = null;
			_taskTempDict.TryGetValue(uiID, out taskTemplate);

			if (null != taskTemplate)
			{
				// Destroy only takes effect at the end of the frame, so the row is hidden first
				// while RefreshGrid relays the rest out now.
				taskTemplate.gameObject.SetActive(false);
				Destroy(taskTemplate.gameObject);
				_taskTempDict.Remove(uiID);
			}
			RefreshGrid();
		}

	    private void UpDataTaskHandler(uint uiId, TaskInfo taskInfo)
	    {
            templateValue.SetActive(true);
            templateAwardIcon.SetActive(true);
            templateLeableIcon.SetActive(true);
            templateTask.SetActive(true);
            InstantiateObject();
	        templateValue.SetActive(false);
	        templateAwardIcon.SetActive(false);
            templateLeableIcon.SetActive(false);
            templateTask.SetActive(false);
        }

		/// <summary>
		/// Only this row is refreshed; the passed counts go unused because RefreshData rereads the
		/// proxy.
		/// </summary>
		private void SetCountHandler(uint uiId, uint oldCount, uint newCount)
		{
		    TaskTemplate taskTemplate = null;
			_taskTempDict.TryGetValue(uiId, out taskTemplate);

			if (null != taskTemplate)
			{
				taskTemplate.RefreshData();
			}

			RefreshGrid();
		}

		private void DailyRefresh()
		{
			InstantiateObject();
		}

		private bool _hasChosenDefaultTab;

		public void ClickToggleHandler(UIToggle uiToggle)
		{
			// Toggles also fire when switched off; only the newly selected one continues.
			if (!uiToggle.value)
			{
				return;
			}

			// The first selection is Start's default tab, so it plays no click sound.
			if (!_hasChosenDefaultTab)
			{
				_hasChosenDefaultTab = true;
			}
			else
			{
				SoundMgr.PlayUI(gameObject, EUISoundType.On);
			}
			int index= toggleList.IndexOf(uiToggle);
			// Also ends the second call caused when a locked tab switches the toggle back below.
			if (index == _currentSelectIndex)
				return;
			switch (index)
			{
				case 0:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.Task))
					{
						// Feature not open: the current tab's toggle is switched back on instead
						// of opening the new tab.
						toggleList[_currentSelectIndex].value = true;
						return;
					}
					break;
				case 1:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.DailyTask))
					{
						toggleList[_currentSelectIndex].value = true;
						return;
					}
					break;
				case 2:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.Task))
					{
						toggleList[_currentSelectIndex].value = true;
						return;
					}
					break;
			}
			RefreshTab(index);
        }

		/// <summary>
		/// Hides the old panel, shows the new one, broadcasts the toggle-change notification and
		/// relays out the grids. On tab 1 the side animation shows and its tween replays from the
		/// start.
		/// </summary>
		private void RefreshTab(int index)
		{
			leftAni.SetActive(index == 1);
			if (index == 1)
			{
				tweenPosition.ResetToBeginning();
				tweenPosition.PlayForward();
			}
			contentList[_currentSelectIndex].gameObject.SetActive(false);
			_currentSelectIndex = index;
			contentList[_currentSelectIndex].gameObject.SetActive(true);
			Observers.Facade.Instance.SendNotification("NEW_HAND_TASK_VIEW_CHANGE_TOGGLE");
			RefreshGrid();
			leftAni.SetActive(index == 1);
			if (index == 1)
			{
				tweenPosition.ResetToBeginning();
				tweenPosition.PlayForward();
			}
		}


		/// <summary>
		/// Uses real time, so timeScale has no effect. A click within 0.5 s of the last accepted
		/// one is dropped.
		/// </summary>
		public void ClickTaskHandler(TaskTemplate taskTemplate)
		{
			if (Time.realtimeSinceStartup - _time > _interval)
			{
				_time = Time.realtimeSinceStartup;
				TaskController.instance.SendTaskFinish(taskTemplate.taskID);
			}
		}

		public void CloseHandler()
		{
			UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		public void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

        //点击宝箱
        public void ClickBox(UISprite obj)
        {
  		    int index= listBoxes.IndexOf(obj);
			if (index != -1)
			{
				PlayerInfo myInfo = GameProxy.instance.PlayerInfo;
				// Box i maps to score data ID i + 1, as in InitDailyScore.
				uint taskScore = (uint)(index + 1);
				TaskScoreData rewardData = TaskScoreData.GetTaskScoreData(taskScore);
				int state = TaskProxy.instance.GetState(rewardData.score);
				uint myScore = myInfo.GetBaseRes(EBaseResType.TaskScore);

				// Claimable only when unclaimed (state 0) and the score has reached the threshold;
				// otherwise the preview opens.
				if (state == 0 && myScore >= rewardData.score)
				{
					GameController.instance.RequestGetPrize(ePrizeGet.ePrizeGet_TaskScore, rewardData.score);
				}
				else
				{
					ChapterChestPreviewView newView =
						UIMgr.instance.Open<ChapterChestPreviewView>(
							"ui/map/chapter_chest_preview_view"); // 显示宝箱奖励预览
					// The flag is always false here because the claimable case took the first
					// branch.
					newView.SetTaskScoreReward(taskScore, state == 0 && myScore >= rewardData.score);
				}
			}
			else
			{
				MDebug.LogError("click box out of range,index="+index);
			}
        }

        /// <summary>
        /// 实例化任务对象
        /// </summary>
		private void InstantiateObject()
		{
            // 取得ui要显示的任务信息
            if (_listTaskInfo != null)
            {
                // Full rebuild: the proxy list is fetched and sorted, all rows and grid children
                // are dropped, then one row is cloned per shown task.
                _listTaskInfo.Clear();
                _listTaskInfo = TaskProxy.instance.GetTaskList();
            }
            //排序
            _listTaskInfo.Sort(TaskUtil.CompareTask);

            _taskTempDict.Clear();

		    for (int i = 0, length = grid.Length; i < length; i++)
			{
				TransformUtil.ClearChildren(grid[i].transform);
			}

            for (int i = 0, length = _listTaskInfo.Count; i < length; i++)
			{
				TaskInfo taskInfo = _listTaskInfo[i];

                //不显示的任务跳过
				if (!taskInfo.isShow)
				{
					continue;
				}

				// A clone of the inactive template starts inactive and is switched on only after
				// SetData has parented and filled it.
				GameObject clone = (GameObject)Instantiate(templateTask);
				clone.name = taskInfo.data.id.ToString();
				TaskTemplate taskTemplate = clone.GetComponent<TaskTemplate>();
				taskTemplate.taskID = taskInfo.data.id;

				// Task type picks the grid; daily and achievement rows need grid to hold at least
				// 2 and 3 entries.
				switch (taskInfo.data.taskType)
				{
					case ETaskType.ETaskType_MainTask:
					case ETaskType.ETaskType_SubTask:
						taskTemplate.SetData(taskInfo.data.id, grid[0].transform); //передача трансформации родительским объектом
						break;
					case ETaskType.ETaskType_EverydayTask:
						if (grid.Length >= 2)
						{
							taskTemplate.SetData(taskInfo.data.id, grid[1].transform);
						}
						break;
					case ETaskType.ETaskType_Achievement:
						if (grid.Length >= 3)
						{
							taskTemplate.SetData(taskInfo.data.id, grid[2].transform);
						}
						break;
				}

				try
				{
					// Add throws on a duplicate ID; the error is logged, the earlier row keeps the
					// dictionary slot and the duplicate is still shown.
					_taskTempDict.Add(taskTemplate.taskID, taskTemplate);
				}
				catch (Exception ex)
				{
					MDebug.Log(taskTemplate.taskID + ":" + ex);
				}
				clone.SetActive(true);
			}


			templateValue.SetActive(false);
			templateAwardIcon.SetActive(false);
			templateLeableIcon.SetActive(false);
			templateTask.SetActive(false);

			RefreshGrid();
        }


		/// <summary>
		/// Repositions every grid so rows close gaps after adds or removals, then resets the scroll
		/// view.
		/// </summary>
		public void RefreshGrid()
		{
			for (int i = 0, length = grid.Length; i < length; i++)
			{
				grid[i].Reposition();
			}
			scrollView.ResetPosition();
		}

		/// <summary>
		/// 打开主线任务按钮的tag
		/// </summary>
		private void OpenMainTaskTag()
		{
			this.spriteMainTaskTag.enabled = true;
		}

		/// <summary>
		/// 关闭主线任务按钮的tag
		/// </summary>
		private void CloseMainTaskTag()
		{
			this.spriteMainTaskTag.enabled = false;
		}

		/// <summary>
		/// 打开每日任务按钮的tag
		/// </summary>
		private void OpenEverydayTaskTag()
		{
			this.spriteEverydayTaskTag.enabled = true;
		}

		/// <summary>
		/// 关闭每日任务按钮的tag
		/// </summary>
		private void CloseEverydayTaskTag()
		{
			this.spriteEverydayTaskTag.enabled = false;
		}

		/// <summary>
		/// 打开成就任务按钮的tag
		/// </summary>
		private void OpenAchievementTaskTag()
		{
			this.spriteAchivementTaskTag.enabled = true;
		}

		/// <summary>
		/// 关闭成就任务按钮的tag
		/// </summary>
		private void CloseAchievementTaskTag()
		{
			this.spriteAchivementTaskTag.enabled = false;
		}

        /// <summary>
        /// 改变了积分后的事件
        /// </summary>
        private void SetTaskScoreHandler()
        {
            PlayerInfo myInfo = GameProxy.instance.PlayerInfo;
            uint myScore = myInfo.GetBaseRes(EBaseResType.TaskScore);

			labelMyScore.text = Language.GetLanguageById(10130019, myScore);
			float progress = (float)myScore / 150;
            progressBar.value = progress;
            SetTaskScoreRewardHandler(ePrizeGet.ePrizeGet_None, null);
        }

        /// <summary>
        /// 领取积分奖励后的处理
        /// </summary>
        /// <param name="type">奖励类型</param>
        /// <param name="info">奖励信息</param>
        private void SetTaskScoreRewardHandler(ePrizeGet type, PrizeInfo info)
        {
            PlayerInfo myInfo = GameProxy.instance.PlayerInfo;
            uint myScore = myInfo.GetBaseRes(EBaseResType.TaskScore);

            for (int i=0; i <= 3; i++)      // 目前积分奖励有4个/共4个宝箱
            {
                listLights[i].gameObject.SetActive(false);

                // [领取周常活跃度宝箱奖励] 三期
                uint taskScore = (uint)(i + 1);
                TaskScoreData rewardData = TaskScoreData.GetTaskScoreData(taskScore);
                int state = TaskProxy.instance.GetState(rewardData.score);	// 取得该奖励的状态：0未领取，1领取，是否为along 0可领取 1已领取
                if (state == 0 && myScore >= rewardData.score)
                {
                    listBoxes[i].spriteName = "icon_baoxiang_guan3";    // 领取奖励（发出广播）
                    listLights[i].gameObject.SetActive(true);
                }
                else if (state >= 1)     // 0代表未领取，领取后为1
                {
                    listBoxes[i].spriteName = "icon_baoxiang_kai3";     // 打开宝箱，显示奖励（
                }
            }
        }


    }
}

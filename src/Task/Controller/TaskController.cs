/*
 * Turns lobby server quest messages into task model updates and sends quest commits. One instance
 * registers four observers on the Facade in Start and removes them in OnDestroy. Each handler
 * casts the notification body. Quests whose TaskData show value is 2 go to
 * ExploitRewardController, and updates or commits for quests unknown to TaskProxy with show 3 go
 * to ServerWarController. Other quests become TaskInfo objects stored through TaskProxy.
 * SendTaskFinish either sends a commit for a completed quest or opens the window of the quest's
 * function.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;
using Zenlavio.Util;
using Zenlavio.WorldBoss.Controller;
using Observers;
using Observers.Interfaces;
using UnityEngine;

namespace Zenlavio.Task.Controller
{
	public class TaskController : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake and used by other code to reach the controller.
		/// </summary>
		public static TaskController instance;

		/// <summary>
		/// A second instance throws, so instance keeps pointing to the first.
		/// </summary>
		private void Awake()
		{
			if (null != TaskController.instance)
			{
				throw new Exception("TaskController must be singleton");
			}
			TaskController.instance = this;
		}

		private void Start()
		{
			this.RegisterProtocol();
		}

		private void OnDestroy()
		{
			this.UnregisterProtocol();
		}

		private void RegisterProtocol()
		{
			// Each message id, as a string, is paired with its handler. UnregisterProtocol removes
			// the same four pairs.
			Facade.Instance.RegisterObserver(200301.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_NEW_QUEST_NTF_Handler));
			Facade.Instance.RegisterObserver(200303.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_QUEST_OBJ_NTF_Handler));
			Facade.Instance.RegisterObserver(200300.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_COMMIT_QUEST_RET_Handler));
			Facade.Instance.RegisterObserver(200306.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET_Handler));
		}

		private void UnregisterProtocol()
		{
			// During teardown the Facade may already be gone, and then removal is skipped.
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(200301.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_NEW_QUEST_NTF_Handler));
				Facade.Instance.RemoveObserver(200303.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_QUEST_OBJ_NTF_Handler));
				Facade.Instance.RemoveObserver(200300.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_COMMIT_QUEST_RET_Handler));
				Facade.Instance.RemoveObserver(200306.ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET_Handler));
			}
		}

		/// <summary>
		/// Handles a batch of quests. All non-exploit quests are handed to InitTaskes in a single
		/// call.
		/// </summary>
		public bool LOBBY2CLIENT_NEW_QUEST_NTF_Handler(INotification note)
		{
			LOBBY2CLIENT_NewQuest lOBBY2CLIENT_NewQuest = note.Body as LOBBY2CLIENT_NewQuest;
			List<TaskInfo> list = new List<TaskInfo>();
			for (int i = 0; i < lOBBY2CLIENT_NewQuest.newquest.Count; i++)
			{
				// Show 2 quests are forwarded one at a time and left out of the list given to
				// InitTaskes.
				if (TaskData.GetTaskData(lOBBY2CLIENT_NewQuest.newquest[i].questid).show == 2u)
				{
					ExploitRewardController.instance.LOBBY2CLIENT_NEW_QUEST_NTF_Handler(lOBBY2CLIENT_NewQuest.newquest[i]);
				}
				else
				{
					ClientQuest clientQuest = lOBBY2CLIENT_NewQuest.newquest[i];
					TaskInfo taskInfo = new TaskInfo(clientQuest.questid);
					taskInfo.uiId = clientQuest.questid;
					// Any nonzero complete value counts as complete.
					if (clientQuest.complete == 0u)
					{
						taskInfo.isComplete = false;
					}
					else
					{
						taskInfo.isComplete = true;
					}
					// An isShow value other than 0 or 1 leaves TaskInfo's default in place.
					if (clientQuest.isShow == 0u)
					{
						taskInfo.isShow = false;
					}
					else if (clientQuest.isShow == 1u)
					{
						taskInfo.isShow = true;
					}
					taskInfo.curCount = clientQuest.targetValue;
					// Only a value of exactly 1 marks the reward as collected.
					taskInfo.isGet = (clientQuest.isGet == 1u);
					list.Add(taskInfo);
				}
			}
			// Called even when the list is empty, for example when every quest had show 2.
			TaskProxy.instance.InitTaskes(list);
			return true;
		}

		/// <summary>
		/// Handles one quest's progress update.
		/// </summary>
		public bool LOBBY2CLIENT_QUEST_OBJ_NTF_Handler(INotification note)
		{
			LOBBY2CLIENT_QuestObj lOBBY2CLIENT_QuestObj = note.Body as LOBBY2CLIENT_QuestObj;
			TaskInfo taskInfo = TaskProxy.instance.GetTask(lOBBY2CLIENT_QuestObj.quest.questid);
			// Routing happens only for quests TaskProxy does not hold. An unknown quest whose show
			// value is neither 2 nor 3 falls through and is stored like a known one.
			if (taskInfo == null)
			{
				TaskData taskData = TaskData.GetTaskData(lOBBY2CLIENT_QuestObj.quest.questid);
				if (taskData.show == 2u)
				{
					return ExploitRewardController.instance.LOBBY2CLIENT_QUEST_OBJ_NTF_Handler(note);
				}
				if (taskData.show == 3u)
				{
					return Zenlavio.ServerWar.Controller.ServerWarController.instance.LOBBY2CLIENT_QUEST_OBJ_NTF_Handler(lOBBY2CLIENT_QuestObj.quest);
				}
			}
			// A fresh TaskInfo is built rather than the stored one being edited. It is stored
			// under uiId, which equals the quest id.
			TaskInfo taskInfo2 = new TaskInfo(lOBBY2CLIENT_QuestObj.quest.questid);
			taskInfo2.uiId = lOBBY2CLIENT_QuestObj.quest.questid;
			if (lOBBY2CLIENT_QuestObj.quest.complete == 0u)
			{
				taskInfo2.isComplete = false;
			}
			else
			{
				taskInfo2.isComplete = true;
                // An SDK event is reported on every update that arrives with complete set,
                // including repeated ones.
                SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId=EVENT_NAME_MISSION|Type={0}|Status={1}|MissionID={2}", 1, 1, taskInfo2.data.id));
			}
			if (lOBBY2CLIENT_QuestObj.quest.isShow == 0u)
			{
				taskInfo2.isShow = false;
			}
			else if (lOBBY2CLIENT_QuestObj.quest.isShow == 1u)
			{
				taskInfo2.isShow = true;
			}
			taskInfo2.curCount = lOBBY2CLIENT_QuestObj.quest.targetValue;
			taskInfo2.isGet = (lOBBY2CLIENT_QuestObj.quest.isGet == 1u);
			TaskProxy.instance.UpDataTask(taskInfo2.uiId, taskInfo2);
			return true;
		}

		/// <summary>
		/// Handles the server reply to a single commit.
		/// </summary>
		public bool LOBBY2CLIENT_COMMIT_QUEST_RET_Handler(INotification note)
		{
			LOBBY2CLIENT_CommitQuestRet lOBBY2CLIENT_CommitQuestRet = note.Body as LOBBY2CLIENT_CommitQuestRet;
			// A ret of 0 means success. Any other value is used as a language id for the error
			// text.
			if (lOBBY2CLIENT_CommitQuestRet.ret == 0u)
			{
				TaskInfo task = TaskProxy.instance.GetTask(lOBBY2CLIENT_CommitQuestRet.questid);
				if (task == null)
				{
					TaskData taskData = TaskData.GetTaskData(lOBBY2CLIENT_CommitQuestRet.questid);
					if (taskData.show == 2u)
					{
						return ExploitRewardController.instance.LOBBY2CLIENT_COMMIT_QUEST_RET_Handler(note);
					}
					if (taskData.show == 3u)
					{
						return Zenlavio.ServerWar.Controller.ServerWarController.instance.LOBBY2CLIENT_COMMIT_QUEST_RET_Handler(lOBBY2CLIENT_CommitQuestRet.questid);
					}
					// An unknown quest that is neither show 2 nor show 3 is ignored.
					return true;
				}
				Zenlavio.GetAward.Controller.GetAwardController.instance.SetTaskAward(lOBBY2CLIENT_CommitQuestRet.questid);
				TaskProxy.instance.GetIsFinishEveryDayTask();
				// Main tasks are dropped once committed. Other types stay listed with isGet set,
				// so SendTaskFinish skips them afterward.
				if (task.data.taskType == ETaskType.ETaskType_MainTask)
				{
					TaskProxy.instance.RemoveTask(lOBBY2CLIENT_CommitQuestRet.questid);
				}
				else
				{
					task.isGet = true;
					TaskProxy.instance.UpDataTask(lOBBY2CLIENT_CommitQuestRet.questid, task);
				}
				// The shortcut refresh callback runs only when someone has set it.
				if (TaskProxy.instance.refreshShortCutTaskHandler != null)
				{
					TaskProxy.instance.refreshShortCutTaskHandler.Invoke();
				}
			}
			else
			{
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(lOBBY2CLIENT_CommitQuestRet.ret, new object[0]));
			}
			return true;
		}

		/// <summary>
		/// On success only show 2 batches are forwarded. Any other show value leads to no action.
		/// </summary>
		private bool LOBBY2CLIENT_COMMIT_QUEST_ALL_RET_Handler(INotification note)
		{
			LOBBY2CLIENT_CommitQuestAllRet lOBBY2CLIENT_CommitQuestAllRet = note.Body as LOBBY2CLIENT_CommitQuestAllRet;
			if (lOBBY2CLIENT_CommitQuestAllRet.ret == 0u)
			{
				if (lOBBY2CLIENT_CommitQuestAllRet.show == 2u)
				{
					return ExploitRewardController.instance.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET_Handler(note);
				}
			}
			else
			{
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(lOBBY2CLIENT_CommitQuestAllRet.ret, new object[0]));
			}
			return true;
		}

		/// <summary>
		/// Called for a quest the player acts on. It sends at most one commit request.
		/// </summary>
		public void SendTaskFinish(uint taskId)
		{
			TaskInfo task = TaskProxy.instance.GetTask(taskId);
			if (task != null)
			{
				// Already collected, so nothing is sent.
				if (task.isGet)
				{
					return;
				}
				if (task.isComplete)
				{
					CLIENT2LOBBY_CommitQuestReq cLIENT2LOBBY_CommitQuestReq = new CLIENT2LOBBY_CommitQuestReq();
					cLIENT2LOBBY_CommitQuestReq.questid = taskId;
					GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_CommitQuestReq);
				}
				else if (GameProxy.instance.FunctionIsOpen((FunctionType)task.data.functionId))
				{
					// Reached only for an incomplete quest whose function is open. The function
					// window opens at the task's target value. If the function is closed, nothing
					// happens.
					GameProxy.instance.OpenFunctionWindow((FunctionType)task.data.functionId, task.data.functionTargetVal);
				}
			}
			else
			{
				// An unknown id is only logged, and no request is sent.
				GameBase.MDebug.LogError("can not find taskInfo by taskId:" + taskId);
			}
		}
	}
}

/*
 * Runs the new-player tutorial as components added to this controller's own game object. Main-line
 * steps run one at a time: BeginStep asks NewHandProxy for the step type at an index and adds it,
 * and the step later calls FinshStep, which destroys it, moves NewHandProxy.CurrentStep on and
 * begins the next one. Parallel function-open steps are keyed by notification name in
 * _functionOpenDic. An event handler raises _isParallelOpenStep, registers ProcessParallelTreager
 * under the name and sends that notification, which adds the mapped step;
 * FinishStep(StepBaseParallel) later drops both the observer and the map entry. The view helpers
 * forward to the NewHandView opened by OpenNewHandView and do nothing, or return null, while it is
 * closed.
 */
using GameBase;
using GameBase.Protocol;
using Zenlavio.Activity;
using Zenlavio.Battle.Model;
using Zenlavio.Friend;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Home.Controller;
using Zenlavio.Home.Model;
using Zenlavio.Home.View;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Item.Model;
using Zenlavio.Item.View;
using Zenlavio.Lottery.Model;
using Zenlavio.Lottery.View;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.NewHand;
using Zenlavio.NewHand.Model;
using Zenlavio.NewHand.View;
using Zenlavio.Platform;
using Zenlavio.Protocol;
using Zenlavio.Shop.View;
using Zenlavio.Task;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Observers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
	/// <summary>新手引导控制器</summary>
	public class NewHandController : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; steps reach the controller through this static reference rather than
		/// holding their own.
		/// </summary>
		public static NewHandController instance;

		NewHandView _newHandView;

		void Awake()
		{
			// A second controller throws before it can overwrite the reference, so running steps
			// keep talking to the first one.
			if (instance != null)
			{
				throw new Exception("NewHandController must be singleton");
			}
			instance = this;
		}

		// Use this for initialization
		void Start()
		{
			// Protocol packets are observed under their numeric packet id written as a decimal
			// string.
			Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_PROGRESS_RET).ToString(), LOBBY2CLIENT_PROGRESS_RET_Handler);
			Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETFIRSTWEAPON_NTF).ToString(), LOBBY2CLIENT_GETFIRSTWEAPON_NTF_Handler);

            Observers.Facade.Instance.RegisterObserver(NEW_HAND_CHECKING_STAGE_CONDITION, CheckStageConditionHandler);

			// Hooks the stage-clear, level-up and rebel-army events that can start parallel
			// function-open steps.
			RegisterParallelStepEvent();
		}

		/// <summary>开始新手引导流程</summary>
		public void StartNewGuide()
		{
			MDebug.Log("获取新手引步骤：" + NewHandProxy.instance.CurrentStep);
			PlatformController.instance.TalkingUmengDataEvent("Start_Rookie");
			// Begins from whatever index NewHandProxy currently holds, not from a fixed first
			// step.
			BeginStep(NewHandProxy.instance.CurrentStep);
		}

		void OnDestroy()
		{
			UnregisterParallelStepEvent();
		}

		/// <summary>完成步骤</summary>
		/// <param name="stepBase">步骤</param>
		public void FinshStep(StepBase stepBase)
		{
			if (stepBase == null)
			{
				return;
			}

			// The next index is taken from the finished step's own index, before the component is
			// destroyed.
			var stepIndex = NewHandProxy.instance.GetNextStepIndex(stepBase.stepIndex);

			// Unity defers Destroy to the end of the frame, so stepBase can still be logged below.
			GameObject.Destroy(stepBase);

			NewHandProxy.instance.CurrentStep = stepIndex;

			MDebug.Log("完成新手引导步骤：" + stepBase);

			// If NewHandProxy has no step type for the new index, BeginStep adds nothing and the
			// main line stops there.
			instance.BeginStep(NewHandProxy.instance.CurrentStep);
		}

		/// <summary>完成步骤</summary>
		public void FinishStep(StepBaseParallel stepBaseParallel)
		{
            // Cleared before the null check, so even a call with null resets SpeicificItemID.
            SpeicificItemID = 0;
			if (stepBaseParallel == null)
			{
				return;
			}

            // Reverse lookup in _functionOpenDic; a type not in the map gives an empty key and the
            // step is only destroyed.
            var key = GetStepTypeNameByType(stepBaseParallel.GetType());
			if (!string.IsNullOrEmpty(key))
			{
                // Has to run before RemoveStepType, because UnregisterParallelStepEvent(key)
                // removes the observer only while the key is still in the map.
                UnregisterParallelStepEvent(key);
				// The map is rebuilt only while it is null, so once a name is removed, registering
				// or looking it up fails and that parallel step cannot start again in this
				// controller's lifetime.
				RemoveStepType(key);
			}
			GameObject.Destroy(stepBaseParallel);
			MDebug.Log("完成新手引导步骤：" + stepBaseParallel);
		}

		/// <summary>(主线)通知服务器</summary>
		/// <param name="stepIndex">当前完成的步骤</param>
		public void SyncServerStep(uint stepIndex)
		{
			// The server is sent the step to resume from, which is the one after the step just
			// completed.
			var newStepIndex = NewHandProxy.instance.GetNextStepIndex(stepIndex);

			var req = new CLIENT2LOBBYProgressReq();
			req.progress = newStepIndex;

			ProtocolProxy.Instance.SendProtocol(req);

			MDebug.Log("同步新手引导步骤：" + newStepIndex);
		}

		/// <summary>(主线)通知服务器</summary>
		/// <param name="leavePoint">流失点</param>
		public void SyncLeavePoint(uint leavePoint)
		{
			// Uses the same request type as SyncServerStep, but fills only leavePoint and leaves
			// progress at its default.
			var req = new CLIENT2LOBBYProgressReq();
			req.leavePoint = leavePoint;

			ProtocolProxy.Instance.SendProtocol(req);

			MDebug.Log("同步流失点：" + leavePoint);

			// The leave point also goes out as an analytics event named by its decimal text.
			PlatformController.instance.TalkingUmengDataEvent(leavePoint.ToString());
		}

		/// <summary>开始步骤</summary>
		/// <param name="stepIndex">步骤</param>
		void BeginStep(uint stepIndex)
		{
			MDebug.Log("开始新手引导步骤：" + stepIndex);

			var stepType = NewHandProxy.instance.GetStepType(stepIndex);
			if (stepType != null)
			{
				// Adding the component starts the step through Unity's lifecycle; no reference is
				// kept, so the step itself must call FinshStep.
				this.gameObject.AddComponent(stepType);
			}
		}

		public void OpenNewHandView()
		{
			if (_newHandView == null)
			{
				// The view is opened only once; later calls reuse it and just reset its state
				// below.
				_newHandView = UIMgr.instance.Open<NewHandView>(NewHandView.PrefabPath, EUILayer.NewHand);
			}
			_newHandView.GuiderTalk(0, Vector3.zero);
			_newHandView.ShowMask(true);
			_newHandView.ClearExceptGameObject();
			_newHandView.HideDragArrow();
			SetMaskAlphaDefault();
		}

		public void CloseNewHandView()
		{
			UIMgr.instance.Close(NewHandView.PrefabPath);
			// Clearing the field turns every forwarding method below into a no-op until the view
			// is opened again.
			_newHandView = null;
		}

		public void ShowMask(bool show)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.ShowMask(show);
		}

		public void SetMaskAlpha(float alpha)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.SetMaskAlpha(alpha);
		}

		public void SetMaskAlphaDefault()
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.SetMaskAlpha(0.588f);
		}

		public void HideArrow()
		{
			if (_newHandView == null)
			{
				return;
			}
			// Hides the pointing arrow by clearing its target rather than deactivating the arrow.
			_newHandView.arrowObj.TargetGo = null;
		}

		public void ShowDragArrow(Vector3 from, Vector3 to)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.ShowDragArrow(from, to);
		}

		public void HideDragArrow()
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.HideDragArrow();
		}

		public GameObject ExceptGameObject(GameObject expectGameObject, Vector2 arrowOffset)
		{
			if (_newHandView == null)
			{
				return null;
			}
			return _newHandView.ExceptGameObject(expectGameObject, arrowOffset);
		}

		public GameObject ExceptGameObject(GameObject expectGameObject)
		{
			if (_newHandView == null)
			{
				return null;
			}
			return _newHandView.ExceptGameObject(expectGameObject);
		}

		public void ClearExceptGameObject()
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.ClearExceptGameObject();
		}

		public void ClearExceptGameObject(GameObject go)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.ClearExceptGameObject(go);
		}

		public void GuiderTalk(uint contentId)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.GuiderTalk(contentId, Vector3.zero);
		}

		public void GuiderTalk(uint contentId, Vector3 position)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.GuiderTalk(contentId, position);
		}

		public void SetArrowTarget(GameObject go)
		{
			if (_newHandView == null)
			{
				return;
			}
			// Unlike the plain ExceptGameObject call, this first hides the mask.
			_newHandView.ShowMask(false);
			_newHandView.ExceptGameObject(go);
		}

		public void SetArrowTargetInCommonGame(GameObject go)
		{
			if (_newHandView == null)
			{
				return;
			}
			_newHandView.ShowMask(false);
			var exceptObj = _newHandView.ExceptGameObject(go);
			// Same as SetArrowTarget, except the object the view returns for go is then
			// deactivated.
			exceptObj.SetActive(false);
		}

        /// <summary>
        /// 引导共用
        /// </summary>
        public static void CloneGoodsInfo(ref GameObject targetObj, GameObject originObj)
        {
            // Copies the _goodInfo reference from one GoodView to the other; both objects must
            // carry a GoodView component.
            targetObj.GetComponent<GoodView>()._goodInfo = originObj.GetComponent<GoodView>()._goodInfo;
        }

        /// <summary>
        /// 特殊指定物品ID，用于VIP2礼包
        /// </summary>
        public uint SpeicificItemID { get; set; }

		#region FunctionOpen并发处理
		//并发处理流程
		public const string NEW_HAND_OPEN_MAIN_UI_SUB_MENU = "NEW_HAND_OPEN_MAIN_UI_SUB_MENU";
		public const string NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP = "NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP";

		//十连抽相关流程
		public const string NEW_HAND_LOTTERY_OPEN_PANEL_2 = "NEW_HAND_LOTTERY_OPEN_PANEL_2";
		public const string NEW_HAND_LOTTERY_OPEN_PANEL_2_5 = "NEW_HAND_LOTTERY_OPEN_PANEL_2_5";
		public const string NEW_HAND_LOTTERY_OPEN_PANEL_3 = "NEW_HAND_LOTTERY_OPEN_PANEL_3";
		public const string NEW_HAND_LOTTERY_OPEN_PANEL_4 = "NEW_HAND_LOTTERY_OPEN_PANEL_4";
		public const string NEW_HAND_LOTTERY_OPEN_PANEL_5 = "NEW_HAND_LOTTERY_OPEN_PANEL_5";

		//战斗界面相关流程
		public const string NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE = "NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE";

		//布阵相关流程
		public const string NEW_HAND_ARRANGE_ONE_HERO = "NEW_HAND_ARRANGE_ONE_HERO";

		//英雄界面流程
		public const string NEW_HAND_HERO_VIEW_CHANGE_HERO = "NEW_HAND_HERO_VIEW_CHANGE_HERO";
		public const string NEW_HAND_HERO_VIEW_CHANGE_TOGGLE = "NEW_HAND_HERO_VIEW_CHANGE_TOGGLE";

		//日常任务界面流程
		public const string NEW_HAND_TASK_VIEW_CHANGE_TOGGLE = "NEW_HAND_TASK_VIEW_CHANGE_TOGGLE";

		//vip界面流程
		public const string NEW_HAND_RECHARGE_SHOP_VIEW_CHANGE_TOGGLE = "NEW_HAND_RECHARGE_SHOP_VIEW_CHANGE_TOGGLE";

		//竞技界面流程
		public const string NEW_HAND_ARENA_RANK = "NEW_HAND_ARENA_RANK";

		//征途界面流程
		public const string NEW_HAND_CHAPTER_CHANGE_TOGGLE = "NEW_HAND_ELITE_COPY_CHANGE_TOGGLE";

		//物品界面流程
		public const string NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE = "NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE";
		public const string NEW_HAND_ITEM_HERO_SOUL_CLICK = "NEW_HAND_ITEM_HERO_SOUL_CLICK";

		// 装备强化流程
		public const string NEW_HAND_EQUIP_STRENGTHEN_CLICK = "NEW_HAND_EQUIP_STRENGTHEN_CLICK";

		//装备洗炼
		public const string NEW_HAND_EQUIPNEW_REFINE_VIEW_CHANGE_TOGGLE = "NEW_HAND_EQUIPNEW_REFINE_VIEW_CHANGE_TOGGLE";
		public const string NEW_HAND_EQUIPNEW_REFINE_CLICK = "NEW_HAND_EQUIPNEW_REFINE_CLICK";

		//好友新手引导
		public const string NEW_HAND_FRIEND_ADD_TAG = "NEW_HAND_FRIEND_ADD_Tag";
		public const string NEW_HAND_FRIEND_ADD_CLICK = "NEW_HAND_FRIEND_ADD_CLICK";

		//王国宝藏
		public const string NEW_HAND_RECYCLE_VIEW_CHANGE_TOGGLE = "NEW_HAND_RECYCLE_VIEW_CHANGE_TOGGLE";
		public const string NEW_HAND_RECYCLE_SELECT_VIEW_SELECTED = "NEW_HAND_RECYCLE_SELECT_VIEW_SELECTED";

		//公会排行新手引导
		public const string NEW_HAND_REFRESHED_GUILD_LIST = "NEW_HAND_REFRESHED_GUILD_LIST";

		//战斗界面胜利结算新手
		public const string NEW_HAND_REFRESHED_CHAPTER_LIST = "NEW_HAND_REFRESHED_CHAPTER_LIST";

		//官职新手引导
		public const string NEW_HAND_PROMOTED_OFFICIAL_RANK = "NEW_HAND_PROMOTED_OFFICIAL_RANK";

		//战斗开始通知
		public const string NEW_HAND_CHECKING_STAGE_CONDITION = "NEW_HAND_CHECKING_STAGE_CONDITION";

		//战斗中新手指引
		public const string NEW_HAND_CLICKED_AUTO_SKILL = "NEW_HAND_CLICKED_AUTO_SKILL";
		public const string NEW_HAND_CLICKED_SPEED_UP  = "NEW_HAND_CLICKED_SPEED_UP";

		/// <summary>
		/// 副本通关
		/// </summary>
		public const string NEW_HAND_NORMAL_STAGE_CLEAR = "NEW_HAND_NORMAL_STAGE_CLEAR";


		/// <summary>
		/// 进入主界面
		/// </summary>
		public const string ENTER_HOME = "ENTER_HOME";
		/// <summary>
		/// 主角升级
		/// </summary>
		public const string LEVEL_UP = "LEVEL_UP";
		/// <summary>
		/// 开启叛军
		/// </summary>
		public const string REBEL_ARMY = "REBEL_ARMY";

		/// <summary>
		/// 并发情况下的并行触发
		/// </summary>
		public const string FUNCTION_OPEN_EQUIPNEW_REFINE = "FUNCTION_OPEN_EQUIPNEW_REFINE";
		/// <summary>
		/// Only names entered in InitFunctionOpenTypes can be registered as parallel steps;
		/// FUNCTION_EQUIP_NEW_AWAKE has no entry there, so RegisterParallelStepEvent ignores it.
		/// </summary>
		public const string FUNCTION_OPEN_EQUIP_STRENGTHEN = "FUNCTION_OPEN_EQUIP_STRENGTHEN";
		public const string FUNCTION_OPEN_DAILY_TASK = "FUNCTION_OPEN_DAILY_TASK";
		public const string FUNCTION_OPEN_RECHARGE_SHOP = "FUNCTION_OPEN_RECHARGE_SHOP";
		public const string FUNCTION_OPEN_ARENA = "FUNCTION_OPEN_ARENA";
		public const string FUNCTION_OPEN_CRUSADE = "FUNCTION_OPEN_CRUSADE";
		public const string FUNCTION_OPEN_ELITE_COPY = "FUNCTION_OPEN_ELITE_COPY";
		public const string FUNCTION_OPEN_ACTIVITY_COPY = "FUNCTION_OPEN_ACTIVITY_COPY";
		public const string FUNCTION_OPEN_HERO_LINEUP_SLOT4 = "FUNCTION_OPEN_HERO_LINEUP_SLOT4";
		public const string FUNCTION_OPEN_FRIEND = "FUNCTION_OPEN_FRIEND";
		public const string FUNCTION_OPEN_TEAM_BATTLE = "FUNCTION_OPEN_TEAM_BATTLE";
		public const string FUNCTION_OPEN_OFFICIAL_RANK = "FUNCTION_OPEN_OFFICIAL_RANK";
		public const string FUNCTION_EQUIP_NEW_AWAKE = "FUNCTION_EQUIP_NEW_AWAKE";
		public const string FUNCTION_OPEN_REBEL_ARMY = "FUNCTION_OPEN_REBEL_ARMY";
		public const string FUNCTION_OPEN_GUILD = "FUNCTION_OPEN_GUILD";
		public const string FUNCTION_OPEN_TREASURE = "FUNCTION_OPEN_TREASURE";
		/// <summary>
		/// 神女降世
		/// </summary>
		public const string FUNCTION_FIRST_WEAPON = "FUNCTION_FIRST_WEAPON";
		/// <summary>
		/// 战斗中：自动战斗和加速
		/// </summary>
		public const string FUNCTION_AUTO_SKILL_SPEED_UP = "FUNCTION_AUTO_SKILL_SPEED_UP";

		/// <summary>
		/// 并行类的newStep数据字典
		/// </summary>
		Dictionary<string, Type> _functionOpenDic;

		void RegisterParallelStepEvent()
		{
			// Observers are registered once from Start.
			Facade.Instance.RegisterObserver(NEW_HAND_NORMAL_STAGE_CLEAR, StageClearEvent);
			Facade.Instance.RegisterObserver(LEVEL_UP, LevelupEvent);
			Facade.Instance.RegisterObserver(REBEL_ARMY, ServerNotifiedEvent);
		}

		void UnregisterParallelStepEvent()
		{
			// This runs from OnDestroy, so Facade.Instance is checked first.
			if (Observers.Facade.Instance != null)
			{
				Observers.Facade.Instance.RemoveObserver(LEVEL_UP, LevelupEvent);
			}
		}

		bool StageClearEvent(Observers.Interfaces.INotification note)
		{
			string str = string.Empty;
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}
			_isParallelOpenStep = true;
			NewHandController.instance.RegisterParallelStepEvent(str);
			if (HomeProxy.instance != null)
			{
				Zenlavio.UI.UIMgr.instance.Close(EUILayer.PanelMin);
			}
			Observers.Facade.Instance.SendNotification(str);
			return true;
		}

		bool LevelupEvent(Observers.Interfaces.INotification note)
		{
			uint functionID = 0;
			// note.Type is parsed as a uint; if parsing fails, the value stays 0 and that is what
			// GetPlayerExpData is asked for.
			uint.TryParse(note.Type, out functionID);
			var data = PlayerExpData.GetPlayerExpData(functionID);

			// No experience-table row for the value means no function opens and the notification
			// is not consumed.
			if (data == null)
			{
				return false;
			}

			string str = string.Empty;
			// Maps the function unlocked by this row to its parallel event name; a function that
			// is not listed leaves str empty, and the handler returns false.
			switch ((FunctionType)data.functionIdCurrent)
			{
				case FunctionType.Arena:
					str = FUNCTION_OPEN_ARENA;
					break;
				case FunctionType.RechargeGift:
					// The recharge step is used only when GameProxy allows VIP to be shown;
					// otherwise the level-up is ignored.
					if (GameProxy.instance.ShowVip())
					{
						str = FUNCTION_OPEN_RECHARGE_SHOP;
					}
					else
					{
						return false;
					}
					break;
				case FunctionType.DailyTask:
					str = FUNCTION_OPEN_DAILY_TASK;
					break;
				case FunctionType.EquipRefine:
					str = FUNCTION_OPEN_EQUIPNEW_REFINE;
					break;
				case FunctionType.AdvancedCopymap:
					str = FUNCTION_OPEN_ELITE_COPY;
					break;
				case FunctionType.DailyCopymap:
					str = FUNCTION_OPEN_ACTIVITY_COPY;
					break;
				case FunctionType.TalentStrengthen:
					str = FUNCTION_OPEN_EQUIP_STRENGTHEN;
					break;
				case FunctionType.HeroLineupAndSlot4:
					str = FUNCTION_OPEN_HERO_LINEUP_SLOT4;
					break;
				case FunctionType.Friend:
					str = FUNCTION_OPEN_FRIEND;
					break;
				case FunctionType.TeamBattle:
					str = FUNCTION_OPEN_TEAM_BATTLE;
					break;
				case FunctionType.Official_Rank:
					str = FUNCTION_OPEN_OFFICIAL_RANK;
					break;
                case FunctionType.Crusade:
                    str = FUNCTION_OPEN_CRUSADE;
                    break;
				case FunctionType.Guild:
					str = FUNCTION_OPEN_GUILD;
					break;
				case FunctionType.Treasure:
					str = FUNCTION_OPEN_TREASURE;
					break;
			}
            MDebug.Log(functionID + "  " + str);
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}
			// Raised before the notification goes out; FinishedParallelOpenStep is the only place
			// here that lowers it.
			_isParallelOpenStep = true;
			// The observer has to be in place before SendNotification below, or the notification
			// would find no listener under this name.
			NewHandController.instance.RegisterParallelStepEvent(str);
			if (HomeProxy.instance != null)
			{
				// Small panels are closed only while HomeProxy exists.
				Zenlavio.UI.UIMgr.instance.Close(EUILayer.PanelMin);
			}
			Observers.Facade.Instance.SendNotification(str);
			return true;
		}

		bool ServerNotifiedEvent(Observers.Interfaces.INotification note)
		{
			// Follows the same pattern as the level-up handler, but always uses the rebel-army
			// step and closes no panels.
			_isParallelOpenStep = true;
			NewHandController.instance.RegisterParallelStepEvent(FUNCTION_OPEN_REBEL_ARMY);
			Observers.Facade.Instance.SendNotification(FUNCTION_OPEN_REBEL_ARMY);
			return true;
		}

		internal void FinishedParallelOpenStep()
		{
			_isParallelOpenStep = false;
		}

		bool _isParallelOpenStep = false;
		public bool _IsParallelOpenStep
		{
			get
			{
				return _isParallelOpenStep;
			}
		}

		/// <summary>
		/// One-shot: resends the pending function-open notification if NewHandProxy reports one in
		/// progress, then removes itself from ENTER_HOME.
		/// </summary>
		bool EnterHomeEvent(Observers.Interfaces.INotification note)
		{
			if (NewHandProxy.instance.InFunctionOpenStep)
			{
				Observers.Facade.Instance.SendNotification(NewHandProxy.instance.CurrentFunctionOpenName);
			}

			Observers.Facade.Instance.RemoveObserver(ENTER_HOME, EnterHomeEvent);
			return true;
		}

		bool ProcessParallelTreager(Observers.Interfaces.INotification note)
		{
			var eventName = note.Name;
			// The notification name is the map key; a name that is not in the map adds nothing and
			// returns false.
			var stepType = GetStepTypeByName(eventName);
			if (stepType == null)
			{
				return false;
			}
			this.gameObject.AddComponent(stepType);
			// Removing the observer right after adding the component keeps a repeated notification
			// from adding a second copy; the map entry stays until FinishStep.
			UnregisterParallelStepEvent(eventName);
			return true;
		}

		#endregion
		bool LOBBY2CLIENT_PROGRESS_RET_Handler(Observers.Interfaces.INotification note)
		{
			// Accepts the progress reply without doing anything with it.
			return true;
		}

		/// <summary>
		/// 第一件武器新手引导
		/// </summary>
		/// <param name="note"></param>
		/// <returns></returns>
		bool LOBBY2CLIENT_GETFIRSTWEAPON_NTF_Handler(Observers.Interfaces.INotification note)
		{
			// A first-weapon notice from the server starts the first-weapon parallel step in the
			// same way as a level-up.
			_isParallelOpenStep = true;
			NewHandController.instance.RegisterParallelStepEvent(FUNCTION_FIRST_WEAPON);
			Observers.Facade.Instance.SendNotification(FUNCTION_FIRST_WEAPON);
			return true;
		}

		void UnregisterParallelStepEvent(string key)
		{
			if (_functionOpenDic == null)
			{
				InitFunctionOpenTypes();
			}

			// Observers are removed only for names still in the map.
			if (_functionOpenDic.ContainsKey(key))
			{
				Observers.Facade.Instance.RemoveObserver(key, ProcessParallelTreager);
			}
		}

		public void RegisterParallelStepEvent(string notificationName)
		{
			if (_functionOpenDic == null)
			{
				InitFunctionOpenTypes();
			}
			if (_functionOpenDic.ContainsKey(notificationName))
			{
				// Records the latest registered name, which EnterHomeEvent resends.
				NewHandProxy.instance.CurrentFunctionOpenName = notificationName;
				Observers.Facade.Instance.RegisterObserver(notificationName, ProcessParallelTreager);
			}
		}
		void InitFunctionOpenTypes()
		{
			// Built lazily by whichever lookup runs first; Dictionary.Add throws on a duplicate
			// key, so each name appears once.
			_functionOpenDic = new Dictionary<string, Type>();
			_functionOpenDic.Add(FUNCTION_OPEN_EQUIPNEW_REFINE, typeof(StepEquipNewRefine));
			_functionOpenDic.Add(FUNCTION_OPEN_EQUIP_STRENGTHEN, typeof(StepEquip));
			_functionOpenDic.Add(FUNCTION_OPEN_DAILY_TASK, typeof(StepDailyTask));
			_functionOpenDic.Add(FUNCTION_OPEN_RECHARGE_SHOP, typeof(StepRechargeGift));
			_functionOpenDic.Add(FUNCTION_OPEN_ARENA, typeof(StepArena));
            _functionOpenDic.Add(FUNCTION_OPEN_CRUSADE, typeof(StepCrusade));
			_functionOpenDic.Add(FUNCTION_OPEN_ELITE_COPY, typeof(StepEliteCopy));
			_functionOpenDic.Add(FUNCTION_OPEN_ACTIVITY_COPY, typeof(StepActivityCopy));
			_functionOpenDic.Add(FUNCTION_OPEN_HERO_LINEUP_SLOT4, typeof(StepHeroLineupAndSlot4));
			_functionOpenDic.Add(FUNCTION_OPEN_FRIEND, typeof(StepFriend));
			_functionOpenDic.Add(FUNCTION_FIRST_WEAPON, typeof(StepFirstWeapon));
			_functionOpenDic.Add(FUNCTION_OPEN_REBEL_ARMY, typeof(StepRebelArmy));
			_functionOpenDic.Add(FUNCTION_OPEN_TEAM_BATTLE, typeof(StepTeamBattle));
			_functionOpenDic.Add(FUNCTION_OPEN_GUILD, typeof(StepGuild));
			_functionOpenDic.Add(FUNCTION_OPEN_TREASURE, typeof(StepTreasure));
			_functionOpenDic.Add(FUNCTION_OPEN_OFFICIAL_RANK, typeof(StepOfficialRank));
			_functionOpenDic.Add(FUNCTION_AUTO_SKILL_SPEED_UP, typeof(StepAutoSkillAndSpeedUpInBattle));
		}

		public bool IsExsitStepName(string name)
		{
			if (_functionOpenDic == null)
			{
				InitFunctionOpenTypes();
			}
			return _functionOpenDic.ContainsKey(name);
		}

		Type GetStepTypeByName(string name)
		{
			if (_functionOpenDic == null)
			{
				InitFunctionOpenTypes();
			}
			if (_functionOpenDic.ContainsKey(name))
			{
				return _functionOpenDic[name];
			}
			return null;
		}

		public string GetStepTypeNameByType(Type type)
		{
			if (_functionOpenDic == null)
			{
				InitFunctionOpenTypes();
			}
			// ContainsValue scans the whole map, then the loop scans again and returns the first
			// key mapped to the type; every type here is mapped once.
			if (_functionOpenDic.ContainsValue(type))
			{
				foreach (var stepPair in _functionOpenDic)
				{
					if (stepPair.Value == type)
					{
						return stepPair.Key;
					}
				}
				return string.Empty;
			}
			else
			{
				return string.Empty;
			}
		}

		bool RemoveStepType(string name)
		{
			if (_functionOpenDic == null)
			{
				InitFunctionOpenTypes();
			}
			// Missing names return false instead of throwing.
			return _functionOpenDic.ContainsKey(name) ? _functionOpenDic.Remove(name) : false;
		}

        bool CheckStageConditionHandler(Observers.Interfaces.INotification note)
        {
            // Starts the auto-skill and speed-up step only for this one map id, with normal
            // subtype and zero stars on the current map, and only while the step name is still in
            // the map.
            if (BattleProxy.instance.BattleStartInfo.mapData.mapID == 510020010 &&
                BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.Normal &&
                MapProxy.instance.CurrentBattleMapInfo.m_uiStar == 0 &&
                IsExsitStepName(FUNCTION_AUTO_SKILL_SPEED_UP))
            {
                // The battle is paused before the notification so the step begins with the battle
                // halted.
                BattleProxy.instance.Pause = true;
                _isParallelOpenStep = true;
                NewHandController.instance.RegisterParallelStepEvent(FUNCTION_AUTO_SKILL_SPEED_UP);
                Observers.Facade.Instance.SendNotification(FUNCTION_AUTO_SKILL_SPEED_UP);
            }
            // Returns true whether or not the step started.
            return true;
        }
	}
}

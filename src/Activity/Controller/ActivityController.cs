/*
 * Routes the lobby server's activity traffic on the client: one scene-wide instance sends activity
 * requests through ProtocolProxy and handles six reply and push packets, registered with the
 * observer Facade in Start and removed in OnDestroy. Reply data is written into ActivityProxy,
 * which keeps the activity list, and pushes are merged only after a full list has been loaded.
 * Reward items go to GetAwardController, error codes become fly-word messages looked up by
 * language id, and the activity view opens either at once from cached data or when a requested
 * list arrives.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Protocol;
using Observers;
using GameBase.Protocol;
using GameBase;
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;

namespace Zenlavio.Activity.Controller
{
    public class ActivityController : MonoBehaviour
    {
		public static ActivityController instance;

		public delegate bool CheckActivityListItemConditionIsReached();

        // Set by a request that asks for the view, so that its reply opens it.
        private bool m_openOnData;

        /// <summary>
        /// A second instance throws before assigning, so instance is set only by the first one
        /// created.
        /// </summary>
        private void Awake()
        {
			if (null != instance)
			{
				throw new Exception("ActivityController must be singleton");
			}
			instance = this;
		}

        void Start()
        {
            // Observers are keyed by the packet id as a decimal string; OnDestroy removes the same
            // six pairs.
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETACTIVITYDATA_RET).ToString(), LOBBY2CLIENT_GET_ACTIVITYDATA_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF).ToString(), LOBBY2CLIENT_UPDATE_ACTIVITYDATA_NTF_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET).ToString(), LOBBY2CLIENT_GET_ACTIVITYREWARD_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_BUYREBATE_RET).ToString(), LOBBY2CLIENT_BUYREBATE_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_TURNTABLERESULT_NTF).ToString(), LOBBY2CLIENT_TURNTABLERESULT_NTF_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETTURNTABLERANK_RET).ToString(), LOBBY2CLIENT_GETTURNTABLERANK_RET_Handler);
        }

        void OnDestroy()
        {
            // Removal is skipped when the Facade no longer exists.
            if (Observers.Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETACTIVITYDATA_RET).ToString(), LOBBY2CLIENT_GET_ACTIVITYDATA_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF).ToString(), LOBBY2CLIENT_UPDATE_ACTIVITYDATA_NTF_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET).ToString(), LOBBY2CLIENT_GET_ACTIVITYREWARD_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_BUYREBATE_RET).ToString(), LOBBY2CLIENT_BUYREBATE_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_TURNTABLERESULT_NTF).ToString(), LOBBY2CLIENT_TURNTABLERESULT_NTF_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETTURNTABLERANK_RET).ToString(), LOBBY2CLIENT_GETTURNTABLERANK_RET_Handler);
            }
        }

        /// <summary>
        /// 请求活动数据
        /// </summary>
        public void RequestAcvityData(bool isOpen)
        {

            // With activities already cached, the view opens straight away whatever isOpen says,
            // and no request is sent.
            List<ClientActivity> clientActivityData = ActivityProxy.instance.GetClientActivity();
            if (clientActivityData.Count > 0)
            {
                OpenActivityView();
                return;
            }
            // OR keeps an earlier pending open: calling with true and then false before the reply
            // still opens the view when the data arrives.
            m_openOnData |= isOpen;
            CLIENT2LOBBY_GetActivityData_Req req = new CLIENT2LOBBY_GetActivityData_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// 请求领取奖励
        /// </summary>
        /// <param name="id">活动id</param>
        /// <param name="value">选中活动条件值</param>
        /// <param name="valueStr">选中活动条件字符串值</param>
        public void RequestActivityReward(uint id, uint value, string valueStr = "")
        {
            // The reply is handled by LOBBY2CLIENT_GET_ACTIVITYREWARD_RET_Handler.
            CLIENT2LOBBY_GetActivityReward_Req req = new CLIENT2LOBBY_GetActivityReward_Req();
            req.id = id;
            req.value = value;
            req.valueStr = valueStr;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// 请求兑换返利
        /// </summary>
        public void RequestBuyRebate()
        {
            // The reply is handled by LOBBY2CLIENT_BUYREBATE_RET_Handler.
            CLIENT2LOBBY_BuyRebate_Req req = new CLIENT2LOBBY_BuyRebate_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void OpenActivityView()
        {
            Zenlavio.UI.UIMgr.instance.Open<View.ActivityView>("ui/activity/activity_view");
        }

        /// <summary>
        /// 接受活动数据返回出来
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        public bool LOBBY2CLIENT_GET_ACTIVITYDATA_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetActivityData_Ret ret = note.Body as LOBBY2CLIENT_GetActivityData_Ret;
            // An empty list leaves the proxy untouched and shows error text 137000030, so a later
            // RequestAcvityData finds no cache and asks the server again.
            if (ret.acts.Count > 0)
            {
                Zenlavio.Activity.Model.ActivityProxy.instance.SetClientActivity(ret.acts);
                if (m_openOnData)
                {
                    OpenActivityView();
                }
            }
            else
            {
                Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(137000030));
            }
            // Cleared on both paths, so a failed load can't open the view on some later reply.
            m_openOnData = false;
            return true;
        }

        /// <summary>
        /// 接受活动数据发生变化后,服务器主动推送
        /// </summary>
        public bool LOBBY2CLIENT_UPDATE_ACTIVITYDATA_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_UpdateActivityData_Ntf ntf = note.Body as LOBBY2CLIENT_UpdateActivityData_Ntf;
            // Pushes are dropped until the first full list has been stored, since they only patch
            // entries that already exist locally.
            if (Zenlavio.Activity.Model.ActivityProxy.instance.GetClientActivityCount() == 0)
            {
                GameBase.MDebug.Log("activity proxy client activity count is zero");
                return true;
            }
            for (int i = 0, iCount = ntf.acts.Count; i < iCount; ++i)
            {
                ClientActivity act = ntf.acts[i];
                ClientActivity localAct = Zenlavio.Activity.Model.ActivityProxy.instance.GetClientActivityById(act.id);
                // One unknown id ends the whole merge: later activities in the push are skipped
                // and the refresh calls below don't run.
                if (localAct == null)
                {
                    GameBase.MDebug.LogError("activity not found,id=" + act.id);
                    return true;
                }
                // Merge rules: closed is always copied, value only when above zero, and each list
                // only when the push carries entries, in which case it replaces the local one. A
                // push with value 0 or an empty list therefore leaves the local copy as it was.
                // Example: local values [1,2] with pushed values [] stay [1,2]; pushed values [5]
                // give [5].
                localAct.closed = act.closed;
                if (act.value > 0)
                {
                    localAct.value = act.value;
                }
                if (act.values.Count > 0)
                {
                    localAct.values.Clear();
                    localAct.values.AddRange(act.values);
                }
                if (act.rewardGot.Count > 0)
                {
                    localAct.rewardGot.Clear();
                    localAct.rewardGot.AddRange(act.rewardGot);
                }

                //更新分享的id
                if (act.shareValues.Count > 0)
                {
                    localAct.shareValues.Clear();
                    localAct.shareValues.AddRange(act.shareValues);
                }

                // A pushed card is stored by handing the whole pushed activity to the proxy, on
                // top of the field merge above.
                if (act.card != null)
                {
                    Zenlavio.Activity.Model.ActivityProxy.instance.SetClientActivity(act);
                }

            }
            // Runs once after all entries are merged, refreshing the activity data, the reminder
            // dots and the strong-activity info.
            Zenlavio.Activity.Model.ActivityProxy.instance.RefreshActivity();
            //活动的红点
            Zenlavio.Activity.Model.ActivityProxy.instance.ShowActivityReminder();
            Zenlavio.StrongActivity.Model.StrongActivityProxy.instance.SetStrongInfo();
            return true;
        }

        /// <summary>
        /// 获取活动奖励的返回值
        /// </summary>
        public bool LOBBY2CLIENT_GET_ACTIVITYREWARD_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetActivityReward_Ret ret = note.Body as LOBBY2CLIENT_GetActivityReward_Ret;
            // A nonzero code doubles as the language id of its error text; the mask view is hidden
            // and false is returned.
            if (ret.ret != 0)
            {
                Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                Util.Alert.HideMaskView();
                return false;
            }

            List<GameResData> list = new List<GameResData>();
            // Success without sources shows no award popup.
            if(ret.sources == null || ret.sources.Count==0)
            {
                return true;
            }
            // Each source becomes a GameResData, and the whole list goes to GetAwardController in
            // one call.
            for (int i = 0, iCount = ret.sources.Count; i < iCount; ++i)
            {
                GameResData gameResData = new GameResData();
                gameResData.SetGameResData(ret.sources[i]);
                list.Add(gameResData);
            }

            Zenlavio.GetAward.Controller.GetAwardController.instance.SetAwardList(list);
            return true;
        }

        /// <summary>
        /// 兑换返利
        /// </summary>
        public bool LOBBY2CLIENT_BUYREBATE_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_BuyRebate_Ret ret = note.Body as LOBBY2CLIENT_BuyRebate_Ret;
            if(ret.ret!=0)
            {
                // Code 9 opens the recharge tips view with text 137000056 and still returns true;
                // any other nonzero code shows its own language text and returns false.
                if (ret.ret == 9)
                {
                    Zenlavio.Tips.View.RechargeTipsView rechargeTipsView = Zenlavio.UI.UIMgr.instance.Open<Zenlavio.Tips.View.RechargeTipsView>("ui/alert/recharge_tips_view");
                    rechargeTipsView.content = GameBase.Language.Language.GetLanguageById(137000056);
                }
                else
                {
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 转盘推送结果
        /// </summary>
        public bool LOBBY2CLIENT_TURNTABLERESULT_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_TurnTableResult_Ntf ntf = note.Body as LOBBY2CLIENT_TurnTableResult_Ntf;
            // Turntable results, like update pushes, are ignored until the activity list has been
            // loaded; after that every field goes to the proxy unchanged.
            if (Zenlavio.Activity.Model.ActivityProxy.instance.GetClientActivityCount() == 0)
            {
                GameBase.MDebug.Log("activity proxy client activity count is zero");
                return true;
            }

            Zenlavio.Activity.Model.ActivityProxy.instance.SetTrunTableActivity(ntf.act_id, ntf.turn_num, ntf.sources, ntf.today_num, ntf.total_num);
            return true;
        }

        /// <summary>
        /// 转盘排行
        /// </summary>
        public bool LOBBY2CLIENT_GETTURNTABLERANK_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetTurnTableRank_Ret ret = note.Body as LOBBY2CLIENT_GetTurnTableRank_Ret;
            // Only L2C_SUCCESS updates the rank rewards for ret.actid; any other code is shown as
            // language text, and the handler returns true either way.
            emLobby2ClientErr errCode = (emLobby2ClientErr)ret.ret;
            switch (errCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    Zenlavio.Activity.Model.ActivityProxy.instance.RefreshRankReward(ret.actid, ret.data);
                    break;
                default:
                    //提示错误
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// The reply is handled by LOBBY2CLIENT_GETTURNTABLERANK_RET_Handler.
        /// </summary>
        public void RequestTurnTableRank(uint actID)
        {
            CLIENT2LOBBY_GetTurnTableRank_Req req = new CLIENT2LOBBY_GetTurnTableRank_Req();
            req.actid = actID;
            ProtocolProxy.Instance.SendProtocol(req);
        }

    }
}

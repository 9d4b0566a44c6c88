/*
 * Sends friend-related requests to the lobby server and applies the replies to the friend lists
 * held by FriendProxy: friends, blacklist, applications and recommendations. Replies arrive
 * through Facade observers keyed by packet id. The handlers change the lists only through
 * AddFriend and RemoveFriendById, which fire the public delegates so that subscribed views can
 * update counts, grids and buttons. Most handlers end by recomputing the social reminder.
 * Observers are registered in Start and removed in OnDestroy. RequestTargetUserInfo stores its
 * look type in m_type, which the matching reply reads, so a second request sent before the first
 * reply arrives changes how the first reply is shown.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Friend.Model;
using Zenlavio.Friend.View;
using Observers;
using Observers.Interfaces;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GameBase;
using GameBase.Language;

using GameBase.Protocol;
using System;
using Zenlavio.WorldBoss.Model;

namespace Zenlavio.Friend.Controller
{
    /// <summary>
    /// One instance per scene. Views subscribe to the delegate fields below and are called back
    /// only after FriendProxy has accepted a change.
    /// </summary>
    public class FriendController : MonoBehaviour
    {
        /// <summary>
        /// Receives the current friend count and the level-based cap.
        /// </summary>
        public delegate void SetFriendCountHendler(int current, int max);
        /// <summary>
        /// Called for every list type, including applications and recommendations, after
        /// FriendProxy accepts an add.
        /// </summary>
        public delegate void SetAddFriendToGridHendler(ClientFriendInfo info, EFriendType type);
        public delegate void SetRemoveFriendFromGridHendler(ulong charid, EFriendType type);
        /// <summary>
        /// isFriend is true after an add and false after a removal, carried with the affected
        /// character id.
        /// </summary>
        public delegate void SetFriendInfoViewOperationFriendHandle(bool isFriend, ulong charid);
        public delegate void SetFriendInfoViewOperationBlackHandle(bool isblack, ulong charid);
        /// <summary>
        /// The recommendation handler calls this with id 0 after replacing the whole recommended
        /// list.
        /// </summary>
        public delegate void SetRecommandFriendViewRemove(ulong charid);
		/// <summary>
		/// Used by the target-relationship reply only when FriendProxy has no
		/// CurrentClientFriendInfo.
		/// </summary>
		public delegate void OpenFriendDetailDelegate(bool isFriend, bool black, bool apply);
		
		/// <summary>
		/// Assigned in Awake, and the controller's callers reach it through this static field.
		/// </summary>
		public static FriendController instance = null;

        /// <summary>
        /// Set by RequestTargetUserInfo and read by its reply handler to choose which view to open.
        /// </summary>
        private EFriendLookType m_type;
        public SetFriendCountHendler setFriendCountHandler;
        /// <summary>
        /// Receives the rcvTimes value from server replies, or the value passed to DailyRefresh.
        /// </summary>
        public DelegatesDefine.VOID_UINT_delegate setLeftCountHandler; 
        public SetAddFriendToGridHendler setAddFriendToGridHendler;
        public SetRemoveFriendFromGridHendler setRemoveFriendFromGridHandler;
        public SetFriendInfoViewOperationFriendHandle setFriendInfoViewOperationFriendHandler;
        public SetFriendInfoViewOperationBlackHandle setFriendInfoViewOperationBlackHandler;
        public DelegatesDefine.VOID_VOID_delegate refreshFriendEnergyStatHandler;
        public SetRecommandFriendViewRemove setRecommandFriendViewRemoveHandler;
		public OpenFriendDetailDelegate openFriendDetailDelegate;
        public DelegatesDefine.VOID_VOID_delegate setShowSocialReminderHandler;
        /// <summary>
        /// Invoked by DailyRefresh after the left count has been pushed to setLeftCountHandler.
        /// </summary>
        public Action DailyRefreshHandler;

        /// <summary>
        /// Throws before assigning if an instance already exists, so a second FriendController
        /// fails in Awake and the first one stays referenced.
        /// </summary>
        void Awake()
        {
            if (null != instance)
                throw new System.Exception("FriendController must be singleton");
            instance = this;
        }

        /// <summary>
        /// Registration here pairs with the removal in OnDestroy, so the handlers only receive
        /// packets while this component is alive.
        /// </summary>
        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        // register event
        void RegisterProtocol()
        {
            // Observer keys are the packet id's integer value written as a decimal string, and
            // RemoveObserver must be given the same string and handler.
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_FRIENDLIST_RET).ToString(), LOBBY2CLIENT_FRIENDLIST_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ADD_FRIEND_RET).ToString(), LOBBY2CLIENT_ADD_FRIEND_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_DEL_FRIEND_RET).ToString(), LOBBY2CLIENT_DEL_FRIEND_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_OP_APPLYLIST_RET).ToString(), LOBBY2CLIENT_OP_APPLYLIST_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ADD_BLACKLIST_RET).ToString(), LOBBY2CLIENT_ADD_BLACKLIST_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ENERGYONCE_RET).ToString(), LOBBY2CLIENT_ENERGYONCE_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ENERGYALL_RET).ToString(), LOBBY2CLIENT_ENERGYALL_RET_Handler);

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET).ToString(), LOBBY2CLIENT_GET_TARGET_RET_Handler);

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET).ToString(),LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler);

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET).ToString(), LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET_Handler);

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_FRIENDINFO_NTF).ToString(),LOBBY2CLIENT_FRIENDINFO_NTF_Handler);
        }

        void UnregisterProtocol()
        {
            // Removal only runs when Facade.Instance is non-null.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_FRIENDLIST_RET).ToString(), LOBBY2CLIENT_FRIENDLIST_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ADD_FRIEND_RET).ToString(), LOBBY2CLIENT_ADD_FRIEND_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_DEL_FRIEND_RET).ToString(), LOBBY2CLIENT_DEL_FRIEND_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_OP_APPLYLIST_RET).ToString(), LOBBY2CLIENT_OP_APPLYLIST_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ADD_BLACKLIST_RET).ToString(), LOBBY2CLIENT_ADD_BLACKLIST_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ENERGYONCE_RET).ToString(), LOBBY2CLIENT_ENERGYONCE_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET).ToString(), LOBBY2CLIENT_GET_TARGET_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET).ToString(),LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET).ToString(), LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_FRIENDINFO_NTF).ToString(),LOBBY2CLIENT_FRIENDINFO_NTF_Handler);
            }
        }

        // 刷新处理

        public void RefreshFriendEnergyStat()
        {
            if (refreshFriendEnergyStatHandler != null)
            {
                refreshFriendEnergyStatHandler();
            }

        }

        public void RefreshFriendCountHandler(int current, int max)
        {
            if (setFriendCountHandler != null)
            {
                setFriendCountHandler(current, max);
            }
        }

        public void RefreshLeftCountCountHandler(uint count)
        {
            if (setLeftCountHandler != null)
            {
                setLeftCountHandler(count);
            }
        }

        public void RefreshRecommendFriendViewRemove(ulong charid)
        {
            if (setRecommandFriendViewRemoveHandler != null)
            {
                setRecommandFriendViewRemoveHandler(charid);
            }
        }

        public void RefreshSocialReminer()
        {
            if (setShowSocialReminderHandler != null)
            {
                setShowSocialReminderHandler();
            }
        }

        /// <summary>
        /// Pushes the value to the left-count listener only, without storing it in
        /// FriendProxy.LeftTimes as RefreshLeftTime does.
        /// </summary>
        public void DailyRefresh(uint value)
        {
            RefreshLeftCountCountHandler(value);
            if (DailyRefreshHandler != null)
            {
                DailyRefreshHandler();
            }
        }

        #region Model

        /// <summary>
        /// 添加一个好友
        /// </summary>
        /// <param name="friend"></param>
        /// <param name="type"></param>
        void AddFriend(ClientFriendInfo friend, EFriendType type)
        {
            bool ret = FriendProxy.instance.AddFriend(friend, type);
            if (ret)
            {
                // Only friends count toward the friend cap, so the counter is refreshed for them alone.
                if (setFriendCountHandler != null && type == EFriendType.Friend)
                {
                    PlayerInfo playerinfo = GameProxy.instance.PlayerInfo;
                    // The friend cap comes from the player's current level through
                    // PlayerExpData.GetFriendCount and is narrowed to int for the delegate.
                    int max = (int)PlayerExpData.GetFriendCount(playerinfo.GetBaseRes(EBaseResType.Level));
                    setFriendCountHandler(FriendProxy.instance.GetFriendList(type).Count, max);
                }

                // The grid is notified for every list type.
                if (setAddFriendToGridHendler != null)
                {
                    setAddFriendToGridHendler(friend, type);
                }

                // Only the friend and black lists update the info view's buttons, so applications
                // and recommendations skip this step.
                if (type == EFriendType.Friend)
                {
                    if (setFriendInfoViewOperationFriendHandler != null)
                    {
                        setFriendInfoViewOperationFriendHandler(true, friend.charId);
                    }
                }
                else if (type == EFriendType.BlackFriend)
                {
                    if (setFriendInfoViewOperationBlackHandler != null)
                    {
                        setFriendInfoViewOperationBlackHandler(true, friend.charId);
                    }
                }
            }
        }

        /// <summary>
        /// 通过id删除好友
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        void RemoveFriendById(ulong id, EFriendType type)
        {
            bool ret = FriendProxy.instance.RemoveFriendById(id, type);
            if (ret)
            {
                if (setRemoveFriendFromGridHandler != null)
                    setRemoveFriendFromGridHandler(id, type);

                if (type == EFriendType.Friend)
                {
                    if (setFriendInfoViewOperationFriendHandler != null)
                        setFriendInfoViewOperationFriendHandler(false, id);
                }
                else if (type == EFriendType.BlackFriend)
                {
                    if (setFriendInfoViewOperationBlackHandler != null)
                        setFriendInfoViewOperationBlackHandler(false, id);
                }


                if (setFriendCountHandler != null && type == EFriendType.Friend)
                {
                    PlayerInfo playerinfo = GameProxy.instance.PlayerInfo;
                    int max = (int)PlayerExpData.GetFriendCount(playerinfo.GetBaseRes(EBaseResType.Level));
                    setFriendCountHandler(FriendProxy.instance.GetFriendList(type).Count, max);
                }
            }
        }
        /// <summary>
        /// 刷新社交提醒设置
        /// </summary>
        /// <param name="friendList"></param>
        /// <param name="applyList"></param>
        void RefreshReminder(List<ClientFriendInfo> friendList, List<ClientFriendInfo> applyList)
        {
            FriendProxy.instance.CheckReminder(friendList, applyList);
            RefreshSocialReminer();
        }

        /// <summary>
        /// 刷新能量赠送数量
        /// </summary>
        void RefreshLeftTime(uint times)
        {
            FriendProxy.instance.LeftTimes = times;
            RefreshLeftCountCountHandler(times);
        }
       
        #endregion

        #region 发送好友列表
        public void RequestFriendList()
        {
            CLIENT2LOBBY_GetFriendInfo_Req req = new CLIENT2LOBBY_GetFriendInfo_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Treats the reply as a full snapshot: all four lists are cleared, then rebuilt entry by
        /// entry through AddFriend, so per-entry delegates fire during the rebuild. With 50
        /// friends, setFriendCountHandler runs 50 times with counts 1 through 50.
        /// </summary>
        bool LOBBY2CLIENT_FRIENDLIST_RET_Handler(INotification not)
        {
            LOBBY2CLIENT_FriendList_Ret ret = not.Body as Zenlavio.Protocol.LOBBY2CLIENT_FriendList_Ret;
            FriendProxy.instance.ClearFriend(EFriendType.Friend);
            FriendProxy.instance.ClearFriend(EFriendType.BlackFriend);
            FriendProxy.instance.ClearFriend(EFriendType.ApplyFriend);
            FriendProxy.instance.ClearFriend(EFriendType.RecommandFriend);

            for (int i = 0, count = ret.friendList.Count; i < count; i++)
            {
                AddFriend(ret.friendList[i], EFriendType.Friend);
            }

            for (int i = 0, count = ret.blackList.Count; i < count; i++)
            {
                AddFriend(ret.blackList[i], EFriendType.BlackFriend);
            }

            for (int i = 0, count = ret.applyList.Count; i < count; i++)
            {
                AddFriend(ret.applyList[i], EFriendType.ApplyFriend);
            }

            for (int i = 0, count = ret.recommandList.Count; i < count; i++)
            {
                AddFriend(ret.recommandList[i], EFriendType.RecommandFriend);
            }

            // The view's left count is set once inside RefreshLeftTime and again on the next line,
            // both times with rcvTimes.
            RefreshLeftTime(ret.rcvTimes);
            RefreshLeftCountCountHandler(ret.rcvTimes);
            // The reminder is computed from the rebuilt proxy lists, not from the reply's raw
            // lists.
            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }

        #endregion

        #region 添加好友

        public void RequestAddFriendById(ulong charid)
        {
            CLIENT2LOBBY_AddFriend_Req req = new CLIENT2LOBBY_AddFriend_Req();
            req.charId = charid;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// This reply does not touch the friend list. A ret of 0 shows the fixed language entry and
        /// drops the id from WorldBossFriendProxy. Any other ret is used directly as the language
        /// id of the error text.
        /// </summary>
        bool LOBBY2CLIENT_ADD_FRIEND_RET_Handler(INotification not)
        {
            LOBBY2CLIENT_AddFriend_Ret ret = not.Body as Zenlavio.Protocol.LOBBY2CLIENT_AddFriend_Ret;
            if (ret.ret == (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(134000024));
                WorldBossFriendProxy.instance.RemoveFriendInfo(ret.charId);
            }
            else
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
            }
            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }

        #endregion

        #region 删除好友
        public void RequestDelFriendById(ulong charid)
        {
            CLIENT2LOBBY_DelFriend_Req req = new CLIENT2LOBBY_DelFriend_Req();
            req.charId = charid;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// A nonzero ret shows its language text and returns early, skipping the removal and the
        /// reminder refresh.
        /// </summary>
        bool LOBBY2CLIENT_DEL_FRIEND_RET_Handler(INotification noti)
        {
            LOBBY2CLIENT_DelFriend_Ret ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_DelFriend_Ret;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }

            RemoveFriendById(ret.charId, EFriendType.Friend);
            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }

        #endregion

        #region 处理好友申请

        public void RequestApplyFriend(uint charid, bool agree)
        {
            CLIENT2LOBBY_OPApplyList_Req req = new CLIENT2LOBBY_OPApplyList_Req();
            req.charId = charid;
            req.bAgree = agree;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Errors return early as in the other handlers. On agree, the entry is fetched from the
        /// apply list before that entry is removed, then added to the friend list, and its UTF-8
        /// name is decoded into the confirmation text.
        /// </summary>
        bool LOBBY2CLIENT_OP_APPLYLIST_RET_Handler(INotification noti)
        {
            LOBBY2CLIENT_ApplyList_Ret ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_ApplyList_Ret;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }
            bool agree = ret.bAgree;
            if (agree)
            {
                ClientFriendInfo info = FriendProxy.instance.GetFrinedById(ret.charId, EFriendType.ApplyFriend);
                RemoveFriendById(ret.charId, EFriendType.ApplyFriend);
                AddFriend(info, EFriendType.Friend);
                Alert.FlyWordErr(Language.GetLanguageById(134000036, System.Text.Encoding.UTF8.GetString(info.charName)));
            }
            else {
                // On refusal the application is only removed, and nothing is added.
                RemoveFriendById(ret.charId, EFriendType.ApplyFriend);
            }
            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }
        #endregion

        #region 黑名单处理
        /// <summary>
        /// The reply handler treats type 1 as adding to the blacklist and type 2 as removing from
        /// it. Any other value is logged, but the request is still sent.
        /// </summary>
        public void RequestOperationBlackList(ulong charid, uint type)
        {
            if (type != 1 && type != 2)
            {
                MDebug.LogError("RequestOperationBlackList type is not equals 1 or 2,type=" + type);
            }
            CLIENT2LOBBY_AddBlackList_Req req = new CLIENT2LOBBY_AddBlackList_Req();
            req.charId = charid;
            req.opType = type;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// For type 1 the server's charInfo is moved locally from the friend list to the blacklist,
        /// then a delete-friend request follows. That request's reply later runs its own
        /// RemoveFriendById on the friend list for the same id.
        /// </summary>
        bool LOBBY2CLIENT_ADD_BLACKLIST_RET_Handler(INotification noti)
        {
            LOBBY2CLIENT_AddBlackList_Ret ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_AddBlackList_Ret;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }

            uint type = ret.opType;
            if (type == 1)
            {
                ClientFriendInfo info = ret.charInfo;
                if (info != null)
                {
                    RemoveFriendById(info.charId, EFriendType.Friend);
                    AddFriend(info, EFriendType.BlackFriend);
                    RequestDelFriendById(info.charId);
                }
                else
                {
                    MDebug.LogError(" add to black list,but client friend info is null");
                }
            }
            else if (type == 2)
            {
                // Removal uses ret.charid, because charInfo is read only for additions.
                RemoveFriendById(ret.charid, EFriendType.BlackFriend);
            }
            else
            {
                MDebug.LogError("LOBBY2CLIENT_ADD_BLACKLIST_RET_Handler=" + type);
            }

            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }

        #endregion

        #region 请求、赠送能量
        /// <summary>
        /// Type 1 and type 2 match the reply's opType branches: 1 marks the friend as sent and 2
        /// updates its receive state. Other values are logged but still sent.
        /// </summary>
        public void RequestOperationSuperEnergy(ulong charid, uint type)
        {
            if (type != 1 && type != 2)
            {
                MDebug.LogError("RequestOperationSuperEnergy type is not equals 1 or 2,type=" + type);
            }
            CLIENT2LOBBY_SendRcvEnergyOnce_Req req = new CLIENT2LOBBY_SendRcvEnergyOnce_Req();
            req.opType = type;
            req.charId = charid;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Updates the friend-list entry for ret.charId in place and then refreshes the energy view
        /// and the reminder. The same language entry is shown with getEnergy for both op types.
        /// </summary>
        bool LOBBY2CLIENT_ENERGYONCE_RET_Handler(INotification noti)
        {
            LOBBY2CLIENT_SendRcvEnergyOnce_Ret ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_SendRcvEnergyOnce_Ret;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }

            RefreshLeftTime(ret.rcvTimes);
            RefreshLeftCountCountHandler(ret.rcvTimes);
            var friend = FriendProxy.instance.GetFrinedById(ret.charId, EFriendType.Friend);
            if (ret.opType == 1)
            {
                friend.bSend = true;
                Alert.FlyWordErr(Language.GetLanguageById(134000035,  ret.getEnergy));
            }
            else if (ret.opType == 2)
            {
                // Sets receive to 2, the same value that the all-at-once reply moves entries to
                // from 1.
                friend.receive = 2;
                Alert.FlyWordErr(Language.GetLanguageById( 134000035,  ret.getEnergy));
            }
            else
            {
                MDebug.LogError("recv once type out of range,type=" + ret.opType);
            }
            RefreshFriendEnergyStat();
            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }
        #endregion

        #region 一键赠送能量
        public void RequestAll()
        {
            CLIENT2LOBBY_SendRcvEnergyAll_Req req = new CLIENT2LOBBY_SendRcvEnergyAll_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Walks the friend list by index and marks every entry as sent. Only entries with receive
        /// 1 move to 2, so friends with receive values 0, 1 and 2 end as 0, 2 and 2.
        /// </summary>
        bool LOBBY2CLIENT_ENERGYALL_RET_Handler(INotification noti)
        {
            LOBBY2CLIENT_SendRcvEnergyAll_Ret ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_SendRcvEnergyAll_Ret;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }

            RefreshLeftTime(ret.rcvTimes);
            RefreshLeftCountCountHandler(ret.rcvTimes);

            int count = FriendProxy.instance.GetFriendListCount(EFriendType.Friend);
            for (int i = 0; i < count; i++)
            {
                var friend = FriendProxy.instance.GetFrinedByIndex(i, EFriendType.Friend);
                friend.bSend = true;
                if (friend.receive == 1)
                {
                    friend.receive = 2;
                }

            }
            Alert.FlyWordErr(Language.GetLanguageById(134000035, ret.getEnergy));
            RefreshFriendEnergyStat();
            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }

        #endregion

        #region 查看好友具体信息
        public void RequestFriendRelationship(ulong charid)
        {
            CLIENT2LOBBY_GetTargetFriendInfo_Req req = new CLIENT2LOBBY_GetTargetFriendInfo_Req();
            req.targetcharId = charid;
            ProtocolProxy.Instance.SendProtocol(req);
        }
        /// <summary>
        /// Reply flags bfriend, black and apply describe the relationship. With a
        /// CurrentClientFriendInfo set in FriendProxy, they go to a newly opened FriendInfoView
        /// together with the current friend and chat info. Otherwise they go to
        /// openFriendDetailDelegate if one is subscribed.
        /// </summary>
        bool LOBBY2CLIENT_GET_TARGET_RET_Handler(INotification noti)
        {
            LOBBY2CLIENT_GetTargetFriendInfo_Ret ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_GetTargetFriendInfo_Ret;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }

            if (FriendProxy.instance.CurrentClientFriendInfo != null)
			{	
				FriendInfoView view = UIMgr.instance.Open<FriendInfoView>(FriendInfoView.m_strPrefabPath) as FriendInfoView; 
                view.SetClientFriendInfo(FriendProxy.instance.CurrentClientFriendInfo, ret.bfriend, ret.black, ret.apply);
                view.SetClientChatInfo(FriendProxy.instance.CurrentClientChatInfo, ret.bfriend, ret.black, ret.apply);
            }
			else
			{
				if(openFriendDetailDelegate != null)
				{
					openFriendDetailDelegate(ret.bfriend, ret.black, ret.apply);
				}
			}
            return true;
        }
        #endregion

        #region 查看好友信息
        /// <summary>
        /// m_type must be stored before sending, because the reply carries no look type.
        /// </summary>
        public void RequestTargetUserInfo(ulong charid, EFriendLookType type)
        {
            m_type = type;
            CLIENT2LOBBYGetTargetUserinfoReq req = new CLIENT2LOBBYGetTargetUserinfoReq();
            req.dstCharId = charid;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        bool LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler(INotification noti)
        {
            LOBBY2CLIENTGetTargetUserInfoRet ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENTGetTargetUserInfoRet;
            if (ret.ret != (uint)0)
            {
                Alert.FlyWordErr(Language.GetLanguageById( ret.ret));
                return true;
            }

            // LookInfo fills a FriendInfoView with the reply, LookDetail builds formation heroes
            // in a FriendDetailInfoView, and any other value is only logged.
            if (m_type == EFriendLookType.LookInfo)
            {
                FriendInfoView view = UIMgr.instance.Open<FriendInfoView>(FriendInfoView.m_strPrefabPath) as FriendInfoView;
                view.SetData(ret);
            }
            else if (m_type == EFriendLookType.LookDetail)
            {
                FriendDetailInfoView view = UIMgr.instance.Open<FriendDetailInfoView>("ui/friend/friend_detail_info_view");
                view.CreateFormationHeros(ret);
            }
            else
            {
                GameBase.MDebug.LogError("type not process=" + m_type);
            }
            return true;
        }
        #endregion

        #region 请求推荐好友
        /// <summary>
        /// With opt 1 and a non-empty list, the recommended list is replaced and the view is told
        /// with id 0. An empty list keeps the old entries and only logs. Opt 2 changes nothing
        /// except the reminder refresh.
        /// </summary>
        bool LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET_Handler(INotification noti)
        {
            LOBBY2CLIENTRecommandFriendListRet ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENTRecommandFriendListRet;
            if (ret.opt == 1)
            {
                if (ret.recommandList.Count > 0)
                {
                    FriendProxy.instance.ClearFriend(EFriendType.RecommandFriend);
                    for (int i = 0, count = ret.recommandList.Count; i < count; i++)
                    {
                        AddFriend(ret.recommandList[i], EFriendType.RecommandFriend);
                    }
                    RefreshRecommendFriendViewRemove(0);
                }
                else
                {
                    MDebug.LogError("recommadn list is 0");
                }
            }
            else if (ret.opt == 2)
            {

            }
            else
            {
                MDebug.LogError("not process opt,opt=" + ret.opt);
            }

            RefreshReminder(FriendProxy.instance.GetFriendList(EFriendType.Friend), FriendProxy.instance.GetFriendList(EFriendType.ApplyFriend));
            return true;
        }

        /// <summary>
        /// Sends the enum's numeric value as opt.
        /// </summary>
        public void RequestRecommandFrined(EFriendViewOpenType type)
        {
            CLIENT2LOBBYRecommandFriendListReq req = new CLIENT2LOBBYRecommandFriendListReq();
            req.opt = (uint)type;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Incremental update: entries are added without clearing the lists first, and the reminder
        /// is computed from this notification's lists only, not from the full proxy lists.
        /// </summary>
        bool LOBBY2CLIENT_FRIENDINFO_NTF_Handler(INotification noti)
        {
            LOBBY2CLIENT_FriendInfo_Ntf ret = noti.Body as Zenlavio.Protocol.LOBBY2CLIENT_FriendInfo_Ntf;
            for (int i = 0, count = ret.friendList.Count; i < count; i++)
            {
                AddFriend(ret.friendList[i], EFriendType.Friend);
            }

            for (int i = 0, count = ret.applyList.Count; i < count; i++)
            {
                AddFriend(ret.applyList[i], EFriendType.ApplyFriend);
            }
            RefreshLeftTime(ret.rcvTimes);
            RefreshLeftCountCountHandler(ret.rcvTimes);
            RefreshReminder(ret.friendList, ret.applyList);
            return true;
        }
        #endregion
    }
}

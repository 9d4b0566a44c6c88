/*
 * Keeps the client's friend data in one MonoBehaviour, reached through the static instance field.
 * It holds four lists (friends, blacklist, applicants, recommendations) chosen by EFriendType,
 * plus reminder flags, a selected friend, a chat target and a counter. Every lookup, add, remove
 * and clear goes through GetFriendList, which hands back the stored list itself, so changes made
 * through it change the proxy's state. CheckReminder recomputes the reminder flags and FriendCount
 * from the lists passed to it, not from the stored ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Protocol;
using GameBase.Language;
using Zenlavio.UI;
using GameBase;
using Zenlavio.Game.Model;

namespace Zenlavio.Friend.Model
{
    /// <summary>
    /// 好友代理，存储好友信息，提供接口访问好友信息.
    /// </summary>
    public class FriendProxy : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other code reaches the proxy through this field instead of holding its own
        /// reference.
        /// </summary>
        public static FriendProxy instance;      // 单个实例存在

        private List<ClientFriendInfo> m_friendList = new List<ClientFriendInfo>(); // 好友列表
        private List<ClientFriendInfo> m_blackList = new List<ClientFriendInfo>();  // 黑名单列表
        private List<ClientFriendInfo> m_applyList = new List<ClientFriendInfo>();  // 申请列表
        private List<ClientFriendInfo> m_recommandList = new List<ClientFriendInfo>();//推荐列表
        /// <summary>
        /// Written only through FriendCount; CheckReminder sets it to the count of the friend list
        /// it receives.
        /// </summary>
        private uint m_friendCount = 0; //好友人数,包括黑名单
        private bool m_hasReminderApply = false;    // 是否有人申请好友
        private bool m_hasReminderGive = false; //是否有人赠送
        private bool m_hasReminderRecv = false; //是否收取

        private ClientFriendInfo m_clientFriendInfo = null; //选中的朋友信息
        private ClientChatInfo m_clientChatInfo = null;        //聊天的朋友信息
        /// <summary>
        /// Plain stored value exposed by LeftTimes; nothing in this class reads or changes it.
        /// </summary>
        private uint m_leftTimes = 0; 
        public uint FriendCount { get { return m_friendCount; } set { m_friendCount = value; } }
        public bool HasReminerApply { get { return m_hasReminderApply; } set { m_hasReminderApply = value; }}
        public bool HasReminerGive { get { return m_hasReminderGive; } set { m_hasReminderGive = value;} }
        public bool HasReminerRecv { get { return m_hasReminderRecv; } set { m_hasReminderRecv = value; } }
        public ClientFriendInfo CurrentClientFriendInfo { get { return m_clientFriendInfo; } set { m_clientFriendInfo = value; } }
        public ClientChatInfo CurrentClientChatInfo { get { return m_clientChatInfo; } set { m_clientChatInfo = value; } }
        public uint LeftTimes { get { return m_leftTimes; } set { m_leftTimes = value; } }
        /// <summary>
        /// 构造函数，不能new.
        /// </summary>
        private void Awake()
        {
            // If a second FriendProxy wakes while instance is already set, it throws, so only one
            // active FriendProxy can register itself.
            if (null != instance)
            {
                throw new Exception("FriendController must be singleton");
            }
            instance = this;
        }

        /// <summary>
        /// 得到我的好友数量.
        /// </summary>
        /// <returns>me's friend account</returns>
        public int GetMyFriendAccount()
        {
            return m_friendList.Count;
        }

        /// <summary>
        /// 通過Type获取朋友列表 
        /// </summary>
        /// <param name="type">Type.</param>
        /// <returns>List<ClientFriendInfo>.</returns>
        public List<ClientFriendInfo> GetFriendList(EFriendType type)
        {
            // Returns the stored list, not a copy. An unknown type logs an error and yields null,
            // and the other list methods here use the result directly, so they require one of
            // these four types.
            switch (type)
            {
                case EFriendType.Friend:
                    {
                        return m_friendList;
                    }
                case EFriendType.BlackFriend:
                    {
                        return m_blackList;
                    }
                case EFriendType.ApplyFriend:
                    {
                        return m_applyList;
                    }
                case EFriendType.RecommandFriend:
                    {
                        return m_recommandList;
                    }
            }
            MDebug.LogError("type not found,type=" + type);
            return null;
        }

        public bool CanShowChat(ulong id)
        {
            // Scans the blacklist by index. Chat is allowed unless the id matches a blacklisted
            // charId, so an empty blacklist always returns true.
            for (int i = 0; i < GetFriendListCount(EFriendType.BlackFriend); i++)
            {
                ClientFriendInfo info = GetFrinedByIndex(i, EFriendType.BlackFriend);
                if (info.charId == id)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 得到朋友列表的长度
        /// </summary>
        /// <param name="type">Type.</param>
        /// <returns>int.</returns>
        public int GetFriendListCount(EFriendType type)
        {
            return GetFriendList(type).Count;
        }

        /// <summary>
        /// 添加朋友.
        /// </summary>
        /// <param name="friend">朋友</param>
        /// <param name="type">朋友类型```</param>
        /// <returns>true:添加成功```</returns>
        public bool AddFriend(ClientFriendInfo friend, EFriendType type)
        {
            List<ClientFriendInfo> list = GetFriendList(type);
            // Contains uses the element type's equality, so whether two infos for the same charId
            // count as duplicates depends on ClientFriendInfo. A duplicate is logged and leaves
            // the list unchanged.
            if (!list.Contains(friend)) //检查是否已经存在在朋友列表里面
            {
                //标准流程的添加朋友方式```
                list.Add(friend);
                return true;
            }
            MDebug.LogError("friend already in the list,type=" + type);
            return false;
        }

        /// <summary>
        /// 移除朋友列表里的朋友
        /// </summary>
        /// <param name="id">FriendId```.</param>
        /// <param name="type">朋友类型```.</param>
        /// <returns>如果好友不存在，返回false.</returns>
        public bool RemoveFriendById(ulong id, EFriendType type)
        {
            List<ClientFriendInfo> list = GetFriendList(type);

            int index = 0;
            // index tracks the position alongside the foreach. The method returns right after
            // RemoveAt, so the enumerator never moves past the change, and only the first matching
            // entry is removed.
            foreach (var item in list)
            {
                if (item.charId == id)
                {
                    list.RemoveAt(index);
                    return true;
                }
                index++;
            }
            MDebug.LogError("not find charid to remove,charid=" + id);
            return false;
        }

        /// <summary>
        /// 得到朋友通过朋友ID
        /// </summary>
        /// <param name="id">朋友Id</param>
        /// <param name="type">朋友类型```</param>
        /// <returns>朋友信息```</returns>
        public ClientFriendInfo GetFrinedById(ulong id, EFriendType type)
        {
            List<ClientFriendInfo> list = GetFriendList(type);
            // Returns the first entry with a matching charId, or null when there is none or the
            // list is empty.
            foreach (var item in list)
            {
                if (item.charId == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 得到朋友通过索引ID.
        /// </summary>
        /// <param name="index">索引ID.</param>
        /// <param name="type">朋友类型```</param>
        /// <returns>朋友信息.</returns>
        public ClientFriendInfo GetFrinedByIndex(int index, EFriendType type)
        {
            List<ClientFriendInfo> list = GetFriendList(type);
            // A negative or out-of-range index gives null instead of throwing; the Count > 0 test
            // is already implied by index < Count.
            if (index >= 0 && index < list.Count && list.Count > 0)
            {
                return list[index];
            }
            return null;
        }

        /// <summary>
        /// Gets the friend char ID list.
        /// </summary>
        /// <returns>The friend char ID list.</returns>
        public List<uint> GetFriendCharIDList()
        {
            // Builds ids from the friend list only, narrowing each charId to uint and skipping
            // repeats. For example, charIds 5, 7, 5 give [5, 7]. The Contains check makes this
            // quadratic in the list size.
            List<uint> charIDs = new List<uint>();
            for (int i = 0; i < m_friendList.Count; i++)
            {
                if (!charIDs.Contains((uint)m_friendList[i].charId))
                {
                    charIDs.Add((uint)m_friendList[i].charId);
                }
            }

            return charIDs;
        }
        /// <summary>
        /// 移除所有指定类型的朋友 
        /// </summary>
        /// <param name="type">Type.</param>
        public void ClearFriend(EFriendType type)
        {
            List<ClientFriendInfo> list = GetFriendList(type);
            // Clears the stored list in place, so lists previously returned by GetFriendList for
            // this type become empty as well.
            list.Clear();
        }

        /// <summary>
        /// Check好友申请的提示
        /// </summary>
        /// <param name="friendList">Friend list.</param>
        /// <param name="applyList">Apply list.</param>
        public void CheckReminder(List<ClientFriendInfo> friendList, List<ClientFriendInfo> applyList)
        {
            // The give and receive flags are reset first, so they end true only if some friend in
            // this call qualifies. An empty friendList leaves both false and FriendCount at 0, and
            // any pending applicant turns on the apply reminder.
            HasReminerGive = false;
            HasReminerRecv = false;
            FriendCount = (uint)friendList.Count;
            HasReminerApply = applyList.Count > 0 ? true : false;
            for (int i = 0; i < friendList.Count; i++)
            {
                // A friend with bSend false raises the give reminder, and receive equal to 1
                // raises the receive reminder. Example: friends {bSend true, receive 1} and {bSend
                // false, receive 0} together set both flags true.
                if (!friendList[i].bSend)
                {
                    HasReminerGive = true;
                }
                if (friendList[i].receive == 1)
                {
                    HasReminerRecv = true;
                }
            }
        }
    }
}

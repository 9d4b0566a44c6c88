/*
 * Keeps the queue of pending notices that NoticeView shows one at a time. New notices are appended
 * and sorted so the player's own come first, then friends', then guild members'. PlayNotice then
 * opens NoticeView if its conditions allow. NoticeView reads the head of NoticeList and then calls
 * Remove to drop it.
 */
using UnityEngine;
using Zenlavio.Protocol;
using System;
using System.Collections.Generic;
using Zenlavio.NewHand.Model;
using Zenlavio.Notice.View;
using Zenlavio.Friend.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;

namespace Zenlavio.Notice.Model
{
    /// <summary>
    /// 公告数据
    /// </summary>
    public class NoticeProxy : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake, where a second instance throws.
        /// </summary>
        public static NoticeProxy instance = null;
        private List<ClientNoticeInfo> _noticeList;
        public List<ClientNoticeInfo> NoticeList
        {
            get
            {
                return _noticeList;
            }
        }
        
        /// <summary>
        /// 自动开启
        /// </summary>
        public bool isLoading;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("EquipNewProxy must be singleton");
            }
            instance = this;
            _noticeList = new List<ClientNoticeInfo>();
        }

        /// <summary>
        /// 更新公告列表
        /// </summary>
        /// <param name="noticeList"></param>
        public void UpdateNoticeList(List<ClientNoticeInfo> noticeList)
        {
            // During the beginner guide, new notices are dropped rather than kept for later.
            if (NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                return;
            }
            _noticeList.AddRange(noticeList);
            // The sort runs after every append, so older entries are reordered too. List.Sort is
            // not stable, so notices of equal rank may change order.
            _noticeList.Sort(CompareNotice);
            PlayNotice();
        }

        public void PlayNotice()
        {
            // The view opens only when the queue has entries, isLoading is true, the lottery view
            // and NoticeView are both closed, and the player's level is at least the configured
            // noticeLimit.
            if (_noticeList != null && _noticeList.Count > 0 && isLoading && !UIMgr.instance.IsOpening("ui/lottery/lottery_view") && Game.Model.GameProxy.instance.PlayerInfo.GetBaseRes(Game.EBaseResType.Level) >= GameData.GetGameData().noticeLimit && !UIMgr.instance.IsOpening(NoticeView.PrefabPath))
                UIMgr.instance.Open<NoticeView>(NoticeView.PrefabPath, EUILayer.Notice); 
        }

        /// <summary>
        /// 移除list第一个通知
        /// </summary>
        public void Remove()
        {
            // A null or empty queue is left as it is.
            if (_noticeList == null || _noticeList.Count == 0)
            {
                return;
            }
            _noticeList.RemoveAt(0);
        }

        /// <summary>
        /// Ranks notices by three tests in order: sender is the player, sender is a friend, sender
        /// is in the guild. The first test that differs decides, and the notice passing it sorts
        /// first. For example, a friend's notice against a guild member's returns -1 at the second
        /// test, and two strangers give 0.
        /// </summary>
        private int CompareNotice(ClientNoticeInfo a, ClientNoticeInfo b)
        {
            int n1 = 0, n2 = 0;
            n1 = a.charid == GameProxy.instance.PlayerInfo.charId ? 1 : 0;
            n2 = b.charid == GameProxy.instance.PlayerInfo.charId ? 1 : 0;
            if (n1 > n2)
            {
                return -1;
            }
            else if (n1 < n2)
            {
                return 1;
            }

            List<uint> idList = FriendProxy.instance.GetFriendCharIDList();
            n1 = idList.Contains(a.charid) ? 1 : 0;
            n2 = idList.Contains(b.charid) ? 1 : 0;
            if (n1 > n2)
            {
                return -1;
            }
            else if (n1 < n2)
            {
                return 1;
            }

            List<uint> guidList = GetGuidCharIdList();
            n1 = guidList.Contains(a.charid) ? 1 : 0;
            n2 = guidList.Contains(b.charid) ? 1 : 0;
            if (n1 > n2)
            {
                return -1;
            }
            else if (n1 < n2)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Collects distinct guild member character ids as uint. A null member list yields an empty
        /// list, so guild ranking then has no effect.
        /// </summary>
        private List<uint> GetGuidCharIdList()
        {
            List<uint> list = new List<uint>();
            List<ClientGuildMember> guidList = GuildProxy.instance.GuildMembersList;
            if (guidList != null)
            {
                for (int i = 0, count = guidList.Count; i < count; i++)
                {
                    if (!list.Contains((uint)GuildProxy.instance.GuildMembersList[i].charid))
                    {
                        list.Add((uint)GuildProxy.instance.GuildMembersList[i].charid);
                    }
                }
            }
            return list;
        }
    }
}

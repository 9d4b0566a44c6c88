/*
 * Holds the recommended-friend list for the world boss screen. It replaces the list on each reply,
 * removes players by char id, and tells the screen through two delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Protocol;

namespace Zenlavio.WorldBoss.Model
{
    /// <summary>
    /// Players recommended as friends from the world boss screen.
    /// </summary>
    public class WorldBossFriendProxy : MonoBehaviour
    {
        public static WorldBossFriendProxy instance;

        public delegate void ReceivedRecommendFriendListDelegate(List<ClientFriendInfo> list);
        public ReceivedRecommendFriendListDelegate receivedRecommendFriendListDelegate;
        public delegate void RemoveFriendInfoDelegate(ulong charId);
        public RemoveFriendInfoDelegate removeFriendInfoDelegate;

        /// <summary>
        /// Starts empty, so a removal before any reply changes nothing but still notifies.
        /// </summary>
        private List<ClientFriendInfo> _recommendFriendList = new List<ClientFriendInfo>();

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("WorldBossFriendProxy must be singleton");
            }
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        public void SetRecommendFriendList(List<ClientFriendInfo> list)
        {
            // Copied, so later changes to the caller's list do not reach this list, and the
            // reverse also holds.
            _recommendFriendList = new List<ClientFriendInfo>(list);
            if (receivedRecommendFriendListDelegate != null)
            {
                receivedRecommendFriendListDelegate(_recommendFriendList);
            }
        }

        public void RemoveFriendInfo(ulong charId)
        {
            // Every entry with this char id is removed. The delegate runs even when nothing
            // matched.
            _recommendFriendList.RemoveAll(f => f.charId == charId);
            if (removeFriendInfoDelegate != null)
            {
                removeFriendInfoDelegate(charId);
            }
        }
    }
}

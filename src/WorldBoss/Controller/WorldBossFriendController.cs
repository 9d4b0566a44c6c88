/*
 * Sends the recommend-friend request through FriendController with the WorldBoss open type and
 * forwards add-friend requests unchanged. Replies to the shared recommend-list packet are filtered
 * on that open type. Only the matching ones are stored in WorldBossFriendProxy, which notifies its
 * listener.
 */
using System;
using UnityEngine;
using Observers;
using Observers.Interfaces;
using Zenlavio.Friend.Controller;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.WorldBoss.Model;

namespace Zenlavio.WorldBoss.Controller
{
    /// <summary>
    /// Recommended friends for the world boss screen, asked through the friend requests with the
    /// WorldBoss open type; FriendController leaves those replies to this controller.
    /// </summary>
    public class WorldBossFriendController : MonoBehaviour
    {
        public static WorldBossFriendController instance;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("WorldBossFriendController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET).ToString(), LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET_Handler);
        }

        void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET).ToString(), LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET_Handler);
            }
            instance = null;
        }

        /// <summary>
        /// The open type rides along in the request and comes back as ret.opt, which is how the
        /// reply is told apart.
        /// </summary>
        public void RequestRecommendFriendList()
        {
            FriendController.instance.RequestRecommandFrined(EFriendViewOpenType.WorldBoss);
        }

        public void RequestAddFriendById(ulong charId)
        {
            FriendController.instance.RequestAddFriendById(charId);
        }

        /// <summary>
        /// Replies for other open types return true untouched and are left to their own screens.
        /// The list is not checked for null before it is copied.
        /// </summary>
        private bool LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRecommandFriendListRet ret = note.Body as LOBBY2CLIENTRecommandFriendListRet;
            if (ret.opt != (uint)EFriendViewOpenType.WorldBoss) return true;
            WorldBossFriendProxy.instance.SetRecommendFriendList(ret.recommandList);
            return true;
        }
    }
}

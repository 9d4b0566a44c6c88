/*
 * Sends an add-friend request, through WorldBossFriendController, for the player shown by the
 * FriendInfoTemplate on this object.
 */
using Zenlavio.Friend.View;


using UnityEngine;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossFriendItemView : MonoBehaviour
    {
        public void ClickAdd()
        {
            FriendInfoTemplate friendInfoTemplate = base.GetComponent<FriendInfoTemplate>();
            Controller.WorldBossFriendController.instance.RequestAddFriendById(friendInfoTemplate.FriendInfo.charId);
        }
    }
}

/*
 * Friend helpers: one compares two friends by login time, for use as a sort comparison, and one
 * converts team-player battle data into a ClientFriendInfo, encoding the names as UTF-8 bytes.
 */
using Zenlavio.Friend.Model;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using GameBase.Language;
using System.Text;

namespace Zenlavio.Friend
{
    public class FriendUtil
    {
        /// <summary>
        /// Returns b minus a in unsigned arithmetic, cast to int, so a larger loginTime sorts
        /// first. For example, a=100 and b=200 give 100, which puts b before a. A loginTime of 0 is
        /// first replaced by -1 reinterpreted as uint.
        /// </summary>
        public static int CompareFriendByOfflineTimeASC(ClientFriendInfo aClientFriendInfo, ClientFriendInfo bClientFriendInfo)
        {
            int compareResult = 0;

            uint aLastLoginTimeValue = (uint)(aClientFriendInfo.loginTime != 0 ? (int)aClientFriendInfo.loginTime : -1);
            uint bLastLoginTimeValue = (uint)(bClientFriendInfo.loginTime != 0 ? (int)bClientFriendInfo.loginTime : -1);

            compareResult =(int)(bLastLoginTimeValue - aLastLoginTimeValue);

            return compareResult;
        }

        /// <summary>
        /// Copies fields from player.battle_player. The name strings become UTF-8 byte arrays, the
        /// same encoding the controller decodes charName with.
        /// </summary>
        public static ClientFriendInfo ConvertServerTeamPlayerToFriendInfo(ClientServerTeamPlayer player)
        {
            ClientFriendInfo friendInfo = new ClientFriendInfo();
            friendInfo.charId = player.battle_player.charId;
            friendInfo.charLevel = player.battle_player.charLevel;
            friendInfo.charName = Encoding.UTF8.GetBytes(player.battle_player.charName);
            friendInfo.effect = player.battle_player.effect;
            friendInfo.guildName = Encoding.UTF8.GetBytes(player.battle_player.guild_name);
            friendInfo.photo = player.battle_player.photo;
            friendInfo.vipLevel = player.battle_player.vipLevel;
            return friendInfo;
        }
    }
}

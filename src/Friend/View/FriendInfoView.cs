/*
 * Shows a detail popup for another player and turns its buttons into friend, chat, PK, blacklist,
 * lookup and server-team requests. One of five setters fills it, from a chat message, a friend
 * entry, a home player record, a server user-info reply or a server-team member. Each setter
 * records the target char id, keeps a source object, fills the same labels and sprites, and ends
 * in ProcessRelationship, which stores the friend and blacklist flags and switches two captions.
 * The action handlers then work on the stored id and flags. Most finish with ClickClose, which
 * clears FriendProxy's current chat and friend info and closes this view by its prefab path.
 */
using GameBase;
using GameBase.Language;
using Zenlavio.Chat.Model;
using Zenlavio.Chat.View;
using Zenlavio.Friend.Controller;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Home.Model;
using Zenlavio.PK;
using Zenlavio.Protocol;
using Zenlavio.ServerTeamWar.Controller;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Text;
using UnityEngine;

namespace Zenlavio.Friend.View
{
    public class FriendInfoView : MonoBehaviour
    {
        #region Components
        public GameObject core;
        public UISprite m_vipSprite;
        public UISprite vipLevelUnit;
        public UISprite vipLevelDecade;
        public UISprite m_photoSprite;
        public UILabel m_lvLabel;
        public UILabel m_nameLabel;
        public UILabel m_powerLabel;
        public UILabel m_guildLabel;
        public UILabel m_removeFriendLabel;
        public UILabel m_chatLabel;
        public UILabel m_battleLabel;
        public UILabel m_blackLabel;
        public UILabel m_sendMailLabel;
        public UILabel m_lookLabel;
        public UIButton btnKickFromServerTeam;
        public UILabel lbKickBtn;
        #endregion Components

        #region Fileds
        //是否好友
        private bool m_isFriend;
        //是否黑名单
        private bool m_isBlack;

        /// <summary>
        /// The target of every action; each setter that receives data overwrites it, so it follows
        /// the most recent binding.
        /// </summary>
        private ulong m_charId;
        #endregion Fileds

        #region Methods

        /// <summary>
        /// The kick button starts hidden, so only SetServerTeamMemberInfo can reveal it.
        /// ProcessRelationship overwrites the remove-friend and blacklist captions set here once
        /// data arrives.
        /// </summary>
        void Awake()
        {
            btnKickFromServerTeam.gameObject.SetActive(false);
            lbKickBtn.text = Language.GetLanguageById(134000048);
            m_removeFriendLabel.text = Language.GetLanguageById(134000013);
            m_chatLabel.text = Language.GetLanguageById(134000014);
            m_battleLabel.text = Language.GetLanguageById(134000015);
            m_blackLabel.text = Language.GetLanguageById(134000016);
            m_sendMailLabel.text = Language.GetLanguageById(134000017);
            m_lookLabel.text = Language.GetLanguageById(134000018);
        }

        void onDestroy()
        {
        }

        /// <summary>
        /// 设置信息数据
        /// </summary>
        /// <param name="info"></param>
        public void SetClientChatInfo(ClientChatInfo info, bool isFriend, bool isBlack, bool isApply)
        {
            if (info == null)
            {
                return;
            }

            m_charId = info.srcCharId;
            m_clientChatInfo = info;
            m_nameLabel.text = System.Text.Encoding.UTF8.GetString(info.srcName);
            m_lvLabel.text = info.srcLevel.ToString();
            m_vipSprite.gameObject.SetActive(info.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite((uint)info.vipLevel, vipLevelDecade, vipLevelUnit);
            
            // Power is formatted raw here, without the ParseResCount step the friend list row
            // uses.
            m_powerLabel.text = Language.GetLanguageById(134000022, info.effect);          
            string guildName = Encoding.UTF8.GetString(info.srcGuild);
            m_guildLabel.text = Language.GetLanguageById(134000023, guildName == string.Empty ? Language.GetLanguageById(133900027) : guildName);

            SetPhoto(info.srcPhoto, m_photoSprite);

            ProcessRelationship(isFriend, isBlack, isApply);
        }

        /// <summary>
        /// Same flow as SetClientChatInfo, applied to a friend-list entry; keeping the entry lets
        /// ClickChat build a chat record from it.
        /// </summary>
        public void SetClientFriendInfo(ClientFriendInfo info, bool isFriend, bool isBlack, bool isApply)
        {
            if (info == null)
            {
                return;
            }

            m_charId = info.charId;
            m_clientFriendInfo = info;
            m_nameLabel.text = System.Text.Encoding.UTF8.GetString(info.charName);
            m_lvLabel.text = info.charLevel.ToString();
            m_vipSprite.gameObject.SetActive(info.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite((uint)info.vipLevel, vipLevelDecade, vipLevelUnit);
            m_powerLabel.text = Language.GetLanguageById(134000022, info.effect);
            string guildName = System.Text.Encoding.UTF8.GetString(info.guildName);
            m_guildLabel.text = Language.GetLanguageById(134000023, guildName == string.Empty ? Language.GetLanguageById(133900027) : guildName);

            SetPhoto(info.photo, m_photoSprite);

            ProcessRelationship(isFriend, isBlack, isApply);
        }

        /// <summary>
        /// The name comes preformatted from ColorName, and the relationship flags come from the
        /// record itself rather than from parameters.
        /// </summary>
        public void SetData(HomePlayerInfo homePlayerInfo)
        {
            if (homePlayerInfo == null)
            {
                return;
            }

            _homePlayerInfo = homePlayerInfo;
            m_charId = homePlayerInfo.guid;
            m_nameLabel.text = homePlayerInfo.ColorName;
            m_lvLabel.text = homePlayerInfo.level.ToString();
            m_vipSprite.gameObject.SetActive(homePlayerInfo.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite((uint)homePlayerInfo.vipLevel, vipLevelDecade, vipLevelUnit);
            m_powerLabel.text = Language.GetLanguageById(134000022, homePlayerInfo.fightingCapacity);          
            m_guildLabel.text = Language.GetLanguageById(134000023, !string.IsNullOrEmpty(homePlayerInfo.armyGroup) ? homePlayerInfo.armyGroup : Language.GetLanguageById(133900027));
            SetPhoto(homePlayerInfo.photoId, m_photoSprite);
            ProcessRelationship(homePlayerInfo.isFriend, homePlayerInfo.isBlack, homePlayerInfo.isApply);
        }

        /// <summary>
        /// 设置信息通过服务器返回的
        /// </summary>
        /// <param name="msg"></param>
        public void SetData(LOBBY2CLIENTGetTargetUserInfoRet msg)
        {
            // The reply is wrapped in a ClientChatInfo of chat type 1 with an empty send time and
            // text. This is the same shape ClickChat builds in its other branches, and storing it
            // lets ClickChat take its first branch.
            ClientChatInfo clientInfo = new ClientChatInfo();
            clientInfo.chatType = 1;
            clientInfo.srcCharId = msg.dstcharid;
            clientInfo.srcName = msg.charName;
            clientInfo.srcPhoto = msg.photo;
            clientInfo.srcLevel = msg.charLevel;
            clientInfo.vipLevel = msg.vipLevel;
            clientInfo.sendTime = System.Text.Encoding.UTF8.GetBytes(string.Empty);
            clientInfo.chatTxt = System.Text.Encoding.UTF8.GetBytes(string.Empty);
            m_clientChatInfo = clientInfo;
            m_charId = msg.dstcharid;
            m_nameLabel.text = System.Text.Encoding.UTF8.GetString(msg.charName);
            m_lvLabel.text = msg.charLevel.ToString();
            m_vipSprite.gameObject.SetActive(msg.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite((uint)msg.vipLevel, vipLevelDecade, vipLevelUnit);
           
            m_powerLabel.text = Language.GetLanguageById(134000022, msg.effect);         
            string guildName = System.Text.Encoding.UTF8.GetString(msg.guildName);
            m_guildLabel.text = Language.GetLanguageById(134000023, !string.IsNullOrEmpty(guildName) ? guildName : Language.GetLanguageById(133900027));        

            SetPhoto(msg.photo, m_photoSprite);

            ProcessRelationship(msg.bfriend, msg.black, msg.apply);
        }

        /// <summary>
        /// 设置关系处理
        /// </summary>
        /// <param name="isFriend"></param>
        /// <param name="isBlack"></param>
        /// <param name="isApply"></param>
        private void ProcessRelationship(bool isFriend, bool isBlack, bool isApply)
        {
            // The stored flags decide whether ClickRemoveFriend adds or deletes and which
            // blacklist code ClickBlack sends; the captions are switched here to match.
            m_isFriend = isFriend;
            m_isBlack = isBlack;
            
            if (isFriend)
            {
                m_removeFriendLabel.text = Language.GetLanguageById(134000033);
            }
            else
            {
                m_removeFriendLabel.text = Language.GetLanguageById(134000004);
            }

            if (isBlack)
            {
                m_blackLabel.text = Language.GetLanguageById(134000031);
            }
            else
            {
                m_blackLabel.text = Language.GetLanguageById(134000016);
            }
        }
        #endregion Methods

        #region Network
        /// <summary>
        /// 更新头像
        /// </summary>
        /// <param name="photoId"></param>
        /// <param name="sprite"></param>
        private void SetPhoto(uint photoId, UISprite sprite)
        {
            // A photo id of 0 logs an error and leaves the previous photo in place.
            if (photoId == 0)
            {
                MDebug.LogError("player photoid equals 0");
                return;
            }
            UIUtil.SetHeroPhoto(sprite, photoId);
        }

        /// <summary>
        /// 点击解除好友
        /// </summary>
        public void ClickRemoveFriend()
        {
            // The same button both removes and adds: a friend is deleted and anyone else gets a
            // friend request, matching the caption ProcessRelationship chose.
            if (m_isFriend)
            {             
                FriendController.instance.RequestDelFriendById(m_charId);
            }
            else
            {
                FriendController.instance.RequestAddFriendById(m_charId);
            }
            ClickClose();//关闭界面
        }

        /// <summary>
        /// 点击聊天
        /// </summary>
        public void ClickChat()
        {
            // While the chat function is not open, nothing happens and the view stays open.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Chatting))
            {             
                if (m_clientChatInfo != null)
                {
                    // Trying to open a private chat with the local player's own char id shows an
                    // error and returns without closing the view.
                    if (m_charId == GameProxy.instance.PlayerInfo.charId)
                    {
                        Zenlavio.Util.Alert.FlyWordErr(Language.GetLanguageById(10161019));
                        return;
                    }
                    // The chat view is opened first, and only then is the private target and chat
                    // info written to ChatProxy.
                    UIMgr.instance.Open<ChatView>(ChatView.PrefabPath);
                    ChatProxy.instance.UlPrivateCharId = m_charId;
                    ChatProxy.instance.SetPrivateChat(m_clientChatInfo);
                }
                else if (m_clientFriendInfo != null)
                {
                    // A friend entry has no chat record, so one is built here; the name is
                    // re-encoded from the label, which holds the decoded charName.
                    ClientChatInfo clientInfo = new ClientChatInfo();
                    clientInfo.chatType = 1;
                    clientInfo.srcCharId = m_charId;
                    clientInfo.srcName = System.Text.Encoding.UTF8.GetBytes(m_nameLabel.text);
                    clientInfo.srcPhoto = m_clientFriendInfo.photo;
                    clientInfo.srcLevel = m_clientFriendInfo.charLevel;
                    clientInfo.vipLevel = m_clientFriendInfo.vipLevel;
                    clientInfo.sendTime = System.Text.Encoding.UTF8.GetBytes(string.Empty);
                    clientInfo.chatTxt = System.Text.Encoding.UTF8.GetBytes(string.Empty);
                    ChatView chatView = UIMgr.instance.Open<ChatView>(ChatView.PrefabPath);
                    ChatProxy.instance.UlPrivateCharId = m_charId;                 
                    chatView.SetPrivateChatHandler(clientInfo);
                    // The friend list view is closed as well, and ClickClose below then closes
                    // this popup.
                    UIMgr.instance.Close(FriendView.m_strPrefabPath);
                }
                else if (_homePlayerInfo != null)
                {
                    // Same construction from a home player record, using its guid and playerName.
                    ClientChatInfo clientInfo = new ClientChatInfo();
                    clientInfo.chatType = 1;
                    clientInfo.srcCharId = _homePlayerInfo.guid;
                    clientInfo.srcName = System.Text.Encoding.UTF8.GetBytes(_homePlayerInfo.playerName);
                    clientInfo.srcPhoto = _homePlayerInfo.photoId;
                    clientInfo.srcLevel = _homePlayerInfo.level;
                    clientInfo.vipLevel = _homePlayerInfo.vipLevel;
                    clientInfo.sendTime = System.Text.Encoding.UTF8.GetBytes(string.Empty);
                    clientInfo.chatTxt = System.Text.Encoding.UTF8.GetBytes(string.Empty);
                    ChatView chatView = UIMgr.instance.Open<ChatView>(ChatView.PrefabPath);
                    ChatProxy.instance.UlPrivateCharId = m_charId;
                    chatView.SetPrivateChatHandler(clientInfo);
                    UIMgr.instance.Close(FriendView.m_strPrefabPath);
                }
                else
                {
                    MDebug.LogError("not process");
                }
                ClickClose();
            }
        }

        /// <summary>
        /// 点击对战
        /// </summary>
        public void ClickBattle()
        {
            // Hands the target id to PKController, then closes the view.
            PKController.instance.Kill(m_charId);
            ClickClose();
        }

        /// <summary>
        /// 点击黑名单
        /// </summary>
        public void ClickBlack()
        {
            FriendController.instance.RequestOperationBlackList(m_charId, m_isBlack == false ? 1U : 2U);//1加入黑名单 2及解除黑名单
            ClickClose();
        }

        /// <summary>
        /// 点击写信
        /// </summary>
        public void ClickSendMail()
        {
            ClickClose();
        }

        /// <summary>
        /// 点击查看
        /// </summary>
        public void ClickLook()
        {
            // Requests the target's user info in detail mode, then closes the view.
            FriendController.instance.RequestTargetUserInfo(m_charId, EFriendLookType.LookDetail);
            ClickClose();
        }

        /// <summary>
        /// 踢出队伍
        /// </summary>
        public void ClickKickFromServerTeam()
        {
            // Unlike the other actions, this does not close the view.
            ServerTeamWarController.instance.TryKickMember(m_charId);
        }

        #endregion
        #region Events
        /// <summary>
        /// 点击关闭
        /// </summary>
        public void ClickClose()
        {
            // Clearing these undoes the selection that FriendInfoTemplate.ClickPhoto stored in
            // FriendProxy.
            FriendProxy.instance.CurrentClientChatInfo = null;
            FriendProxy.instance.CurrentClientFriendInfo = null;
            UIMgr.instance.Close(m_strPrefabPath);
        }
        #endregion Events

        #region other method
        /// <summary>
        /// 更新vip图标
        /// </summary>
        /// <param name="level"></param>
        /// <param name="decadeSprite"></param>
        /// <param name="unitSprite"></param>
        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            // Levels under 10 use only the decade sprite, showing the level's own icon, and hide
            // the unit sprite; for example, level 7 sets the decade sprite to icon 7.
            if (level < 10)
            {
                unitSprite.gameObject.SetActive(false);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
            }
            else if (level >= 10)
            {
                // Levels of 10 or more show icon 1 in the decade sprite and level % 10 in the unit
                // sprite; for example, level 13 gives 1 and 3.
                decadeSprite.gameObject.SetActive(true);
                unitSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
            }
        }
        #endregion other method

        internal void SetServerTeamMemberInfo(ClientFriendInfo info, bool isFriend, bool isBlack, bool isApply)
        {
            if (info == null)
            {
                return;
            }
            // The kick button appears only when a leader views someone other than themselves.
            btnKickFromServerTeam.gameObject.SetActive(ServerTeamWarProxy.instance.IsLeader() && info.charId != GameProxy.instance.PlayerInfo.charId);
            m_charId = info.charId;
            m_clientFriendInfo = info;
            m_nameLabel.text = System.Text.Encoding.UTF8.GetString(info.charName);
            m_lvLabel.text = info.charLevel.ToString();
            m_vipSprite.gameObject.SetActive(info.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite((uint)info.vipLevel, vipLevelDecade, vipLevelUnit);
            m_powerLabel.text = Language.GetLanguageById(134000022, info.effect);
            string guildName = System.Text.Encoding.UTF8.GetString(info.guildName);
            m_guildLabel.text = Language.GetLanguageById(134000023, guildName == string.Empty ? Language.GetLanguageById(133900027) : guildName);
            SetPhoto(info.photo, m_photoSprite);
            ProcessRelationship(isFriend, isBlack, isApply);
        }
        /// <summary>
        /// The path ClickClose passes to UIMgr to close this view.
        /// </summary>
        public static string m_strPrefabPath = "ui/friend/friend_info_view";
        /// <summary>
        /// Whichever of these three is non-null picks the ClickChat branch, checked in this order;
        /// the setters do not reset the other two.
        /// </summary>
        private ClientChatInfo m_clientChatInfo;
        private ClientFriendInfo m_clientFriendInfo;
        private HomePlayerInfo _homePlayerInfo;
    }
}

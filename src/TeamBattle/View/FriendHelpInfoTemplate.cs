/*
 * Fills one row of a friend list used to ask for help, and sends the help or invite request when
 * the row's button is clicked. SetFriendInfo must run first. It stores the friend record and the
 * function type that ClickPhoto and ClickAddFriend read later, then writes name, level, power,
 * guild, photo and a last-online text into the labels. The online text comes from the gap between
 * the server clock in seconds and the friend's login time. ClickAddFriend sends the same character
 * id to either the team battle controller or the cross-server team war controller, depending on
 * the stored function type.
 */
using GameBase;
using GameBase.Language;
using Zenlavio.Friend.Controller;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.Util;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;

    /// <summary>
    /// 好友助战模板
    /// </summary>
    public class FriendHelpInfoTemplate : MonoBehaviour
    {
        // 标签
        [HideInInspector]
        public UISprite m_vipSprite;
        // 头像
        [HideInInspector]
        public UISprite m_photoSprite;
        // 等级
        [HideInInspector]
        public UILabel m_lvLabel;
        // 玩家名称
        [HideInInspector]
        public UILabel m_nameLabel;
        // 玩家战力
        [HideInInspector]
        public UILabel m_powerLabel;
        // 所属公会
        [HideInInspector]
        public UILabel m_guildLabel;
        // 上阵按钮
        [HideInInspector]
        public UIButton m_addBtn;
        // 入阵label
        [HideInInspector]
        public UILabel m_addLabel;
        // 在线时间
        [HideInInspector]
        public UILabel m_onlineLabel;

        // 客户端信息
        private ClientFriendInfo m_clientInfo;
        // 功能类型
        private FunctionType _funcType;

        /// <summary>
        /// Read-only access to the record from the last successful SetFriendInfo. It is null before
        /// that call and after OnDestroy.
        /// </summary>
        public ClientFriendInfo FriendInfo { get { return this.m_clientInfo; } }

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // The button caption never changes, so it is set once when the object wakes rather
            // than for each friend.
            this.m_addLabel.text = Language.GetLanguageById(14500217);
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        private void OnDestroy()
        {
            this.m_clientInfo = null;
        }

        /// <summary>
        /// 设置助阵玩家信息
        /// </summary>
        public void SetFriendInfo(ClientFriendInfo info, FunctionType funcType)
        {
            // A null record returns before any field is touched, so the row keeps what it showed
            // before, including its earlier function type.
            if (info == null)
            {
                return;
            }
            this._funcType = funcType;
            this.m_clientInfo = info;

            // Name and guild arrive as UTF-8 byte arrays and are decoded here.
            this.m_nameLabel.text = System.Text.Encoding.UTF8.GetString(info.charName);
            this.m_lvLabel.text = info.charLevel.ToString();
            this.m_vipSprite.gameObject.SetActive(info.vipLevel != 0);
            this.m_powerLabel.text = Language.GetLanguageById(134000022, UIUtil.ParseResCount(info.effect));
            string guildName = System.Text.Encoding.UTF8.GetString(info.guildName);
            // An empty guild name is replaced by a separate language text before it goes into the
            // guild format.
            this.m_guildLabel.text = Language.GetLanguageById(134000023, guildName != string.Empty ? guildName : Language.GetLanguageById(133900027));
            this.SetPhoto(info.photo, this.m_photoSprite);

            // A login time of 0 gets its own text instead of an elapsed time.
            if (info.loginTime == 0)
            {
                this.m_onlineLabel.text = Language.GetLanguageById(134000038);
            }
            else
            {
                // Seconds since login. Example: a delta of 90061 gives day 1, hour 1 and min 1, so
                // the day branch shows 1. A delta of 3000 gives day 0, hour 0 and min 50, so the
                // minute branch shows 50.
                int delta = (int)(GameProxy.instance.ServerTimeTicksSEC - info.loginTime);
                if (delta > 0)
                {
                    int day = delta / 86400;
                    // Hours are taken modulo a day and minutes modulo an hour; the branches below
                    // show only the largest nonzero unit.
                    int hour = (delta / 3600) % 24;
                    int min = (delta / 60) % 60;
                    string os = string.Empty;
                    //当前时间戳和登录时间戳差值超过7天的则是离线很久
                    if(day > 6)
                    {
                        os = Language.GetLanguageById(134000044);
                    }
                    else if(day > 0)
                    {
                        os = Language.GetLanguageById(134000042, day);
                    } 
                    else if(hour > 0)
                    {
                        os = Language.GetLanguageById(134000041, hour);
                    }
                    else if (min > 0)
                    {
                        os = Language.GetLanguageById(134000040, min);
                    }
                    else
                    {
                        // Under one minute reads as one minute.
                        os = Language.GetLanguageById(134000040, 1);
                    }
                    this.m_onlineLabel.text = os;
                }
                else
                {
                    // A zero or negative gap, meaning the login time is at or after the server
                    // clock, is logged and shown with a fixed text.
                    MDebug.LogWarning("delta is less than 0,delta=" + delta);
                    this.m_onlineLabel.text = Language.GetLanguageById(134000049);
                }
            }
        }

        /// <summary>
        /// 设置头像
        /// </summary>
        private void SetPhoto(uint photoId, UISprite sprite)
        {
            // Photo id 0 is logged as an error and leaves the sprite unchanged.
            if (photoId == 0)
            {
                MDebug.LogError("player photoid equals 0");
                return;
            }
            UIUtil.SetHeroPhoto(sprite, photoId);
        }

        /// <summary>
        /// 点击头像
        /// </summary>
        public void ClickPhoto()
        {
            // The proxy's current friend is set and its current chat is cleared before the
            // relationship request is sent.
            FriendProxy.instance.CurrentClientFriendInfo = this.m_clientInfo;
            FriendProxy.instance.CurrentClientChatInfo = null;
            FriendController.instance.RequestFriendRelationship(this.m_clientInfo.charId);
        }

        /// <summary>
        /// 点击添加好友请求
        /// </summary>
        public void ClickAddFriend()
        {
            // Only the two function types below send a request; for any other type the click does
            // nothing.
            switch(this._funcType)
            {
                case FunctionType.TeamBattle:
                    TeamBattleController.instance.RequestFriendHelp(m_clientInfo.charId);
                    break;
                case FunctionType.ServerTeamWar:
                    Zenlavio.ServerTeamWar.Controller.ServerTeamWarController.instance.SendInviteFriendRequest(m_clientInfo.charId);
                    break;
            }
        }
    }
}
